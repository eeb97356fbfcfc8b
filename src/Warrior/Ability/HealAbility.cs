/*
 * Heal activation restores a level-based fraction of max health on this client, tells all clients
 * to play the heal effect and then ends the ability.
 */
namespace Warrior.Ability
{
	/// <summary>
	/// Controller Heal Ability
	/// </summary>
	[System.Serializable]
	public class HealAbility : Ability
	{
		public override EAbilityType abilityType { get { return EAbilityType.Heal; } }

		internal override void AbilityActivated(bool a_abilityIsAimed)
		{
			base.AbilityActivated(a_abilityIsAimed);

			Player controlledPlayer = playerController.controlledPlayer;
			float healAmountPercentage = HealAbilityStats.GetHealPercent(playerController.level) *
										(1 + 0.01f * playerController.GetAbilityMetaLevelModifier(EAbilityType.Heal));
			    
			// For example, max health 200, fraction 0.25 and modifier 20 give 200 × 0.25 × 1.2 =
			// 60 health.
			controlledPlayer.AddHealthInstantly(controlledPlayer.maxHealth * healAmountPercentage);
			controlledPlayer.photonView.RPC("RpcHealAbilityActivate", PhotonTargets.All);
			
			// Only a locally owned human player hears the flat sound; others hear it at the
			// controller's position.
			if (controlledPlayer.isMine && !controlledPlayer.controller.isBot)
			{
				AudioController.Play("Pickup_Health_Activate");
			}
			else
			{
				AudioController.Play("Pickup_Health_Activate_NPC", controlledPlayer.controller.transform.position);
			}

			EndAbility(true);
		}
	}
}
