using UnityEngine;

/// <summary>
/// A networked area attack around its position, spawned by the spin and reach skills; the owner's
/// PlayerId is the first instantiation datum.
/// </summary>
public class SpinAttack : Photon.MonoBehaviour
{
	[SerializeField]
	private Player.DamageTypes damageType = Player.DamageTypes.SpinAttack;
	public float radius;

	private Controller owner { get { return Controller.GetById((int)photonView.instantiationData[0]); } }

	/// <summary>
	/// Damages every living player of another team (everyone but the owner without teams) whose
	/// body overlaps the radius.
	/// </summary>
	public void Attack(float a_damage)
	{
		Controller attacker = owner;
		foreach (Controller target in Controller.instances)
		{
			Player player = target.controlledPlayer;
			if (target == attacker || !player || player.isDead || (GameModeManager.instance.teamsEnabled && target.team == attacker.team))
			{
				continue;
			}
			if (Vector3.Distance(transform.position, player.position) <= radius + player.scaledRadius)
			{
				player.TakeDamage(a_damage, attacker, damageType);
			}
		}
	}
}
