using UnityEngine;

/// <summary>
/// The controller of a human player; the one on this device is the local instance.
/// </summary>
public class PlayerController : Controller
{
	public static PlayerController localInstance;

	public int eloRating;

	/// <summary>
	/// How long the attack button has been held; 0 while it is not.
	/// </summary>
	private float attackHeldTime;

	protected override void Awake()
	{
		base.Awake();
		if (isMe)
		{
			localInstance = this;
		}
	}

	protected override void Update()
	{
		base.Update();
		if (isMe && mySkillTree != null)
		{
			CheckInput();
		}
	}

	/// <summary>
	/// Charges the attack with the time the attack button has been held, and releases it once when the button is let
	/// go. While stunned the attack does nothing; with no living blob the held time is dropped too.
	/// </summary>
	private void CheckInput()
	{
		if (controlledPlayer == null || controlledPlayer.isDead)
		{
			attackHeldTime = 0f;
			return;
		}
		if (isStunned)
		{
			return;
		}
		if (AttackButton.instance.isHeld)
		{
			attackHeldTime += Time.deltaTime;
			mySkillTree.ChargingAttackUpdate(attackHeldTime);
		}
		else if (attackHeldTime > 0f)
		{
			attackHeldTime = 0f;
			mySkillTree.ChargingAttackRelease();
		}
	}
}
