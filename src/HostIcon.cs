/*
 * Shows a host marker on a UI image: it is hidden for a client, uses the host colour for a host,
 * and uses its own colour for a client that took over as host. Start picks host or client from
 * Photon only if SetState has not already run.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using UnityEngine.UI;

public class HostIcon : MonoBehaviour
{
	public enum States{
		NotSet,
		Host,
		MigratedHost,
		Client
	}

	[SerializeField]
	private Image icon;
	private States state;

	[SerializeField]
	private Color hostColor = Color.green;

	[SerializeField]
	private Color migratedHostColor = new Color(1f, 0.75f, 0f, 1f);

	void Start()
	{
		if (state == States.NotSet)
			SetState(PhotonNetwork.isMasterClient ? States.Host : States.Client);
	}

	public void JustBecameHost()
	{
		// A promoted client gets the migrated colour; any other state, including NotSet, becomes
		// plain Host.
		if (state == States.Client)
		{
			SetState(States.MigratedHost);
		}
		else
		{
			SetState(States.Host);
		}
	}

	public void SetState(States a_state)
	{
		state = a_state;
		icon.enabled = a_state != States.Client;
		icon.color = a_state == States.MigratedHost ? migratedHostColor : hostColor;
	}
}
