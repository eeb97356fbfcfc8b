/*
 * Spins an object every frame about an axis and at a speed, both drawn at random in Awake from the
 * inspector ranges. OnEnable can add a random starting tilt. When randomRotationDelay is positive,
 * a coroutine repeatedly re-rolls the speed, jolts the object to a random orientation and plays
 * the optional particle system, then waits that many seconds. The axis stays fixed after Awake.
 */
using UnityEngine;
using System.Collections;

public class RotatorRandom : MonoBehaviour
{
	#region Private Variables

	// The speed of the rotator
	private float speed;
	private Transform myTrans;

	// The random axis vector the object rotates around. Negative components rotate in the inverse direction
	private Vector3 vector;
	private Vector3 newEulerAngle;

	#endregion

	#region Inspector Variables

	[SerializeField] private float minSpeed;
	[SerializeField] private float maxSpeed;
	[SerializeField] private Vector3 minVector;
	[SerializeField] private Vector3 maxVector;
	[SerializeField] private bool randomOffset;
	[SerializeField] private float randomRotationDelay;
	[SerializeField] private Space space;
	[SerializeField] private ParticleSystem pfxTarget;

	private WaitForSeconds randomWait;

	#endregion
	
	
	
	private void Awake()
	{
		vector = new Vector3(Random.Range(minVector.x, maxVector.x), 
		                     Random.Range(minVector.y, maxVector.y),
		                     Random.Range(minVector.z, maxVector.z));
		speed = Random.Range(minSpeed, maxSpeed);
	}
	
	
	private void OnEnable()
	{
		myTrans = transform;
		
		if ( randomOffset )
		{
			myTrans.Rotate(Random.onUnitSphere * Random.Range(0,360));
		}

		if (randomRotationDelay > 0f)
		{
			StartCoroutine(ResetRotation());
		}
	}

    private IEnumerator ResetRotation()
    {
        while (true)
        {
            var delay = randomRotationDelay;
            speed = Random.Range(minSpeed, maxSpeed);
            randomWait = new WaitForSeconds(delay);
            myTrans.Rotate(Random.onUnitSphere * Random.Range(0, 360));
            if (pfxTarget)
            {
                pfxTarget.Play();
            }
            yield return randomWait;
        }
    }
	
	
	private void Update()
	{
		// The axis is scaled by speed and frame time, so with vector (0,1,0) and speed 90 the
		// object turns 90 degrees per second around y in the chosen space.
		myTrans.Rotate(vector * speed * Time.deltaTime, space);
	}
}
