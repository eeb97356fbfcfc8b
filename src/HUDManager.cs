using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match HUD; its buttons are locked while a skill is being performed.
/// </summary>
public class HUDManager : MonoBehaviour
{
	public static HUDManager instance;

	[SerializeField]
	private Button[] buttons;

	void Awake()
	{
		instance = this;
	}

	public void SetButtonsEnabled(bool a_enabled)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].interactable = a_enabled;
		}
	}
}
