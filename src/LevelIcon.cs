using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level badge showing a player's level and name.
/// </summary>
public class LevelIcon : MonoBehaviour
{
    [SerializeField] private Text levelText;
    [SerializeField] private Text nameText;

    public void Populate(int a_level, string a_name)
    {
        levelText.text = a_level.ToString();
        nameText.text = a_name;
    }
}
