/*
 * Health pickup whose type is set in the Inspector field; Awake looks that type up in the shared
 * PickupStats table to set the heal amount.
 */
using UnityEngine;

public class PickupHealth : Pickup {

	[SerializeField]
	Pickup.Types healthType;

	public override Types pickupType
	{
		get {
			return healthType;
		}
	}

	internal int healthAmount; //health amount from pickup

	protected override void Awake()
	{
		base.Awake ();
		PickupStats.PickupInfo info = PickupStats.allPickupStats[pickupType];
		// A fractional amount loses its fraction here, so 12.9 becomes 12.
		healthAmount = (int)info.amount;
		
	}

	[PunRPC]
	protected override void RpcPickupSetEnabled ()
	{
		base.RpcPickupSetEnabled ();
	}

	[PunRPC]
	protected override void RpcOnCollected (int a_collectingPlayer, PhotonMessageInfo a_info)
	{
		base.RpcOnCollected (a_collectingPlayer, a_info);
	}
}
