/*
 * Counter activation scales the level's counter duration by the meta-level bonus, broadcasts it to
 * all clients and plays the parry sound.
 */
namespace Warrior.Ability
{
	/// <summary>
	/// Controller Counter Ability
	/// </summary>
	[System.Serializable]
	public class CounterAbility : Ability
	{
		public override EAbilityType abilityType { get { return EAbilityType.Counter; } }

		internal override void AbilityActivated(bool a_abilityIsAimed)
		{
			base.AbilityActivated(a_abilityIsAimed);

			// The modifier is a percentage: a base of 2 s with modifier 50 gives 2 × 1.5 = 3 s.
			float duration = CounterAbilityStats.GetDuration(playerController.level) *
							(1 + 0.01f * playerController.GetAbilityMetaLevelModifier(EAbilityType.Counter));
			
			playerController.controlledPlayer.photonView.RPC("RpcCounterActivate", PhotonTargets.All, duration);
			
			// Bots and remote players play the sound at the controller's position.
			if (playerController.isMine && !playerController.isBot)
			{
				AudioController.Play("Player_Ability_Parry");
			}
			else
			{
				AudioController.Play("NPC_Ability_Parry", playerController.transform.position);
			}
		}
	}
}
