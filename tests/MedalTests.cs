/*
 * Checks the medals a match awards from kills, deaths, abilities and flag play, reading
 * MedalsManager's private per-game dictionary by reflection and comparing its keys with ordered
 * arrays. Totals are written to and read from PlayFab user data as lines of name, tab and count,
 * and one test restarts the engine to see them carry over. The bot-profile tests load profiles
 * from title data into a private static list, pick one by the local Elo, and clear the list
 * themselves because it outlives a test. Further tests cover the leader arrow, the vignette colour
 * fade and the host icon.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MedalTests
{
	static MedalsManager M => MedalsManager.instance;
	/// <summary>
	/// Maps each medal id to its count for the current game. Shown lists only the keys, so checks
	/// on it prove a medal was earned, not how often.
	/// </summary>
	static Dictionary<string, int> Earned => (Dictionary<string, int>)typeof(MedalsManager).GetField("medalsObtainedThisGame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(M);
	static IEnumerable<string> Shown => Earned.Keys;
	static int N(string a_id) => Earned.GetValueOrDefault(a_id);
	/// <summary>
	/// BotControllerStats' private static profile list, shared across tests.
	/// </summary>
	static IList Bots => (IList)typeof(BotControllerStats).GetField("botStats", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	/// <summary>
	/// 1e5 damage kills outright; the default spin attack is the type that earns Bladestorm.
	/// </summary>
	static void Kill(Player a_victim, Controller a_killer, Player.DamageTypes a_type = Player.DamageTypes.SpinAttack) => a_victim.TakeDamage(1e5f, a_killer, a_type);

	/// <summary>
	/// Respawns a dead player by cloning its object under the same parent and ticking once so the
	/// clone starts.
	/// </summary>
	static Player Re(Player a_dead)
	{
		Player p = Object.Instantiate(a_dead.gameObject, a_dead.transform.parent).GetComponent<Player>();
		Engine.Tick(0.1f);
		return p;
	}

	/// <summary>
	/// Reads the saved medals string. s is returned right after the call, so this works only when
	/// GetUserData runs its callback before returning.
	/// </summary>
	static string Saved()
	{
		string s = null;
		PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => s = r.Data[StaticStrings.PlayerDataKeys.medals].Value, null);
		return s;
	}

	[Fact]
	public void LocalKillShowsMedalsAndKillCountAndTotalsCarryToTheNextLogin()
	{
		TestGame.Start();
		// One spin kill earns Bladestorm and FirstKill, sets the kill counter to 1, and shows
		// FirstKill in a panel that is gone after 21 frames.
		Kill(Scene.botBlob, Scene.player);
		Assert.Equal(new[] { "Bladestorm", "FirstKill" }, Shown);
		Assert.Equal("1", KillCountUI.instance.GetComponent<Text>().text);
		Transform ui = MedalsUI.instance.transform;
		Assert.Equal("FirstKill", ui.Find("MedalText").GetComponent<Text>().text);
		Assert.True(ui.Find("MedalPanel").gameObject.activeSelf);
		TestGame.Frames(21);
		Assert.False(ui.Find("MedalPanel").gameObject.activeSelf);
		M.SyncToPlayfab();
		// Each medal is saved as name, tab, count and newline.
		Assert.Equal("Bladestorm\t1\nFirstKill\t1\n", Saved());
		MedalsManager.ReadFromPlayfab(null); // a restart loses the statics
		Engine.Reset();
		Scene.Build();
		Engine.Tick(0.1f);
		// After the restart, a Fireball kill adds DeadEye and raises FirstKill to 2 on top of the
		// loaded totals.
		Kill(Scene.botBlob, Scene.player, Player.DamageTypes.Fireball);
		M.SyncToPlayfab();
		Assert.Equal("Bladestorm\t1\nFirstKill\t2\nDeadEye\t1\n", Saved());
	}

	[Theory]
	[InlineData(Player.DamageTypes.SpikeAttack, "Spiketrap")]
	[InlineData(Player.DamageTypes.ReachAttack, "Lance")]
	[InlineData(Player.DamageTypes.SpinAttack, "Bladestorm")]
	[InlineData(Player.DamageTypes.Fireball, "DeadEye")]
	public void KillTypeEarnsItsMedal(Player.DamageTypes a_type, string a_medal)
	{
		TestGame.Start();
		Kill(Scene.botBlob, Scene.player, a_type);
		Assert.Equal(a_medal, Shown.First());
	}

	[Fact]
	public void StreakChainComebackRevengeAndKingSlayerFollowKillsAndDeaths()
	{
		TestGame.Start();
		Player me = Scene.playerBlob, b = Scene.botBlob;
		// The bot kills the player twice before the player kills the bot three times in a row,
		// which brings the comeback, revenge and chain medals.
		Kill(me, Scene.bot);
		me = Re(me);
		Kill(me, Scene.bot);
		me = Re(me);
		Kill(b, Scene.player);
		for (int i = 0; i < 2; i++) { b = Re(b); Kill(b, Scene.player); }
		Assert.Equal(new[] { "Bladestorm", "Comeback2", "Revenge", "KingSlayer", "GiantSlayer", "KillChain2", "KillStreak3", "KillChain3" }, Shown);
		Assert.Equal(new[] { 3, 2 }, new[] { N("Bladestorm"), N("KingSlayer") });
		// 9.5 and then 10.5 seconds separate the later groups of two and three kills; 3 + 2 + 3
		// kills make the counter 8.
		Engine.Tick(9.5f);
		for (int i = 0; i < 2; i++) { b = Re(b); Kill(b, Scene.player); }
		Engine.Tick(10.5f);
		for (int i = 0; i < 3; i++) { b = Re(b); Kill(b, Scene.player); }
		Assert.Equal(new[] { 1, 2, 0 }, new[] { N("KillStreak5"), N("KillStreak3"), N("FirstKill") });
		Assert.Equal("8", KillCountUI.instance.GetComponent<Text>().text);
	}

	[Fact]
	public void SurvivorFlagLevelStunAndMedicMedals()
	{
		TestGame.Start();
		Player me = Scene.playerBlob, b = Scene.botBlob;
		Flag.playerHoldingFlag = b;
		Scene.bot.level = 3;
		// 90 damage leaves the player at 10. The counter then turns the 1-point hit into a parry
		// before the kill on the flag-holding level-3 bot.
		me.TakeDamage(90f, Scene.bot, Player.DamageTypes.SpikeAttack);
		me.RpcCounterActivate(1f);
		me.TakeDamage(1f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Kill(b, Scene.player);
		Assert.Equal(new[] { "Parry", "Bladestorm", "Survivor", "Offense", "GiantSlayer", "StunKill", "FirstKill" }, Shown);
		// Earned is cleared so the second list holds only the medals of the next kill.
		Earned.Clear();
		b = Re(b);
		Engine.Tick(1f);
		Flag.playerHoldingFlag = me;
		// The player now holds the flag at level 5 and heals 1000, which earns Medic ahead of the
		// kill.
		Scene.player.level = 5;
		me.AddHealthInstantly(1000f);
		Kill(b, Scene.player);
		// Flag.playerHoldingFlag is static, so it is cleared before the test ends.
		Flag.playerHoldingFlag = null;
		Assert.Equal(new[] { "Medic", "Bladestorm", "KillChain2", "Defence", "Vulture" }, Shown);
	}

	[Theory]
	[InlineData(GameModeManager.GameMode.TEAM_2V2, 4.5f, true)]
	[InlineData(GameModeManager.GameMode.TEAM_2V2, 5.5f, false)]
	[InlineData(GameModeManager.GameMode.FREE_FOR_ALL, 1f, false)]
	public void AvengerOnlyInTeamModesSoonAfterTheVictimsKill(GameModeManager.GameMode a_mode, float a_wait, bool a_earned)
	{
		TestGame.Start();
		GameModeManager.instance.gameMode = a_mode;
		Player ally = Scene.BuildPlayer(true, 0);
		ally.controller.gameObject.SetActive(true);
		Engine.Tick(0.1f);
		// The bot kills the ally. Avenger needs the player's kill on the bot to follow in a team
		// mode: 4.5 later earns it, 5.5 does not.
		Kill(ally, Scene.bot);
		Engine.Tick(a_wait);
		Kill(Scene.botBlob, Scene.player);
		Assert.Equal(a_earned, Earned.ContainsKey("Avenger"));
	}

	[Fact]
	public void ShieldedDamageEarnsTankInsideTheWindowOnceAndCounterEarnsParry()
	{
		TestGame.Start();
		Player me = Scene.playerBlob;
		// A 0.9 reduction turns each 60-point hit into 6. Tank is earned once over four hits
		// spaced 6, 1 and 1 apart.
		me.RpcShieldAbilityActivate(0.9f, 100f);
		for (int i = 0; i < 4; i++) { me.TakeDamage(60f, Scene.bot, 0); Engine.Tick(i == 0 ? 6f : 1f); }
		Assert.Equal(new[] { "Tank" }, Shown);
		me.RpcCounterActivate(1f);
		me.TakeDamage(60f, Scene.bot, 0);
		Assert.Equal(new[] { "Tank", "Parry" }, Shown);
		// 100 minus four shielded hits of 6 is 76; the countered fifth hit takes nothing.
		Assert.Equal(76f, me.health, 3);
	}

	[Fact]
	public void BombSlamHookAndBuzzKillThresholds()
	{
		TestGame.Start();
		// Shown holds keys only, so the check proves these calls earned the bomb and slam medals,
		// not which call did.
		M.OnBombKills(1); M.OnBombKills(2); M.OnSlam(2); M.OnSlam(3);
		// The hook is checked at 21 health and again at 20; killsThisLife 3 puts BuzzKill among
		// the final kill's medals.
		Scene.botBlob.TakeDamage(79f, Scene.player, 0);
		M.OnHook(Scene.botBlob);
		Scene.botBlob.TakeDamage(1f, Scene.player, 0);
		M.OnHook(Scene.botBlob);
		Scene.bot.killsThisLife = 3;
		Kill(Scene.botBlob, Scene.player);
		Assert.Equal(new[] { "KillMultipleWithBomb", "HitMultipleWithSlam", "Scorpion", "Bladestorm", "BuzzKill", "FirstKill" }, Shown);
	}

	[Fact]
	public void SavedTotalsReadWithWindowsLineEndsAndMergeWithTheMatch()
	{
		TestGame.Start();
		// Windows line ends and the blank line are read. The counter adds one Parry, so the saved
		// text is Parry 4, then Lance 1, with bare \n endings.
		MedalsManager.ReadFromPlayfab("Parry\t3\r\n\r\nLance\t1\r\n");
		M.OnCounter();
		M.SyncToPlayfab();
		Assert.Equal("Parry\t4\nLance\t1\n", Saved());
	}

	[Fact]
	public void LoginLoadsOneBotProfilePerKeyAndPicksTheClosestToTheLocalElo()
	{
		Bots.Clear();
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Login runs under de-DE, whose decimal separator is a comma; finally restores the culture
		// even if Start throws.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { TestGame.Start(); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.Equal(3, Bots.Count);
		int Elo(int a_elo, bool a_tutorial = false)
		{
			Scene.player.eloRating = a_elo;
			GameModeManager.instance.inTutorial = a_tutorial;
			return BotControllerStats.GetBotStats().eloRating;
		}
		// The tutorial picks the -1000 profile. Otherwise the closest Elo wins: 1200, equally far
		// from 1000 and 1400, gets the lower one, and 1201 already goes to 1400.
		Assert.Equal(new[] { -1000, 1000, 1000, 1400, 1400 }, new[] { Elo(1400, true), Elo(0), Elo(1200), Elo(1201), Elo(9000) });
		// The last pick, for Elo 9000, is the 1400 profile with flee priority 0.5.
		Assert.Equal(0.5f, BotControllerStats.GetBotStats().fleePriority);
		BotControllerStats.ReadTitleData(); // every profile twice
		Assert.Equal(new[] { 1400, 1400 }, new[] { Elo(1400), Elo(1300) });
		// The static list is cleared again so later tests load their own.
		Bots.Clear();
	}

	[Fact]
	public void VersionedBotProfileReplacesItsPrefixAndProfilesAreSorted()
	{
		TestGame.Start();
		Bots.Clear();
		Dictionary<string, string> data = PlayfabManager.instance.storedTitleData_Hide;
		// The versioned key copies profile 1 with its Elo changed to 2000. The count stays 3 and
		// Elo 9000 gets 2000, so the versioned entry replaced the plain one.
		data["BotControllerStats1_1.0"] = data["BotControllerStats1"].Replace("EloRating\t-1000", "EloRating\t2000");
		BotControllerStats.ReadTitleData();
		Scene.player.eloRating = 9000;
		Assert.Equal(3, Bots.Count);
		Assert.Equal(2000, BotControllerStats.GetBotStats().eloRating);
		Bots.Clear();
	}

	[Fact]
	public void LeaderArrowHidesInsideTheBoxAndOtherwisePointsAtTheLeader()
	{
		TestGame.Start();
		// Cleared so the new component becomes the instance; it is cleared again at the end for
		// other tests.
		LeaderIndicator.instance = null;
		GameObject g = Scene.Make("Leader");
		RectTransform canvas = Scene.Ui<RectTransform>(g, "Canvas"), arrow = Scene.Ui<RectTransform>(g, "Arrow"), leader = Scene.Ui<RectTransform>(g, "Leader");
		Image tint = Scene.Ui<Image>(g, "Tint");
		GameObject team = Scene.Make("Team", g);
		Scene.Set(g.AddComponent<LeaderIndicator>(), "parentRectTransform", Scene.Ui<RectTransform>(g, "Parent"), "mainCanvasTransform", canvas, "arrowTransform", arrow,
			"enableInTeamMode", team, "teamTintImages", new[] { tint }, "radius", 0.4f, "alliedFlagColour", Color.blue, "enemyFlagColour", Color.red);
		g.SetActive(true);
		Assert.False(canvas.gameObject.activeSelf || team.activeSelf);
		LeaderIndicator.instance.SetLeadersTransform(leader, true);
		Assert.Equal(Color.blue, tint.color);
		LeaderIndicator.instance.SetLeadersTransform(leader, false);
		// Moves the leader, ticks, and compares canvas anchor x, anchor y and arrow angle through
		// ToString, so only the printed precision counts.
		void At(float a_x, float a_y, bool a_shown, float a_ax = 0, float a_ay = 0, float a_z = 0)
		{
			leader.position = new Vector3(a_x, a_y, 0f);
			Engine.Tick(0.1f);
			Assert.Equal(a_shown, canvas.gameObject.activeSelf);
			if (a_shown) Assert.Equal(new Vector3(a_ax, a_ay, a_z).ToString(), new Vector3(canvas.anchorMin.x, canvas.anchorMax.y, arrow.localEulerAngles.z).ToString());
		}
		// At (20,0) the canvas anchors at 0.5 + 0.4 on the right and the arrow turns 270; at
		// (0,-6) it anchors at 0.5 - 0.4 below and turns 180; (8,4) lies inside the box and hides
		// it.
		At(20f, 0f, true, 0.9f, 0.5f, 270f);
		At(8f, 4f, false);
		At(0f, -6f, true, 0.5f, 0.1f, 180f);
		// After SetLeadersTransform with false, the tint is the enemy red, and it stays red once
		// the leader is removed.
		Assert.Equal(Color.red, tint.color);
		LeaderIndicator.instance.SetLeadersTransform(null);
		Engine.Tick(0.1f);
		Assert.False(canvas.gameObject.activeSelf);
		Assert.Equal(Color.red, tint.color);
		LeaderIndicator.instance = null;
	}

	[Fact]
	public void VignetteFadesToTheGrassAndDeathWallColours()
	{
		TestGame.Start();
		GameObject g = Scene.Make("Vignette");
		Image img = Scene.Ui<Image>(g, "Image");
		VignetteColourChange v = Scene.Set(g.AddComponent<VignetteColourChange>(), "regularColour", Color.white, "grassColour", Color.green, "deathWallColour", Color.red,
			"deathWallGrassColour", Color.blue, "imageToColour", img, "lerpDuration", 1f);
		g.SetActive(true);
		void Is(Color a_c, float a_t = 1.1f)
		{
			Engine.Tick(a_t);
			Assert.Equal(a_c.ToString(), img.color.ToString());
		}
		Is(Color.white);
		v.OnEnterGrass();
		// With a lerp duration of 1, half a second in grass is halfway from white to green.
		Is(new Color(0.5f, 1f, 0.5f), 0.5f);
		Is(Color.green, 0.6f);
		// The death wall while in grass uses its own grass colour; leaving the grass falls back to
		// the plain death-wall red.
		v.OnEnterDeathWall();
		Is(Color.blue);
		v.OnExitGrass();
		Is(Color.red);
		v.OnEnterGrass();
		v.OnExitDeathWall();
		Is(Color.green);
		v.OnExitGrass();
		Is(new Color(0.5f, 1f, 0.5f), 0.5f);
		// Entering grass again starts from the current mid colour, so half a fade from (0.5,1,0.5)
		// reaches (0.25,1,0.25).
		v.OnEnterGrass();
		Is(new Color(0.25f, 1f, 0.25f), 0.5f);
	}

	[Fact]
	public void HostIconShowsHostMigratedHostOrNothing()
	{
		TestGame.Start();
		GameObject g = Scene.Make("Host");
		Image icon = Scene.Ui<Image>(g, "Icon");
		HostIcon h = Scene.Set(g.AddComponent<HostIcon>(), "icon", icon);
		g.SetActive(true);
		Engine.Tick(0.1f);
		// The default state shows a green icon; Client hides it, and JustBecameHost shows it again
		// in (1, 0.75, 0).
		Assert.True(icon.enabled && icon.color == Color.green);
		h.SetState(HostIcon.States.Client);
		Assert.False(icon.enabled);
		h.JustBecameHost();
		Assert.True(icon.enabled && icon.color == new Color(1f, 0.75f, 0f, 1f));
	}
}
