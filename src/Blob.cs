/*
 * Networked base for objects kept on the level grid, with death settled through the owning client.
 * Any client calls OwningPlayerCallOnDeath, which sends the kill to the owner, or to the master
 * client when the view has no owner, and then marks itself dead. The owner acts only on the first
 * report and broadcasts RpcOnDeath to every client.
 */
using UnityEngine;

public abstract class Blob : Photon.MonoBehaviour, LevelManager.IGridItem
{
	[Header("Prefab To Spawn")]
	[SerializeField]
	private GameObject artPrefab;

	[Header("Size")]
	public float preScaleRadius = 1.1f;

	public ArtContainer artContainer { get; private set; }

	public PhotonView pv { get { return photonView; } }
	/// <summary>
	/// Offline play counts as ownership, so the same owner code paths run without a network
	/// connection.
	/// </summary>
	public bool isMine { get { return pv.isMine || !PhotonNetwork.connected; } }
	public bool isDead { get; protected set; }

	public abstract float scaledRadius { get; }

	private LevelManager.GridCoords _gridCoords = new LevelManager.GridCoords();
	public LevelManager.GridCoords gridCoords { get { return _gridCoords; } }

	public Vector3 position { get { return transform.position; } }

	protected virtual void Awake()
	{
		if (isMine)
		{
			isDead = false;
		}
	}

	public void InitialiseArtContainer()
	{
		// Passing false keeps the prefab's local position and scale relative to this object; each
		// call adds another art child.
		GameObject artObject = Instantiate(artPrefab, transform, false);
		artContainer = artObject.GetComponent<ArtContainer>();
		ArtContainerInitialised();
	}

	protected virtual void ArtContainerInitialised() { }

	public void OwningPlayerCallOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		PhotonPlayer sendRPCTo = pv.owner;

		//The master client incorrectly is defined as having nohing to send to.
		if (sendRPCTo == null) { sendRPCTo = PhotonNetwork.masterClient; }

		pv.RPC("RPCOwningPlayerOnDeath", sendRPCTo, a_killerId, a_damageType, a_killerLevel);
		isDead = true;
	}

	[PunRPC]
	public virtual void RPCOwningPlayerOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		if (!isDead)
		{
			isDead = true;
			pv.RPC("RpcOnDeath", PhotonTargets.All, a_killerId, a_damageType, a_killerLevel);
		}
	}

	[PunRPC]
	protected virtual void RpcOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		isDead = true;
	}

	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) { }
}
