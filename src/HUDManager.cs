using UnityEngine;
using UnityEngine.UI;
using Warrior.Ability;

/// <summary>
/// The match HUD; its buttons are locked while a skill is being performed.
/// </summary>
public class HUDManager : MonoBehaviour
{
	public static HUDManager instance;

	[SerializeField]
	private Button[] buttons;

	public bool buttonsEnabled { get; private set; } = true;

	void Awake()
	{
		instance = this;
	}

	public void SetButtonsEnabled(bool a_enabled)
	{
		buttonsEnabled = a_enabled;
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].interactable = a_enabled;
		}
	}

	/// <summary>
	/// Called by the ability buttons' click, with the EAbilityType of the button: fires that ability of the local
	/// player.
	/// </summary>
	public void ActivateAbility(int a_abilityType)
	{
		PlayerController player = PlayerController.localInstance;
		switch ((EAbilityType)a_abilityType)
		{
			case EAbilityType.Heal:
				player.healAbility.TryActivate();
				break;
			case EAbilityType.Shield:
				player.shieldAbility.TryActivate();
				break;
			default:
				player.counterAbility.TryActivate();
				break;
		}
	}
}
