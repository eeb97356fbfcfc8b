using UnityEngine;

namespace Warrior.Ability
{
	/// <summary>
	/// Base of a controller's abilities: fired through TryActivate once its cooldown (from the
	/// ability's stats at the controller's level) has passed since the last use, unless the controller
	/// is stunned.
	/// </summary>
	[System.Serializable]
	public abstract class Ability
	{
		public Controller playerController;

		public abstract EAbilityType abilityType { get; }

		public bool isActive { get; private set; }

		/// <summary>
		/// Far in the past, so the first use is never held back by the cooldown.
		/// </summary>
		private float cooldownStartTime = float.MinValue;

		/// <summary>
		/// Fires the ability unless it is still cooling down or the controller is stunned; returns
		/// whether it fired.
		/// </summary>
		public bool TryActivate(bool a_isAimed = false)
		{
			if (playerController.isStunned || Time.time < cooldownStartTime + GetCooldown())
			{
				return false;
			}
			AbilityActivated(a_isAimed);
			return true;
		}

		internal virtual void AbilityActivated(bool a_abilityIsAimed)
		{
			isActive = true;
			cooldownStartTime = Time.time;
		}

		/// <summary>
		/// Ends the ability; with a_restartCooldown the cooldown counts from now rather than from
		/// the activation.
		/// </summary>
		public void EndAbility(bool a_restartCooldown)
		{
			isActive = false;
			if (a_restartCooldown)
			{
				cooldownStartTime = Time.time;
			}
		}

		private float GetCooldown()
		{
			switch (abilityType)
			{
				case EAbilityType.Heal:
					return HealAbilityStats.GetCooldown(playerController.level);
				case EAbilityType.Shield:
					return ShieldAbilityStats.GetCooldown(playerController.level);
				default:
					return CounterAbilityStats.GetCooldown(playerController.level);
			}
		}
	}
}
