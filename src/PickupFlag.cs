/*
 * Flag pickup that always reports the Flag type and passes both Photon RPC handlers straight to
 * the base Pickup class.
 */
using UnityEngine;

public class PickupFlag : Pickup {

    public override Types pickupType {
        get {
            return Pickup.Types.Flag;
        }
    }

	[PunRPC]
	protected override void RpcPickupSetEnabled ()
	{
		base.RpcPickupSetEnabled ();
	}

	[PunRPC]
	protected override void RpcOnCollected ( int a_collectingPlayer, PhotonMessageInfo a_info )
	{
		base.RpcOnCollected ( a_collectingPlayer, a_info );
	}
}
