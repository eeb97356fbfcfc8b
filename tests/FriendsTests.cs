/*
 * Drives the friends, invite and ready-room flow against a local chat service, with each remote
 * friend played by a second ChatClient that records the JSON private messages it gets and sends
 * its own. Start builds a fresh game, logs in, registers PlayFab friends, saves equipment choices
 * and wires the invite menu, ready room and fade UI by reflection; Host and Guest then take the
 * two sides of a room. Assertions read private UI fields and compress them into short strings
 * (Button, Pod, Rows), so a whole screen is checked in one comparison. Sends and status changes
 * are followed by a Tick so the managers can handle them.
 */
using System.Collections.Generic;
using System.Linq;
using Chat;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using K = StaticStrings.PlayerPrefsKeys;
using static Scene;

public class FriendsTests
{
	/// <summary>
	/// Stands in for a remote friend: connects under a fresh GUID id and marks itself online, so it
	/// shows as online when its id is the one registered as a PlayFab friend.
	/// </summary>
	class Friend : IChatClientListener
	{
		public string id = System.Guid.NewGuid() + "";
		public ChatClient client;
		public List<JsonObject> got = new();
		public Friend() { client = new ChatClient(this); client.Connect(id); client.Service(); client.SetOnlineStatus(1); }
		public void OnConnected() { }
		public void OnDisconnected() { }
		public void OnStatusUpdate(string u, int s) { }
		public void OnPrivateMessage(string s, string m) => got.Add(PlayFabSimpleJson.DeserializeObject<JsonObject>(m));
		/// <summary>
		/// Services the client first so pending messages arrive, then gives the last message's type
		/// and room id, e.g. "ACCEPT_GAME R1", or "READY_OK " with a trailing space when there is
		/// no room id.
		/// </summary>
		public string Last { get { client.Service(); return got.Last()[MessageKey.type] + " " + got.Last().GetValueOrDefault(MessageKey.roomIdentifierID); } }
		public void Send(Message a_message)
		{
			// Fills the sender fields the local side shows on the friend's podium, sends to the
			// local user, and ticks so any reply is waiting for Last.
			a_message.senderID = id; a_message.userName = "Bob"; a_message.level = 7; a_message.equip = "0,0,0,0,0,1";
			client.SendPrivateMessage(PlayfabManager.instance.UserID, PlayFabSimpleJson.SerializeObject(a_message.ToDictionary()));
			Tick();
		}
	}

	static InviteFriendMenu menu;
	static InviteDisplayUI room;
	static GameObject mainMenu;
	static PregameDisplayUI.PodiumData[] pd = new PregameDisplayUI.PodiumData[3];
	static InviteDisplayUI.PodiumExtraData[] pe = new InviteDisplayUI.PodiumExtraData[3];

	/// <summary>
	/// (BindingFlags)36 is Instance | NonPublic, so only non-public instance fields are found; a
	/// missing field makes GetField return null and the call throw.
	/// </summary>
	static T F<T>(object o, string n) => (T)o.GetType().GetField(n, (System.Reflection.BindingFlags)36).GetValue(o);
	static void Tick(float s = 0.1f) => Engine.Tick(s);
	static FriendsManager FM => FriendsManager.Instance;
	static Text Tip => F<Text>(room, "tipText");
	static void Show(Component c, bool on = true) { c.gameObject.SetActive(on); Tick(); }
	static bool On(Component c) => c.gameObject.activeSelf;
	static Text MenuTip => F<Text>(menu, "tip");
	static bool Refresh => On(F<Button>(menu, "refreshButton"));
	static bool Back => On(F<Button>(room, "backButton"));
	/// <summary>
	/// Strips rich-text tags from the status text, adds the status sprite's name from its eighth
	/// character on, and appends " off" when the status button is disabled, giving strings such as
	/// "START tint off".
	/// </summary>
	static string Button => System.Text.RegularExpressions.Regex.Replace(F<Text>(room, "statusText").text, "<.*?>", "") + " " + F<Image>(room, "statusImage").sprite.name[7..] + (F<Button>(room, "statusButton").enabled ? "" : " off");
	/// <summary>
	/// Lists a transform's children, cutting four characters from the front and seven from the back
	/// of each name.
	/// </summary>
	static string Kids(Transform a_t) => string.Join(",", a_t.Cast<Transform>().Select(c => c.name[4..^7]));
	/// <summary>
	/// Podium i as one string: the podium model, then, if its blob is shown, the hat, the inner
	/// material name, the level-icon texts joined by '/' and " ready"; otherwise " waiting" if that
	/// marker is on. An example is "Podium_Stone Hat_Pirate Red 1/".
	/// </summary>
	static string Pod(int i) => Kids(pd[i].podiumParent) + (On(pd[i].playerBlob) ? " " + Kids(F<Transform>(pd[i].playerBlob, "hatSlot")) + " " + F<Renderer>(pd[i].playerBlob, "innerRenderer").material.name
		+ " " + string.Join("/", pe[i].levelIconParent.GetComponentsInChildren<Text>().Select(t => t.text)) + (pe[i].Ready.activeSelf ? " ready" : "") : On(pe[i].waiting) ? " waiting" : "");
	/// <summary>
	/// Friend rows in list order, each name followed by + when its online icon is active and -
	/// otherwise.
	/// </summary>
	static string Rows() => string.Join(",", menu.GetComponentsInChildren<FriendListElement>().Select(e => F<Text>(e, "nameText").text + (F<GameObject>(e, "onlineIcon").activeSelf ? "+" : "-")));

