using UnityEngine;
using System.Collections;


/// <summary>
/// Rotate back and forth. Simple script to make a GameObject slightly sway back and forth.
/// </summary>
public class RotateBackAndForth : MonoBehaviour 
{
	#region Private Variables
	
	// The original Euler angles of the GameObject
	private Vector3 origEulerAngles;
	
	private float currentValue;				
	
	private Vector3 currentSwivel;				
	
	private bool readyToSwivel;
	
	#endregion 
	
	
	#region Inspector Variables
	
	// The speed the objects rotate
	[SerializeField]
	private float speed = 1.0f;
	
	// The angle at either side of the origin that the objects will rotate to
	[SerializeField]
	private float swivelAmount = 10.0f;
	
	#endregion
	
	

	
	void OnEnable()
	{
		readyToSwivel = false;
		StartCoroutine(DelayedStartRotate());
	}
	
	IEnumerator DelayedStartRotate()
	{
		// Waits one frame so the angles in place then become the base. Update does nothing until
		// readyToSwivel is set.
		yield return null;
		origEulerAngles = transform.localEulerAngles;
		// A random start point in the sine gives separate objects different phases.
		currentValue = Random.Range(0,swivelAmount);
		currentSwivel = Helpers.Vec3Zero;
		readyToSwivel = true;
	}
	
	
	void Update() 
	{
		if ( readyToSwivel )
		{
			// The yaw offset stays within plus or minus swivelAmount degrees of the base.
			currentSwivel.y = Mathf.Sin(currentValue) * swivelAmount;
			transform.localEulerAngles = origEulerAngles + currentSwivel;
			currentValue += speed * Time.deltaTime;
		}
	}
}
