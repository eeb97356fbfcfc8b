// Stand-in for the chat service's client (as Photon Chat's ChatClient), in process: connected clients
// are found by user id, events are queued for the addressed clients and delivered by their Service().
using System;
using System.Collections.Generic;

namespace Chat
{
	public class ChatClient
	{
		private static readonly Dictionary<string, ChatClient> connectedClients = new Dictionary<string, ChatClient>();
		private static readonly Dictionary<string, int> statuses = new Dictionary<string, int>();

		private readonly IChatClientListener listener;
		private readonly Queue<Action> events = new Queue<Action>();
		private readonly HashSet<string> friends = new HashSet<string>();
		private string userId;

		public bool CanChat { get { return userId != null && connectedClients.GetValueOrDefault(userId) == this; } }

		public ChatClient(IChatClientListener a_listener)
		{
			listener = a_listener;
		}

		/// <summary>
		/// Unlike Photon Chat's Connect, which takes an app id, an app version and authentication
		/// values and returns whether the request went out, this stub takes the user id itself and
		/// connects at once.
		/// </summary>
		public void Connect(string a_userId)
		{
			userId = a_userId;
			connectedClients[userId] = this;
			events.Enqueue(listener.OnConnected);
		}

		public void Disconnect()
		{
			if (!CanChat)
			{
				return;
			}
			SetOnlineStatus(0);
			connectedClients.Remove(userId);
			events.Enqueue(listener.OnDisconnected);
		}

		public void Service()
		{
			while (events.Count > 0)
			{
				events.Dequeue()();
			}
		}

		public void SendPrivateMessage(string a_target, string a_text)
		{
			string sender = userId;
			if (connectedClients.TryGetValue(a_target, out ChatClient target))
			{
				target.events.Enqueue(() => target.listener.OnPrivateMessage(sender, a_text));
			}
		}

		public void SetOnlineStatus(int a_status)
		{
			string user = userId;
			statuses[user] = a_status;
			foreach (ChatClient client in connectedClients.Values)
			{
				if (client.friends.Contains(user))
				{
					client.events.Enqueue(() => client.listener.OnStatusUpdate(user, a_status));
				}
			}
		}

		public void AddFriends(string[] a_userIds)
		{
			foreach (string friend in a_userIds)
			{
				friends.Add(friend);
				int status = statuses.GetValueOrDefault(friend);
				events.Enqueue(() => listener.OnStatusUpdate(friend, status));
			}
		}
	}
}
