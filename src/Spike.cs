using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dropped spike: hurts each enemy player that comes within its radius once, then is removed
/// after its lifespan. The owner's PlayerId is the first instantiation datum.
/// </summary>
public class Spike : Photon.MonoBehaviour
{
	[SerializeField]
	private float damage;
	[SerializeField]
	private float radius;
	[SerializeField]
	private float lifespan;

	private float removeTime;
	private List<Player> playersHit = new List<Player>();

	void Start()
	{
		removeTime = Time.time + lifespan;
	}

	void Update()
	{
		// The owning client alone deals the damage and removes the spike for everyone.
		if (!photonView.isMine)
		{
			return;
		}
		Controller owner = Controller.GetById((int)photonView.instantiationData[0]);
		foreach (Controller target in Controller.instances)
		{
			Player player = target.controlledPlayer;
			if (target == owner || !player || player.isDead || playersHit.Contains(player) || (GameModeManager.instance.teamsEnabled && target.team == owner.team))
			{
				continue;
			}
			if (Vector3.Distance(transform.position, player.position) <= radius + player.scaledRadius)
			{
				playersHit.Add(player);
				player.TakeDamage(damage, owner, Player.DamageTypes.SpikeAttack);
			}
		}
		if (Time.time >= removeTime)
		{
			PhotonNetwork.Destroy(photonView);
		}
	}
}
