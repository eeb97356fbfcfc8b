using UnityEngine;

/// <summary>
/// Skill whose charge level rises the longer its button is held, synced to all clients.
/// </summary>
public abstract class ButtonChargeSkill : BaseSkill
{
	public int currentCharge = 0;
	protected float[] timesToIncrementCharge;
	public int maximumChargeLevel;
	protected Controller controller;

	/// <summary>
	/// Called every frame the input button is held down, in the CheckInput method
	/// </summary>
	public virtual bool OnChargingUpdate(float a_timeButtonHeld)
	{
		var prevCharge = currentCharge;
		// Several thresholds can be crossed in one frame after a long hold, so it loops; charge
		// stops at whichever is smaller, the table length or maximumChargeLevel.
		while (currentCharge < timesToIncrementCharge.Length
			&& (a_timeButtonHeld > timesToIncrementCharge[currentCharge] && currentCharge < maximumChargeLevel))
		{
			currentCharge++;
		}
		// Only a change to a nonzero charge is sent, keeping one RPC per step rather than per
		// frame.
		if (prevCharge != currentCharge && currentCharge > 0)
		{
			controller.pv.RPC(nameof(RpcSetSkillCharge), PhotonTargets.All, (byte) currentCharge);
		}

		// True once at least the first threshold has been passed.
		return currentCharge > 0;
	}

	public float GetCurrentChargeDuration()
	{
		// The time needed to reach the next charge; once fully charged it returns a tiny non-zero
		// value, so that dividing by it stays finite.
		if (currentCharge < timesToIncrementCharge.Length)
			return timesToIncrementCharge[currentCharge];
		return 0.001f;
	}

	public float GetPreviousChargeDuration()
	{
		// The threshold already passed; at zero charge nothing is passed, so it falls back to the
		// tiny value.
		if (currentCharge <= timesToIncrementCharge.Length && currentCharge > 0)
			return timesToIncrementCharge[currentCharge - 1];
		return 0.001f;
	}

	/// <summary>
	/// Called when charging input button is released
	/// </summary>
	public virtual bool OnChargingRelease()
	{
		// Releasing before the first threshold triggers nothing.
		if (currentCharge == 0) 
		{ 
			return false;
		}
		return true;
	}

	public virtual void OnAttackCancelled()
	{
		// Only the local charge is reset; no RPC is sent here.
		currentCharge = 0;
	}

	public override void AssignData(string[] s_data, Controller _player)
	{
		controller = _player;
	}

	/// <summary>
	/// called on the specific button charge skill when the skill tree gets increased. Refer to abilitiesDeskSheet for relevant skills.
	/// </summary>
	public virtual void OnSkillIncreased() { }

	public virtual void OnPlayerLevelUp() { }

	public void RpcSetSkillCharge(byte a_chargeAmount)
	{
		currentCharge = a_chargeAmount;
	}
}
