using UnityEngine;

/// <summary>
/// Tracks the tutorial's steps and the arrows that point the player at them.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager instance;

	[SerializeField]
	private UIArrow skillArrow;
	/// <summary>
	/// True once the player has picked a skill, the tutorial's skill step.
	/// </summary>
	public bool skillSelected;

	void Awake()
	{
		instance = this;
	}

	public void OnSkillSelected()
	{
		skillArrow.gameObject.SetActive(false);
		skillSelected = true;
	}
}
