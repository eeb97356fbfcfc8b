/*
 * Shows the kill count as text on this object's Text component, starting at 0, reached through a
 * static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class KillCountUI : MonoBehaviour
{
    Text text;
    public static KillCountUI instance;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        text = GetComponent<Text>();
        text.text = "0";
    }

    public void UpdateKillCount(int a_newKills)
    {
        text.text = a_newKills.ToString();
    }
}
