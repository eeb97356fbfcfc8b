using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows each medal as it is earned for a set time; a new medal replaces the one showing.
/// </summary>
public class MedalsUI : MonoBehaviour
{
	public static MedalsUI instance;

	[SerializeField]
	private GameObject medalPanel;
	[SerializeField]
	private Text medalText;
	[SerializeField]
	private float displayTime;

	void Awake()
	{
		instance = this;
	}

	public void AddMedal(string a_medalId)
	{
		medalText.text = a_medalId;
		medalPanel.SetActive(true);
		// Restarts the timer so the newest medal gets the full display time.
		CancelInvoke(nameof(HideMedal));
		Invoke(nameof(HideMedal), displayTime);
	}

	private void HideMedal()
	{
		medalPanel.SetActive(false);
	}
}
