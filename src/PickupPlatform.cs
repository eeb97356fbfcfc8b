using UnityEngine;

public class PickupPlatform : MonoBehaviour {

	public UnityEngine.UI.Image[] fillBars; //the fill amount indicator for the ui

	public void UpdateBar(double a_timeRemaining, float a_maxTime)
	{
		for(int i = 0; i < fillBars.Length; i++)
		{
			// Fills as time runs down: 3 seconds left of 10 gives 0.7.
			fillBars[i].fillAmount = 1f - (float)(a_timeRemaining / a_maxTime);
		}
	}
}
