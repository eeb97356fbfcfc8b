using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attack button's charge display: the charge level reached and the fill towards the next one.
/// </summary>
public class AttackButton : MonoBehaviour
{
	public static AttackButton instance;

	[SerializeField]
	private Text chargeText;
	[SerializeField]
	private Image chargeProgressImage;

	void Awake()
	{
		instance = this;
	}

	public void SetChargeProgress(int a_charge, float a_progress)
	{
		chargeText.text = a_charge.ToString();
		chargeProgressImage.fillAmount = a_progress;
	}
}
