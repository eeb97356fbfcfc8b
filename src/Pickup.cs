using UnityEngine;

/// <summary>
/// Something lying in the arena that the first living player to touch collects. The master client
/// decides who collects it; every client applies it, hides it and counts down its respawn.
/// </summary>
public abstract class Pickup : Photon.MonoBehaviour
{
	public enum Types
	{
		Health,
		Shield,
		Flag
	}

	public abstract Types pickupType { get; }

	[SerializeField]
	private PickupPlatform platform;
	/// <summary>
	/// Hidden while the pickup waits to respawn.
	/// </summary>
	[SerializeField]
	private GameObject visual;
	[SerializeField]
	private float pickupRadius = 1f;

	private bool isCollected;
	private float respawnTime;
	private float timeUntilRespawn;

	protected virtual void Awake()
	{
		respawnTime = PickupStats.allPickupStats[pickupType].respawnTime;
	}

	void Update()
	{
		if (isCollected)
		{
			timeUntilRespawn = Mathf.Max(timeUntilRespawn - Time.deltaTime, 0f);
			platform.UpdateBar(timeUntilRespawn, respawnTime);
			// Only the master client brings it back, so it is re-enabled once for everyone.
			if (timeUntilRespawn <= 0f && PhotonNetwork.isMasterClient)
			{
				photonView.RPC("RpcPickupSetEnabled", PhotonTargets.All);
			}
		}
		else if (PhotonNetwork.isMasterClient)
		{
			foreach (Controller controller in Controller.instances)
			{
				Player player = controller.controlledPlayer;
				if (player && !player.isDead && Vector3.Distance(player.position, transform.position) <= pickupRadius)
				{
					photonView.RPC("RpcOnCollected", PhotonTargets.All, controller.PlayerId);
					break;
				}
			}
		}
	}

	[PunRPC]
	protected virtual void RpcPickupSetEnabled()
	{
		isCollected = false;
		visual.SetActive(true);
	}

	[PunRPC]
	protected virtual void RpcOnCollected(int a_collectingPlayer, PhotonMessageInfo a_info)
	{
		Player player = Controller.GetById(a_collectingPlayer).controlledPlayer;
		switch (pickupType)
		{
			case Types.Health:
				player.AddHealthInstantly(((PickupHealth)this).healthAmount);
				break;
			case Types.Shield:
				// The shield lasts as long as the shield ability does at the player's level.
				player.RpcShieldAbilityActivate(PickupStats.allPickupStats[pickupType].amount, ShieldAbilityStats.GetDuration(player.controller.level));
				break;
			case Types.Flag:
				Flag.playerHoldingFlag = player;
				break;
		}
		isCollected = true;
		timeUntilRespawn = respawnTime;
		visual.SetActive(false);
	}
}
