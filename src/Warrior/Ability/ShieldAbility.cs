/*
 * Shield activation sends the damage reduction and a level-scaled duration to all clients, then
 * ends the ability at once.
 */
using UnityEngine;

namespace Warrior.Ability
{
	/// <summary>
	/// Controller Shield Ability
	/// </summary>
	[System.Serializable]
	public class ShieldAbility : Ability
	{
		/// <summary>
		/// A fraction from 0 to 1, set in the inspector and sent unchanged; unlike the duration, it
		/// does not scale with level.
		/// </summary>
		[Range(0, 1)]
		[SerializeField]
		private float damageReduction;

		private WaitForSeconds abilityEndWait;

		public override EAbilityType abilityType { get { return EAbilityType.Shield; } }

		internal override void AbilityActivated(bool a_abilityIsAimed)
		{
			base.AbilityActivated(a_abilityIsAimed);

			var dur = ShieldAbilityStats.GetDuration(playerController.level) *
					(1 + 0.01f * playerController.GetAbilityMetaLevelModifier(EAbilityType.Shield));

			playerController.controlledPlayer.photonView.RPC("RpcShieldAbilityActivate", PhotonTargets.All, damageReduction, dur);

			EndAbility(true);
		}
	}
}
