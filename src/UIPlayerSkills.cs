using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-match skill picker: one AddSkillButton per upgrade choice while picks remain, and the
/// tooltip for a held choice.
/// </summary>
public class UIPlayerSkills : MonoBehaviour
{
	public static UIPlayerSkills Instance;

	public GameObject toolTip;
	public Text toolTipText;
	public AddSkillButton[] addSkillButtons;

	void Awake()
	{
		Instance = this;
		toolTip.SetActive(false);
	}

	/// <summary>
	/// Shows the text of the level the pick would give; with two levels owned that is level 3,
	/// description index 2.
	/// </summary>
	public void DisplayToolTipForNextSkill(SkillType a_type)
	{
		int levelsOwned = PlayerController.localInstance.mySkillTree.CalculateActiveOfType(a_type);
		toolTipText.text = SkillTooltipTextStats.statsById[a_type].descriptions[levelsOwned];
		toolTip.SetActive(true);
	}

	public void RefreshEquipedButtons(bool a_hasSkillsToAdd)
	{
		SkillTree tree = PlayerController.localInstance.mySkillTree;
		SkillType[] choices = a_hasSkillsToAdd ? tree.GetSkillUpgradeChoices() : new SkillType[0];
		// Buttons beyond the number of choices are hidden.
		for (int i = 0; i < addSkillButtons.Length; i++)
		{
			AddSkillButton button = addSkillButtons[i];
			button.gameObject.SetActive(i < choices.Length);
			if (i < choices.Length)
			{
				SkillType type = choices[i];
				button.typeToAdd = type;
				button.labelText.text = tree.GetName(type);
				button.buttonImage.sprite = SkillTree.GetIcon(type);
				button.chargedSkillGlow.SetActive(SkillTree.IsSkillCharged(type));
				button.passiveSkillGlow.SetActive(!SkillTree.IsSkillCharged(type));
			}
		}
	}
}
