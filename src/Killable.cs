/*
 * Tracks whether a networked object is dead and exposes its grid coordinates and position to
 * LevelManager. Any client calls OwningPlayerCallOnDeath, which sends RPCOwningPlayerOnDeath to
 * the owner, or to the master client when there is none. The owner then broadcasts RpcOnDeath to
 * everyone.
 */
using UnityEngine;

public abstract class Killable : Photon.MonoBehaviour, LevelManager.IGridItem
{
	private LevelManager.GridCoords _gridCoords = new LevelManager.GridCoords();

	protected virtual void Awake()
	{
		if (isMine)
		{
			isDead = false;
		}
	}

	public PhotonView pv
	{
		get { return photonView; }
	}

	public bool isDead { get; protected set; }

	public bool isMine
	{
		// When not connected, every instance counts as its own, so offline play takes the owner
		// path.
		get { return pv.isMine || !PhotonNetwork.connected; }
	}

	public LevelManager.GridCoords gridCoords
	{
		get { return _gridCoords; }
	}

	public Vector3 position
	{
		get { return transform.position; }
	}

	public void OwningPlayerCallOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		PhotonPlayer owner = pv.owner;

		if (owner == null)
		{
			owner = PhotonNetwork.masterClient;
		}
		
		pv.RPC("RPCOwningPlayerOnDeath", owner, a_killerId, a_damageType, a_killerLevel); // must be called by owning player so important state can be changed
		
		isDead = true;
	}

	[PunRPC]
	public virtual void RPCOwningPlayerOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		// Repeated death reports reaching the owner are dropped here, so RpcOnDeath is broadcast
		// once per death.
		if (!isDead)
		{
			isDead = true; // we don't want multiple death calls causing issues

			pv.RPC("RpcOnDeath", PhotonTargets.All, a_killerId, a_damageType, a_killerLevel);
		}
	}

	[PunRPC]
	protected virtual void RpcOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		isDead = true;
	}

	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}
}
