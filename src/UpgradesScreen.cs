using UnityEngine;

/// <summary>
/// The upgrades screen; its skills tab carries a notification icon.
/// </summary>
public class UpgradesScreen : MonoBehaviour
{
    public GameObject skillsTabNotiIcon;
}
