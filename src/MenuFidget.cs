/*
 * Plays a random fidget animation on this object's Animator after a random delay, then picks a new
 * delay. The delay is drawn between the min and max times, and the fidget is chosen by setting a
 * numeric parameter before firing a trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MenuFidget : MonoBehaviour
{
    public float minRandTimeBetweenFidgets;
    public float maxRandTimeBetweenFidgets;
    public string fidgetParamName = "Fidgets";
    public string fidgetTriggerName = "FidgetTrigger";
    public int numberOfFidgets = 4;

    float timeUntilPlayFidget;
    Animator animator;

    void Awake()
    {
        timeUntilPlayFidget = UnityEngine.Random.Range(minRandTimeBetweenFidgets, maxRandTimeBetweenFidgets);
        animator = GetComponent<Animator>();
    }

	void Update ()
    {
        timeUntilPlayFidget -= Time.deltaTime;
        if (timeUntilPlayFidget <= 0)
        {
            timeUntilPlayFidget = UnityEngine.Random.Range(minRandTimeBetweenFidgets, maxRandTimeBetweenFidgets);
            // The integer Range excludes its upper bound, so the result runs from 1 to
            // numberOfFidgets.
            int _randomFidget = UnityEngine.Random.Range(1, numberOfFidgets + 1);
            // The integer choice is sent as a float parameter, which the animator reads to select
            // the clip.
            animator.SetFloat(fidgetParamName, _randomFidget);
            animator.SetTrigger(fidgetTriggerName);
        }
	}
}
