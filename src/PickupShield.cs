using UnityEngine;

/// <summary>
/// just a simple shield pickup script derived from the pickup class
/// </summary>
public class PickupShield : Pickup {

	public override Types pickupType
	{
		get {
			return Pickup.Types.Shield;
		}
	}

	/// <summary>
	/// Repeats PunRPC so the network call reaches this override, which keeps the base behaviour.
	/// </summary>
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
