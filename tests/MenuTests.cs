/*
 * Drives the menu screens through their public entry points and reads back what they show. It
 * covers the play button's game mode, the skills shop, the leaderboard with its details panel, and
 * ready-room equipment. Shop() and Board() build a screen from bare objects, using Scene.Set
 * name/value pairs to wire serialized fields. Play, Shown and Row then flatten the visible texts
 * and active flags into one string, so each test compares a whole screen in one assert. Each test
 * starts with TestGame.Start(). Gel and Buy grant currency and buy catalog items through PlayFab,
 * so the code under test sees the player owning them.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using M = GameModeManager.GameMode;

public class MenuTests
{
	/// <summary>
	/// Transform.Find returns null for an unknown child name, so a wrong name ends in an exception
	/// rather than a false assert.
	/// </summary>
	static Text Tx(Component a_c, string a_n) => a_c.transform.Find(a_n).GetComponent<Text>();
	/// <summary>
	/// Reads activeSelf, so the answer does not depend on whether the parents are active.
	/// </summary>
	static bool On(Component a_c, string a_n) => a_c.transform.Find(a_n).gameObject.activeSelf;
	static GameObject G(GameObject a_p, string a_n) => Scene.Make(a_n, a_p);
	static Text T(GameObject a_p, string a_n) => Scene.Ui<Text>(a_p, a_n);
	static Transform R(GameObject a_p, string a_n) => G(a_p, a_n).transform;
	/// <summary>
	/// Both callbacks are null, so a grant that does not take effect shows up only as a later
	/// assertion failing.
	/// </summary>
	static void Gel(int a_n) => PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = "PG", Amount = a_n }, null, null);
	/// <summary>
	/// Assert.Fail is the error callback, so a purchase that is refused fails the test right there.
	/// </summary>
	static void Buy(string a_id, int a_price) => PlayfabManager.instance.PurchaseItem(a_id, "PG", a_price, () => { }, Assert.Fail);
	/// <summary>
	/// Yields the mode label, then the indices (in FFA, 2v2, 5v5, Offline order) of popups that are
	/// inactive. For example, "2 VS 2|1" means only Popup2v2 is hidden, and the theory below
	/// expects that index to equal the mode's enum value.
	/// </summary>
	static string Play() => Scene.gameTypeText.text + "|" + string.Concat("FFA 2v2 5v5 Offline".Split(' ').Select((n, i) => On(Scene.playButton.transform.parent, "Popup" + n) ? "" : i + ""));

	static SelectionMenuSkills Shop()
	{
		// Sel sits inside the row prefab, so every cloned row carries its own selection highlight
		// for Shown to read.
		GameObject row = Engine.NewPrefab("Row"), go = Scene.Make("Shop"), popup = G(go, "Popup"), sel = G(row, "Sel");
		Scene.Set(row.AddComponent<MenuElementSkill>(), "nameText", T(row, "Name"), "levelText", T(row, "Level"), "selectedHighlight", sel, "equippedHighlight", G(row, "Eq"));
		SelectionMenuSkills shop = Scene.Set(go.AddComponent<SelectionMenuSkills>(), "itemsList", G(go, "List").transform, "listItemPrefab", row,
			"skillNameText", T(go, "Name"), "skillDescriptionText", T(go, "Desc"), "skillIcon", Scene.Ui<Image>(go, "Icon"), "nextAdditionDescriptionText", T(go, "Next"),
			"currentAdditionDescriptionText", T(go, "Cur"), "starIcons", new[] { G(go, "S0"), G(go, "S1"), G(go, "S2") }, "upgradeButton", Scene.Ui<Button>(go, "Up"),
			"upgradeButtonCostText", T(go, "Cost"), "confirmationPopup", popup, "confirmationTitleText", T(go, "CT"), "confirmationMessageText", T(go, "CM"));
		// Starting with the popup and highlight off means any active one later was turned on by
		// the shop itself.
		popup.SetActive(false);
		sel.SetActive(false);
		go.SetActive(true);
		// Activating and then ticking once lets the shop's startup run, because the tests read the
		// filled list as soon as this returns.
		Engine.Tick(0.1f);
		return shop;
	}

	/// <summary>
	/// Produces Name|Next|Cur|cost (or "no" when the Up button is hidden)|count of active
	/// stars|Level text of each selected row. For example, "Health Boost|+5% health|-|100|0|0" is
	/// an unowned skill that costs 100, with no stars and its row at level 0.
	/// </summary>
	static string Shown(Component a_s) => string.Join("|", new[] { "Name", "Next", "Cur" }.Select(n => Tx(a_s, n).text).Append(On(a_s, "Up") ? Tx(a_s, "Cost").text : "no")
		.Append(new[] { "S0", "S1", "S2" }.Count(n => On(a_s, n)) + "").Concat(a_s.transform.Find("List").Cast<Transform>().Where(r => On(r, "Sel")).Select(r => Tx(r, "Level").text)));

	/// <summary>
	/// Wires one leaderboard entry of type E; a_more appends extra name/value pairs for derived
	/// entries such as the details panel.
	/// </summary>
	static void Entry<E>(GameObject a_e, params object[] a_more) where E : LeaderboardEntry
	{
		Image tint = Scene.Ui<Image>(a_e, "Tint");
		// The tint starts white at half alpha, and the leaderboard test expects the place colours
		// to come back with that 0.5 alpha.
		tint.color = new Color(1, 1, 1, .5f);
		// Place font sizes map 1, 2 and 3 characters to 40, 30 and 20 (50 - 10 × c), which the
		// digit test checks.
		Scene.Set(a_e.AddComponent<E>(), new object[] { "top3Hierarchy", G(a_e, "Top3"), "otherHierarchy", G(a_e, "Other"), "placementText", new[] { T(a_e, "Place") },
			"top3ThingsToColour", new MaskableGraphic[] { tint }, "firstColour", Color.red, "secondColour", Color.green, "thirdColour", Color.blue,
			"ownPlayerHierarchy", G(a_e, "Own"), "rankedHierarchy", G(a_e, "Ranked"), "unrankedHierarchy", G(a_e, "Unranked"),
			"nameText", T(a_e, "Name"), "levelText", T(a_e, "Level"), "iconIconParent", R(a_e, "Icons"), "eloText", T(a_e, "Elo"), "rankNameText", T(a_e, "Rank"),
			"rankNumberText", T(a_e, "RankNo"), "placementNumberFontSizes", new[] { 1, 2, 3 }.Select(c => new FontSizePerCharacters { characterNumber = c, fontSize = 50 - 10 * c }).ToArray() }.Concat(a_more).ToArray());
	}

	/// <summary>
	/// Builds the board, with an entry prefab, a blob prefab holding an ArtContainer and a details
	/// panel whose spawner uses that blob, then fills it with five players.
	/// </summary>
	static LeaderboardScreen Board()
	{
		GameObject row = Engine.NewPrefab("Entry"), blob = Engine.NewPrefab("Blob"), go = Scene.Make("Board"), d = G(go, "Details");
		Entry<LeaderboardEntry>(row);
		Scene.Set(blob.AddComponent<ArtContainer>(), "weaponSlot", R(blob, "W"), "hatSlot", R(blob, "H"), "faceSlot", R(blob, "F"), "tailSlot", R(blob, "T"),
			"innerRenderer", Scene.Ui<Renderer>(blob, "In"), "outerRenderer", Scene.Ui<Renderer>(blob, "Out"));
		// The details panel reuses the same entry fields via Entry<LeaderboardDetailsEntry>, plus
		// the ability images, podium parent and blob spawner.
		Entry<LeaderboardDetailsEntry>(d, "ability1Image", Scene.Ui<Image>(d, "A1"), "ability2Image", Scene.Ui<Image>(d, "A2"), "podiumParent", R(d, "Podium"),
			"blobSpawner", Scene.Set(Scene.Ui<SpawnObjectOnCreate>(d, "Spawner"), "prefab", blob));
		LeaderboardScreen board = Scene.Set(go.AddComponent<LeaderboardScreen>(), "entriesParent", R(go, "Rows"), "entryPrefab", row, "detailsPanel", d, "detailsEntry", d.GetComponent<LeaderboardDetailsEntry>());
		// The details panel starts hidden, so the test can see a row click open it.
		d.SetActive(false);
		go.SetActive(true);
		// Only the 1250 row carries the local UserID, which makes it the "Own" row. Podium uses
		// integer division e / 1400, giving 1 for 1550 and 1450 and 0 for the rest.
		board.Populate(new[] { 1550, 1450, 1300, 1250, 900 }.Select(e => new LeaderboardScreen.LeaderboardEntryData { playFabId = e == 1250 ? PlayfabManager.instance.UserID : "x",
			name = "P" + e, elo = e, ability1 = 1, ability2 = 2, colour = 1, hat = 1, face = 1, podium = e / 1400 }).ToList());
		return board;
	}

	/// <summary>
	/// Each child name is split on '/', '_' and '(' and the second-to-last piece is kept; for
	/// example, a child named A_B(Clone) yields B.
	/// </summary>
	static string Kids(Transform a_t) => string.Join("+", a_t.Cast<Transform>().Select(c => c.name.Split('/', '_', '(')[^2]));

	/// <summary>
	/// Lists the active flags among Top3/Other/Own/Unranked, then the Place, Name, Elo, Rank and
	/// RankNo texts, the place font size and the icon children. For example, "Top3 1 P1550 1550
	/// GOLD II 40 Gold".
	/// </summary>
	static string Row(Transform a_r) => string.Join(" ", new[] { "Top3", "Other", "Own", "Unranked" }.Where(n => On(a_r, n)).Concat(new[] { "Place", "Name", "Elo", "Rank", "RankNo" }.Select(n => Tx(a_r, n).text)))
		+ " " + Tx(a_r, "Place").fontSize + " " + Kids(a_r.Find("Icons"));

	/// <summary>
	/// Writes the six comma-separated values, in order, to colourChoice, podiumChoice, packChoice,
	/// hatChoice, faceChoice and tailChoice. It then joins the ready room so the equipment is built
	/// from those prefs; the input must have at least six fields, and empty fields store empty
	/// strings.
	/// </summary>
	static Equipment Saved(string a_prefs)
	{
		string[] values = a_prefs.Split(',');
		int i = 0;
		foreach (string key in "colour podium pack hat face tail".Split(' ')) PlayerPrefs.SetString(key + "Choice", values[i++]);
		FriendsManager.Instance.AddSelfToReadyRoom(true, "r");
		return FriendsManager.Instance.ReadyRoomList[0].equip;
	}

	/// <summary>
	/// The offline choice must survive Engine.Reset and Scene.Build, so it is kept outside the
	/// scene objects. StartGame, run after leaving the room, must end up in a room in OFFLINE_BOTS
	/// mode.
	/// </summary>
	[Fact]
	public void PlayButtonKeepsModeOverRestartAndStartsIt()
	{
		TestGame.Start();
		Assert.Equal("2 VS 2|1", Play());
		Scene.playButton.SetGameModeOffline();
		Engine.Reset();
		Scene.Build();
		Engine.Tick(0.1f);
		Assert.Equal("OFFLINE|3", Play());
		PhotonNetwork.LeaveRoom();
		Scene.playButton.StartGame();
		Assert.True(PhotonNetwork.inRoom);
		Assert.Equal(M.OFFLINE_BOTS, GameModeManager.instance.gameMode);
	}

	/// <summary>
	/// Each mode's setter is reached by reflection from its name suffix. Before each start call the
	/// mode is set to 9, a value outside the four shown modes, so the assert proves the start call
	/// itself wrote the chosen mode back.
	/// </summary>
	[Theory]
	[InlineData(M.FREE_FOR_ALL, "FreeForAll", "FREE FOR ALL")]
	[InlineData(M.TEAM_2V2, "2v2", "2 VS 2")]
	[InlineData(M.TEAM_5V5, "5v5", "5 VS 5")]
	[InlineData(M.OFFLINE_BOTS, "Offline", "OFFLINE")]
	public void EachModeShowsNameAndPopupsAndStartsIt(M a_mode, string a_set, string a_name)
	{
		TestGame.Start();
		typeof(MainPlayButton).GetMethod("SetGameMode" + a_set).Invoke(Scene.playButton, null);
		Assert.Equal(a_name + "|" + (int)a_mode, Play());
		foreach (System.Action start in new System.Action[] { FriendsManager.Instance.StartGame, Scene.playButton.StartGame })
		{
			GameModeManager.instance.gameMode = (M)9;
			start();
			Assert.Equal(a_mode, GameModeManager.instance.gameMode);
		}
	}

	/// <summary>
	/// With no currency, ConfirmPurchase leaves the shop unchanged. After 100 is granted, the same
	/// confirm closes the popup and moves Health Boost to level 1: next +10%, current +5%, cost
	/// 250, one star. It must write exactly one event, carrying the skill id and new level.
	/// </summary>
	[Fact]
	public void ShopRefusesWithoutGelThenUpgradesAndLogs()
	{
		TestGame.Start();
		SelectionMenuSkills shop = Shop();
		Assert.Equal("Health Boost,Speed Boost,Damage Boost,Spin,Spike Drop,Reach", string.Join(",", shop.transform.Find("List").Cast<Transform>().Select(r => Tx(r, "Name").text)));
		Assert.Equal("Health Boost|+5% health|-|100|0|0", Shown(shop));
		Assert.Equal("Raises your maximum health.", Tx(shop, "Desc").text);
		Assert.Equal("Skill_HealthBoost", shop.transform.Find("Icon").GetComponent<Image>().sprite.name);
		shop.UpgradeSkill();
		Assert.True(On(shop, "Popup"));
		shop.ConfirmPurchase();
		Assert.Equal("Health Boost|+5% health|-|100|0|0", Shown(shop));
		Gel(100);
		shop.ConfirmPurchase();
		Assert.False(On(shop, "Popup"));
		Assert.Equal("Health Boost|+10% health|+5% health|250|1|1", Shown(shop));
		var logged = PlayFabSettings.writtenEvents.Single();
		Assert.Equal("skill_upgrade_meta HealthBoost 1", logged.EventName + " " + string.Join(" ", logged.Body.Values));
	}

	/// <summary>
	/// CustomData for level 2 has two lines, and the shop shows only the first. Child 3 is Spin in
	/// the list order checked above. After two more upgrades Spin reaches 3, the next text is
	/// empty, the buy button is hidden and UpgradeSkill no longer opens the popup.
	/// </summary>
	[Fact]
	public void ShopShowsOwnedLevelFirstDataLineAndNoBuyWhenMaxed()
	{
		TestGame.Start();
		PlayfabManager.instance.GetCatalogItem("Skill_Spin_2").CustomData = "+10% spin damage\nmore";
		Gel(850);
		Buy("Skill_Spin_1", 100);
		SelectionMenuSkills shop = Shop();
		shop.transform.Find("List").GetChild(3).GetComponent<MenuElementSkill>().OnClick();
		Assert.Equal("Spin|+10% spin damage|+5% spin damage|250|1|1", Shown(shop));
		foreach (int level in new[] { 2, 3 }) { shop.UpgradeSkill(); shop.ConfirmPurchase(); }
		Assert.Equal("Spin||+15% spin damage|no|3|3", Shown(shop));
		shop.UpgradeSkill();
		Assert.False(On(shop, "Popup"));
		Assert.Equal(new object[] { "Spin", 3 }, PlayFabSettings.writtenEvents.Last().Body.Values);
	}

	/// <summary>
	/// Rows keep elo order, and the rank is taken from the elo: 1550 GOLD II, 1450 GOLD I, 1300
	/// SILVER II, 1250 SILVER I, 900 BRONZE I. The top three rows get the red, green and blue
	/// tints, while the fourth keeps white.
	/// </summary>
	[Fact]
	public void LeaderboardRowsShowPlaceRankAndOpenDetails()
	{
		TestGame.Start();
		Transform rows = Board().transform.Find("Rows"), d = rows.parent.Find("Details");
		Assert.Equal(new[] { "Top3 1 P1550 1550 GOLD II 40 Gold", "Top3 2 P1450 1450 GOLD I 40 Gold", "Top3 3 P1300 1300 SILVER II 40 Silver",
			"Other Own 4 P1250 1250 SILVER I 40 Silver", "Other 5 P900 900 BRONZE I 40 Bronze" }, rows.Cast<Transform>().Select(Row));
		Assert.Equal(new[] { Color.red, Color.green, Color.blue, Color.white }.Select(c => new Color(c.r, c.g, c.b, .5f)), rows.Cast<Transform>().Take(4).Select(r => r.Find("Tint").GetComponent<Image>().color));
		// Two rows are clicked in turn, and the details must show the last one clicked (P1450). In
		// the expected string, the empty tail slot leaves the double space before the podium and
		// spawner children.
		rows.GetChild(3).GetComponent<LeaderboardEntry>().OnClick();
		rows.GetChild(1).GetComponent<LeaderboardEntry>().OnClick();
		Engine.Tick(0.1f);
		Assert.True(d.gameObject.activeSelf);
		Transform blob = d.Find("Spawner").GetChild(0);
		Assert.Equal("Top3 2 P1450 1450 GOLD I 40 Gold Ability_Heal Ability_Shield Red Sword Pirate Eyepatch  Gold Blob", Row(d) + " " + d.Find("A1").GetComponent<Image>().sprite.name + " " + d.Find("A2").GetComponent<Image>().sprite.name
			+ " " + blob.Find("In").GetComponent<Renderer>().material.name + " " + string.Join(" ", new[] { "W", "H", "F", "T" }.Select(n => Kids(blob.Find(n)))) + " " + Kids(d.Find("Podium")) + " " + Kids(d.Find("Spawner")));
	}

	/// <summary>
	/// Font size follows the digit count of the place. 1199 is BRONZE II while 1200 is SILVER I, so
	/// 1200 is the boundary, and a negative elo still reads BRONZE I.
	/// </summary>
	[Fact]
	public void PlaceFontFollowsDigitsAndUnrankedShowsDash()
	{
		TestGame.Start();
		LeaderboardEntry row = Board().transform.Find("Rows").GetChild(4).GetComponent<LeaderboardEntry>();
		Assert.Equal("1/40 BRONZE II,12/30 SILVER I,123/20 BRONZE I", string.Join(",", new[] { 1, 12, 123 }.Select(p =>
		{
			row.Populate(p, false, "n", 1, p == 1 ? 1199 : p == 12 ? 1200 : -5);
			return p + "/" + Tx(row, "Place").fontSize + " " + Tx(row, "Rank").text + " " + Tx(row, "RankNo").text;
		})));
		// With the trailing false argument, the row shows Unranked and a dash as its place text.
		row.Populate(7, true, "n", 1, 1000, false);
		Assert.StartsWith("Other Own Unranked - ", Row(row.transform));
	}

	/// <summary>
	/// 350 pays exactly for the 300 pack and the 50 colour, while the podium stays unowned. The
	/// invite message's equip string must parse back to an Equipment equal to the saved one.
	/// </summary>
	[Fact]
	public void ReadyRoomEquipmentKeepsOwnedTakesPackAndRoundTrips()
	{
		TestGame.Start();
		Gel(350);
		Buy("Pack_Pirate", 300);
		Buy("Colour_Red", 50);
		Equipment e = Saved("Colour_Red,Podium_Gold,Pack_Pirate,,,");
		Assert.Equal("1,0,1,1,1,0", e.ToString());
		Assert.Equal(e, new Equipment(new Message(ActionType.INVITE_GAME).equip));
	}

	/// <summary>
	/// Only the podium is owned, and "Nope" names no item. A string with only three fields parses
	/// to all zeros, while a non-numeric field throws FormatException.
	/// </summary>
	[Fact]
	public void UnownedItemsFallBackLooksStayAndBadTextFails()
	{
		TestGame.Start();
		Gel(50);
		Buy("Podium_Gold", 50);
		Assert.Equal("0,0,1,0,1,1", Saved("Colour_Red,Podium_Gold,Pack_Pirate,Hat_Pirate,Nope,Tail_Pirate").ToString());
		Assert.Equal("0,0,0,0,0,0", new Equipment("1,1,1").ToString());
		Assert.Throws<System.FormatException>(() => new Equipment("1,0,x,0,0,0"));
	}
}
