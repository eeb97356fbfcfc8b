using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The attack button: takes the press and release that charge the attack (read by PlayerController.CheckInput),
/// and shows the charge level reached and the fill towards the next one.
/// </summary>
public class AttackButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public static AttackButton instance;

	[SerializeField]
	private Text chargeText;
	[SerializeField]
	private Image chargeProgressImage;

	public bool isHeld { get; private set; }

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A press while the HUD's buttons are disabled (a spike drop or spin running) does nothing.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		isHeld = HUDManager.instance.buttonsEnabled;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		isHeld = false;
	}

	public void SetChargeProgress(int a_charge, float a_progress)
	{
		chargeText.text = a_charge.ToString();
		chargeProgressImage.fillAmount = a_progress;
	}
}
