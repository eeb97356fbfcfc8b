using UnityEngine;

public class PulseScaler : MonoBehaviour
{
	#region Private Variables

	private Transform myTrans;
	private Vector3 origScale;
	private Vector3 scaleDiff;

	private float progress;

	#endregion


	#region Inspector Variables

	// The speed of the pulse
	[SerializeField]
	private float speed = 5f;

	// The scale multiplier the pulse reaches
	[SerializeField]
	private float scaleMult = 1.1f;

	#endregion
	
	private void Start()
	{
		myTrans = transform;
		origScale = myTrans.localScale;
		scaleDiff = origScale*scaleMult - origScale;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() 
	{ 
		progress += speed*Time.deltaTime;
		// Sin swings between -1 and 1, so the scale moves between origScale - scaleDiff and
		// origScale + scaleDiff.
		myTrans.localScale = origScale + Mathf.Sin(progress)*scaleDiff;
	}
}