	// PlayFab friends (the last one online in chat), saved equipment, then the invite list, ready room and fade.
	static Friend Start(params string[] names)
	{
		TestGame.Fresh();
		PlayerPrefs.SetString("playerId", "me");
		PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "me", CreateAccount = true }, null, null);
		Friend friend = new Friend();
		// Only the last name is tied to the live chat friend. The others get ids with no chat
		// client behind them, so they stay offline.
		for (int i = 0; i < names.Length; i++)
			PlayFabClientAPI.AddFriend(new AddFriendRequest { FriendPlayFabId = i == names.Length - 1 ? friend.id : "off" + i, FriendTitleDisplayName = names[i] }, null, null);
		PlayerPrefs.SetString(K.colourChoice, "Colour_Red");
		PlayerPrefs.SetString(K.hatChoice, "Hat_Pirate");
		PlayerPrefs.SetString(K.podiumChoice, "Podium_Gold");
		Scene.Build();
		Tick();
		PlayfabManager.instance.inventory.Add(new ItemInstance { ItemId = "Colour_Red" });

		GameObject ui = Make("UI"), row = Engine.NewPrefab("Row"), blob = Resources.Load<GameObject>("Art/Blob"), m = Make("Menu", ui), r = Make("Room", ui), f = Make("Fade", ui);
		Set(row.AddComponent<FriendListElement>(), "nameText", Ui<Text>(row, "N"), "onlineIcon", Make("On", row));
		menu = Set(m.AddComponent<InviteFriendMenu>(), "friendtListParent", Make("List", m).transform, "friendListItem", row, "tip", Ui<Text>(m, "Tip"), "refreshButton", Ui<Button>(m, "R"));
		for (int i = 0; i < 3; i++)
		{
			GameObject p = Make("P", r);
			pd[i] = new PregameDisplayUI.PodiumData { playerBlobSpawner = Set(Ui<SpawnObjectOnCreate>(p, "S"), "prefab", blob), podiumParent = Make("B", p).transform, podiumPFX = Make("X", p) };
			pe[i] = new InviteDisplayUI.PodiumExtraData { levelIconParent = Make("I", p).transform, waiting = Ui<Text>(p, "W"), Ready = Make("R", p) };
		}
		room = Set(r.AddComponent<InviteDisplayUI>(), "statusButton", Ui<Button>(r, "S"), "backButton", Ui<Button>(r, "B"), "statusImage", Ui<Image>(r, "I"),
			"statusText", Ui<Text>(r, "T"), "tipText", Ui<Text>(r, "Tip"), "podiumData", pd, "podiumExtraData", pe);
		Set(f.AddComponent<ChestFadeOut>(), "canvasGroup", f.AddComponent<CanvasGroup>(), "panels", new[] { mainMenu = Make("Main", ui) });
		// The menu, room and main-menu panels start hidden until the tests show them; the UI root
		// is activated last, after every field is set.
		foreach (GameObject panel in new[] { m, r, mainMenu }) panel.SetActive(false);
		ui.SetActive(true);
		return friend;
	}

	static Friend Host()
	{
		Friend bob = Start("Bob");
		MenuManager.instance.searchForGameScreen.StartSearch(); // leftover match
		room.AddSelfToReadyRoom();
		Show(room);
		return bob;
	}

	static Friend Guest(int a_tutorial = 4)
	{
		Friend hal = Start("Hal");
		// Set before the invite; 0 is the onboarding case, in which the guest gets no back button.
		PlayerPrefs.SetInt(K.hasPlayedTutorial, a_tutorial);
		// Hal invites to room R1, the local player accepts, and Hal's confirmation arrives before
		// the room is shown.
		hal.Send(new MessageGame("R1", ActionType.INVITE_GAME));
		FM.AcceptInvite();
		Assert.Equal("ACCEPT_GAME R1", hal.Last);
		hal.Send(new MessageGameAcceptResult(true));
		Show(room);
		return hal;
	}

	[Fact]
	public void EveryMessageClassCrossesTheChatAsItself()
	{
		Friend friend = Start();
		// Standard error is captured so that any error text written while messages are parsed
		// fails the final check.
		System.IO.TextWriter errors = new System.IO.StringWriter(), old = System.Console.Error;
		System.Console.SetError(errors);
		foreach (Message m in new Message[] { new MessageChatGetUserStatus(), new MessageFriendAccept("t1"), new MessageFriendReject("t2"), new MessageFriendRemove(), new MessageFriendRequest("t3"),
			new MessageFriendUnlock5v5(), new MessageGame("r0", ActionType.INVITE_GAME), new MessageGameAccept("r1"), new MessageGameAcceptResult(true), new MessageGameAcceptResult(false),
			new MessageGameLoading(), new MessageGameReady("r2"), new MessageGameReject(), new MessageGameUnReady("r3") })
		{
			ChatManager.Instance.Send(friend.id, m);
			friend.client.Service();
			// Each type is rebuilt through its constructor that takes the received JSON and must
			// give the same dictionary; sending it back then exercises the local parsing of that
			// type.
			Message back = (Message)System.Activator.CreateInstance(m.GetType(), friend.got.Last());
			Assert.Equal(m.ToDictionary(), back.ToDictionary());
			friend.Send(back);
		}
		System.Console.SetError(old);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void InviteListPutsOnlineFirstHidesRowsWhileChatIsOffAndTipsWhenEmpty()
	{
		Start("Carl", "Bob");
		Show(menu);
		// Bob is listed first because he is online, though he was added after Carl.
		Assert.Equal("Bob+,Carl-", Rows());
		// Dropping the local chat client empties the list and shows the offline tip with the
		// refresh button; OnRefresh restores both rows and hides the tip and button again.
		F<ChatClient>(ChatManager.Instance, "client").Disconnect();
		Tick();
		Assert.Equal("", Rows());
		Assert.Equal("Friend service is offline, we are trying to reconnect now...", MenuTip.text);
		Assert.True(On(MenuTip) && Refresh);
		menu.OnRefresh();
		Tick();
		Assert.Equal("Bob+,Carl-", Rows());
		Assert.False(On(MenuTip) || Refresh);
		// A fresh start with no friends shows the empty-list tip instead.
		Start();
		Show(menu);
		Assert.True(On(MenuTip));
		Assert.Equal("You can add friends after each battle.", MenuTip.text);
	}

	[Fact]
	public void StatusChangesResortRowsReopeningKeepsOneEach()
	{
		Friend bob = Start("Carl", "Bob");
		// Showing, hiding and showing again must still leave one row per friend.
		Show(menu);
		Show(menu, false);
		Show(menu);
		bob.client.Disconnect();
		Tick();
		// With both offline, Carl keeps his place ahead of Bob.
		Assert.Equal("Carl-,Bob-", Rows());
		bob.client.Connect(bob.id);
		// READY_GAME still counts as online and moves Bob back to the top.
		bob.client.SetOnlineStatus((int)ChatManager.UserStatus.READY_GAME);
		Tick();
		Assert.Equal("Bob+,Carl-", Rows());
		FM.FriendsList.RemoveAll(a_friend => a_friend.userName == "Carl"); // removed while the menu is open
		// The next status change rebuilds the rows without Carl.
		bob.client.SetOnlineStatus((int)ChatManager.UserStatus.ONLINE);
		Tick();
		Assert.Equal("Bob+", Rows());
	}

	[Fact]
	public void HostShowsSavedBlobGuestGatesStartUntilReadyStartLoads()
	{
		Friend bob = Host();
		Assert.False(PhotonNetwork.inRoom);
		// Before any guest joins, the host's own blob stands on podium 0 with level text "1/", and
		// podium 1 waits.
		Assert.Equal("Podium_Stone Hat_Pirate Red 1/", Pod(0));
		Assert.Equal("Podium_Empty waiting", Pod(1));
		Show(menu);
		menu.GetComponentInChildren<FriendListElement>().OnInviteClicked();
		string roomId = FM.roomId;
		Assert.Equal("INVITE_GAME " + roomId, bob.Last);
		// Bob accepts with the host's room id and gets READY_OK; his podium shows the level and
		// name from his message.
		bob.Send(new MessageGameAccept(roomId));
		Assert.Equal("READY_OK ", bob.Last);
		Assert.Equal("Podium_Gold  Blue 7/Bob", Pod(1));
		// Start stays disabled and tinted until Bob is ready.
		Assert.Equal("START tint off", Button);
		bob.Send(new MessageGameReady(roomId));
		Assert.Equal("Podium_Gold  Blue 7/Bob ready", Pod(1));
		Assert.Equal("START teal", Button);
		// Starting tells Bob LOADING_GAME and puts the host in a Photon room.
		room.ClickState();
		Assert.Equal("LOADING_GAME ", bob.Last);
		Assert.True(PhotonNetwork.inRoom);
	}

	[Fact]
	public void GuestReadyCountsDownToCancelAndCancelUnreadies()
	{
		Start("Hal");
		Show(room); // before the guest is in the list
		// Clicking while no room is joined leaves READY unchanged.
		room.ClickState();
		Assert.Equal("READY teal", Button);
		Friend hal = Guest();
		Assert.Equal("READY teal", Button);
		room.ClickState();
		Assert.Equal("READY_GAME R1", hal.Last);
		Assert.Equal("CANCEL(3) tint off", Button);
		Assert.False(Back);
		string shown = "";
		// Ticks of 1.05 and then 0.5 reach 1.05, 1.55, 2.05, 2.55 and 3.05: the count drops from 3
		// to 2, then to 1, and after 3 the button becomes an enabled gold CANCEL, while the tip
		// adds dots.
		for (int i = 0; i < 5; i++)
		{
			Tick(i == 0 ? 1.05f : 0.5f);
			shown += Button + Tip.text + "|";
		}
		Assert.Equal("CANCEL(2) tint off.|CANCEL(2) tint off.. |CANCEL(1) tint off...|CANCEL(1) tint off|CANCEL gold.|", shown.Replace("Waiting host to start", ""));
		// Cancelling sends UNREADY_GAME, restores READY and hides the tip.
		room.ClickState();
		Assert.Equal("UNREADY_GAME R1", hal.Last);
		Assert.Equal("READY teal", Button);
		Assert.False(On(Tip));
		hal.Send(new MessageGameLoading());
		Assert.True(PhotonNetwork.inRoom);
	}

	[Fact]
	public void LeavingTellsTheHostAndFadesToMainMenu()
	{
		Friend hal = Guest();
		room.LeaveRoom();
		Assert.Equal("REJECT_GAME ", hal.Last);
		Assert.Empty(FM.ReadyRoomList);
		// The fade takes more than 0.3 and at most 0.6 before the main menu shows.
		Tick(0.3f);
		Assert.False(mainMenu.activeSelf);
		Tick(0.3f);
		Assert.True(mainMenu.activeSelf);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(0, false)] // onboarding
	public void GuestWhoseHostLeavesBecomesTheHost(int a_tutorial, bool a_canLeave)
	{
		Friend hal = Guest(a_tutorial);
		Assert.Equal(a_canLeave, Back);
		room.ClickState();
		Tick(1.05f);
		// The host rejects after the guest is readied. 4 seconds later the guest has taken over as
		// host, with START enabled and an empty second podium.
		hal.Send(new MessageGameReject());
		Tick(4f);
		Assert.True(FM.isRoomHost);
		Assert.False(On(Tip));
		// The back button still follows the tutorial setting after the takeover.
		Assert.Equal(a_canLeave, Back);
		Assert.Equal("START teal", Button);
		Assert.Equal("Podium_Empty waiting", Pod(1));
	}

	[Fact]
	public void UnreadyGuestBlocksStartALeftOneDoesNot()
	{
		Friend bob = Host();
		// Accept, ready and unready, in that order, leave Bob in the room but not ready, which
		// blocks START; his reject removes him and re-enables it.
		foreach (Message m in new Message[] { new MessageGameAccept(FM.roomId), new MessageGameReady(FM.roomId), new MessageGameUnReady(FM.roomId) }) bob.Send(m);
		Assert.Equal("START tint off", Button);
		bob.Send(new MessageGameReject());
		Assert.Equal("START teal", Button);
		Assert.Equal("Podium_Empty waiting", Pod(1));
	}

	[Fact]
	public void JoinForAnotherRoomIsRefusedAndRefusedGuestLeaves()
	{
		Friend bob = Host();
		// An accept for a room id other than the host's gets READY_ERROR and takes no podium.
		bob.Send(new MessageGameAccept("old"));
		Assert.Equal("READY_ERROR ", bob.Last);
		Assert.Equal("Podium_Empty waiting", Pod(1));
		// The local player now plays guest to Bob's room R2; a negative result clears the ready
		// list and the room id.
		bob.Send(new MessageGame("R2", ActionType.INVITE_GAME));
		FM.AcceptInvite();
		bob.Send(new MessageGameAcceptResult(false));
		Assert.Empty(FM.ReadyRoomList);
		Assert.Null(FM.roomId);
	}
}
