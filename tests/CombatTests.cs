/*
 * Plays combat through the test scene's local player and bot. Abilities read their stats from
 * tab-separated tables loaded in each test, are fired by HUD buttons or TryActivate, and are
 * checked against health, sounds, shields, countering, stuns and cooldowns. Pickups are built by
 * hand, collected through their PhotonView RPC, and timed through the platform's fill bar. Death
 * reports, the Killable base and the health bar's fill and fade are covered too, with private
 * HealthBar images reached by reflection. Time moves in these tests through TestGame.Frames, so
 * each frame count is a point on an ability or pickup timer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
	static Player P => Scene.playerBlob;

	/// <summary>
	/// Loads four tables after Start. The heal and pickup tables use \r\n endings with a trailing
	/// blank line and the others use bare \n, so both forms must parse. Rows 1 and 2 of the heal
	/// table give the numbers the heal tests trace.
	/// </summary>
	static void StartWithTables()
	{
		TestGame.Start();
		HealAbilityStats.ReadStatsFromString("L\tC\tH\r\n1\t5\t20\r\n2\t4\t30\r\n\r\n");
		ShieldAbilityStats.ReadStatsFromString("L\tC\tD\n1\t6\t2\n2\t5\t4\n");
		CounterAbilityStats.ReadStatsFromString("L\tC\tD\tS\tX\n1\t3\t1\t1\t5\n");
		PickupStats.ReadFromString("T\tA\tR\r\nHealth\t12.9\t4\r\nShield\t0.4\t4\r\nFlag\t0\t4\r\n\r\n");
	}

	/// <summary>
	/// Adds an item to PlayfabManager's inventory list so a test can own an ability item before
	/// firing it.
	/// </summary>
	static void Own(string a_item) => PlayfabManager.instance.inventory.Add(new PlayFab.ClientModels.ItemInstance { ItemId = a_item });

	/// <summary>
	/// Reads one of HealthBar's private Image fields by reflection, from the given player's bar or
	/// the local player's when none is given; a renamed field makes GetField return null and the
	/// call throw.
	/// </summary>
	static Image Img(string a_field, Player a_p = null) => (Image)typeof(HealthBar).GetField(a_field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue((a_p ?? P).healthBar);

	/// <summary>
	/// Builds a pickup with a PhotonView, a Platform child holding one fill bar and a Visual child,
	/// sets the pickup's private platform and visual fields, and activates it only after that; the
	/// visual and bar come back through out parameters for the timing checks.
	/// </summary>
	static T MakePickup<T>(Vector3 a_at, out GameObject a_visual, out Image a_bar) where T : Pickup
	{
		GameObject go = Scene.Make("Pickup");
		go.transform.position = a_at;
		go.AddComponent<PhotonView>();
		PickupPlatform platform = Scene.Make("Platform", go).AddComponent<PickupPlatform>();
		platform.fillBars = new[] { a_bar = Scene.Ui<Image>(platform.gameObject, "Bar") };
		T pickup = Scene.Set(go.AddComponent<T>(), "platform", platform, "visual", a_visual = Scene.Make("Visual", go));
		go.SetActive(true);
		return pickup;
	}

	/// <summary>
	/// Finds the named child of the HUD and clicks its Button with no event data; the click runs
	/// listeners only while the button is interactable.
	/// </summary>
	static void Click(string a_button) => HUDManager.instance.transform.Find(a_button).GetComponent<Button>().OnPointerClick(null);

	[Fact]
	public void AbilityButtonsFireTheLocalPlayersAbilitiesWithTheirTablesAndMetaModifierThenCoolDown()
	{
		StartWithTables();
		Own("Ability_Heal_1");
		// 60 damage leaves 40, and the heal lands on 62: 22 back against the 20 in row 1. In the
		// bot test below, the same row restores exactly 20.
		P.TakeDamage(60f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Click("HealButton");
		Assert.Equal(62f, P.health, 3);
		Assert.True(P.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.Equal("Pickup_Health_Activate", AudioController.lastPlayed);
		// A second press inside the cooldown changes nothing.
		Click("HealButton");
		Assert.Equal(62f, P.health, 3);

		Click("ShieldButton");
		Click("CounterButton");
		Assert.Equal("Player_Ability_Parry", AudioController.lastPlayed);
		Assert.True(P.isCountering);
		Assert.Equal(0.5f, P.shieldDamageReduction);
		// Both abilities were just fired by their buttons, so a direct TryActivate during their
		// cooldowns returns false.
		Assert.False(Scene.player.shieldAbility.TryActivate());
		Assert.False(Scene.player.counterAbility.TryActivate());
	}

	[Fact]
	public void CounteredHitHurtsAndStunsTheAttackerWhoseAttackAndAbilitiesDoNothingTillItEnds()
	{
		StartWithTables();
		Scene.player.mySkillTree.AddSkill(SkillType.Reach);
		// The bot counters first, so the player's reach attack, charged for 6 frames and released,
		// leaves the bot at 100 and costs the player 5, the counter row's last value.
		Scene.bot.counterAbility.TryActivate();
		AttackButton.instance.OnPointerDown(null);
		TestGame.Frames(6);
		AttackButton.instance.OnPointerUp(null);
		TestGame.Frames(1);
		Assert.Equal(100f, Scene.botBlob.health);
		Assert.Equal(95f, P.health);
		// While the stun lasts, the held attack gains no charge and the heal button does nothing;
		// after 12 more frames both work again.
		AttackButton.instance.OnPointerDown(null);
		TestGame.Frames(6);
		Assert.Equal(0, Scene.player.mySkillTree.GetChargeSkill().currentCharge);
		Click("HealButton");
		Assert.Equal(95f, P.health);
		TestGame.Frames(12);
		Assert.Equal(1, Scene.player.mySkillTree.GetChargeSkill().currentCharge);
		Click("HealButton");
		Assert.Equal(100f, P.health);
	}

	[Fact]
	public void PlayerStartsWithItsArtAndItsDeathCancelsItsHeldAttack()
	{
		StartWithTables();
		// The art container is a direct child of the player from the start.
		Assert.Same(P.transform, P.artContainer.transform.parent);
		SkillTree tree = Scene.player.mySkillTree;
		tree.AddSkill(SkillType.SpikeDrop);
		AttackButton.instance.OnPointerDown(null);
		TestGame.Frames(6);
		Assert.Equal(1, tree.GetChargeSkill().currentCharge);
		// A lethal hit while charging drops the charge to 0. The later release, even after more
		// frames, neither recharges nor damages the bot.
		P.TakeDamage(1e5f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Assert.Equal(0, tree.GetChargeSkill().currentCharge);
		TestGame.Frames(8);
		AttackButton.instance.OnPointerUp(null);
		TestGame.Frames(8, 0.15f);
		Assert.Equal(0, tree.GetChargeSkill().currentCharge);
		Assert.Equal(100f, Scene.botBlob.health);
	}

	[Fact]
	public void AbilityLevelPicksItsRowAndCooldownEndsAtItsTime()
	{
		StartWithTables();
		// Level 2 selects the second heal row: 50 damage leaves 50, and the heal ends at 83, 33
		// above it against the row's 30.
		Scene.player.level = 2;
		P.TakeDamage(50f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Scene.player.healAbility.TryActivate();
		Assert.Equal(83f, P.health, 3);
		// The checks at 38 and 41 frames bracket the end of that row's cooldown.
		TestGame.Frames(38);
		Assert.False(Scene.player.healAbility.TryActivate());
		TestGame.Frames(3);
		Assert.True(Scene.player.healAbility.TryActivate());
		Assert.Equal(110f, P.health, 3);
	}

	[Fact]
	public void ShieldAndCounterLastTheirScaledDurationAndActOnDamage()
	{
		StartWithTables();
		Own("Ability_Shield_2");
		Own("Ability_Counter_3");
		Scene.player.shieldAbility.TryActivate();
		Scene.player.counterAbility.TryActivate();
		// With the counter up, the 40-point hit does no damage.
		P.TakeDamage(40f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Assert.Equal(100f, P.health);
		// Countering ends between 12 and 14 frames after activation, and the shield between 23 and
		// 25.
		TestGame.Frames(12);
		Assert.True(P.isCountering);
		TestGame.Frames(2);
		Assert.False(P.isCountering);
		// After the counter ends, the shield alone halves the hit: 40 becomes 20, leaving 80.
		P.TakeDamage(40f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Assert.Equal(80f, P.health, 3);
		TestGame.Frames(9);
		Assert.Equal(0.5f, P.shieldDamageReduction);
		TestGame.Frames(2);
		Assert.Equal(0f, P.shieldDamageReduction);
	}

	[Fact]
	public void BotsAbilitiesPlayPositionalSoundsWithoutMetaModifier()
	{
		StartWithTables();
		Own("Ability_Heal_3");
		// The bot is moved to (3,0,0) so the last sound position can be checked against it.
		Scene.bot.transform.position = new Vector3(3f, 0f, 0f);
		// The bot heals from 50 to 70, row 1's 20 with nothing added, and its sounds use the NPC
		// names.
		Scene.botBlob.TakeDamage(50f, Scene.player, Player.DamageTypes.SpikeAttack);
		Scene.bot.healAbility.TryActivate();
		Assert.Equal(70f, Scene.botBlob.health, 3);
		Assert.Equal("Pickup_Health_Activate_NPC", AudioController.lastPlayed);
		Scene.bot.counterAbility.TryActivate();
		Assert.Equal("NPC_Ability_Parry", AudioController.lastPlayed);
		Assert.Equal(new Vector3(3f, 0f, 0f), AudioController.lastPosition);
		Assert.True(Scene.botBlob.isCountering);
	}

	[Fact]
	public void HealthPickupHealsTruncatedAmountHidesFillsPlatformAndRespawns()
	{
		StartWithTables();
		P.TakeDamage(50f, Scene.bot, Player.DamageTypes.SpikeAttack);
		PickupHealth pickup = MakePickup<PickupHealth>(new Vector3(10f, 0f, 0f), out GameObject visual, out Image bar);
		TestGame.Frames(1);
		// The RPC names the local player as collector. The table's 12.9 is cut to 12, so 50 health
		// becomes 62.
		pickup.photonView.RPC("RpcOnCollected", PhotonTargets.All, Scene.player.PlayerId);
		Assert.Equal(62f, P.health, 3);
		Assert.False(visual.activeSelf);
		// With 4 in the table's last column, 10 frames fill the bar to 0.25. The visual is still
		// hidden at 29 frames and is back, with a full bar, by 41.
		TestGame.Frames(10);
		Assert.Equal(0.25f, bar.fillAmount, 3);
		TestGame.Frames(19);
		Assert.False(visual.activeSelf);
		TestGame.Frames(12);
		Assert.True(visual.activeSelf);
		Assert.Equal(1f, bar.fillAmount, 3);
	}

	[Fact]
	public void ShieldAndFlagPickupsApplyToTheCollector()
	{
		StartWithTables();
		// Level 2 picks the second shield row, whose last column is 4. The pickup table's 0.4
		// reduction holds at 39 frames and is gone by 41.
		Scene.bot.level = 2;
		MakePickup<PickupShield>(new Vector3(10f, 0f, 0f), out _, out _).photonView.RPC("RpcOnCollected", PhotonTargets.All, Scene.bot.PlayerId);
		Assert.Equal(0.4f, Scene.botBlob.shieldDamageReduction);
		TestGame.Frames(39);
		Assert.Equal(0.4f, Scene.botBlob.shieldDamageReduction);
		TestGame.Frames(2);
		Assert.Equal(0f, Scene.botBlob.shieldDamageReduction);
		// Collecting the flag pickup makes the collector the static flag holder.
		MakePickup<PickupFlag>(new Vector3(10f, 0f, 0f), out _, out _).photonView.RPC("RpcOnCollected", PhotonTargets.All, Scene.bot.PlayerId);
		Assert.Same(Scene.botBlob, Flag.playerHoldingFlag);
	}

	[Fact]
	public void MasterCollectsForTheFirstLivingPlayerInReach()
	{
		StartWithTables();
		// The bot starts out of reach at x = 20 and the local player is dead, so the pickup at 0.5
		// has nobody to go to.
		Scene.bot.transform.position = new Vector3(20f, 0f, 0f);
		P.OwningPlayerCallOnDeath(Scene.bot.PlayerId, 0, 1);
		MakePickup<PickupFlag>(new Vector3(0.5f, 0f, 0f), out GameObject visual, out _);
		// The holder is cleared after setup so the last check can only pass through this
		// collection.
		Flag.playerHoldingFlag = null;
		TestGame.Frames(2);
		Assert.True(visual.activeSelf);
		// Moving the bot to the origin puts it in reach; one frame later the visual is hidden and
		// the bot holds the flag.
		Scene.bot.transform.position = Vector3.zero;
		TestGame.Frames(1);
		Assert.False(visual.activeSelf);
		Assert.Same(Scene.botBlob, Flag.playerHoldingFlag);
	}

	[Fact]
	public void DeathGoesToTheOwnerWhichBroadcastsItOnce()
	{
		StartWithTables();
		P.TakeDamage(500f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Assert.True(P.isDead);
		Assert.Equal(1, Scene.bot.kills);
		// A second death report for the same player does not count a second kill.
		P.OwningPlayerCallOnDeath(Scene.bot.PlayerId, 0, 1);
		Assert.Equal(1, Scene.bot.kills);
		Assert.Equal(1, Scene.bot.killsThisLife);
		// The bot's view gets a new owner with id 2 before it reports its death. The bot is still
		// marked dead, but the local player gets no kill.
		Scene.botBlob.pv.owner = new PhotonPlayer(false, 2, "");
		Scene.botBlob.OwningPlayerCallOnDeath(Scene.player.PlayerId, 0, 1);
		Assert.True(Scene.botBlob.isDead);
		Assert.Equal(0, Scene.player.kills);
	}

	/// <summary>
	/// Counts RpcOnDeath runs after the base handler, so a test can see how many death broadcasts
	/// arrived.
	/// </summary>
	class Dummy : Killable
	{
		public int deaths;
		protected override void RpcOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel) { base.RpcOnDeath(a_killerId, a_damageType, a_killerLevel); deaths++; }
	}

	[Fact]
	public void KillableBroadcastsOnlyTheFirstReport()
	{
		TestGame.Fresh();
		GameObject go = Scene.Make("Killable");
		go.AddComponent<PhotonView>();
		Dummy local = go.AddComponent<Dummy>();
		go.SetActive(true);
		// Two identical reports produce one broadcast and one death.
		local.OwningPlayerCallOnDeath(1, 0, 1);
		local.OwningPlayerCallOnDeath(1, 0, 1);
		Assert.True(local.isDead);
		Assert.Equal(1, local.deaths);
	}

	[Fact]
	public void PlayersHealthChangesShowOnItsBar()
	{
		StartWithTables();
		// With a fade of 2, 40 damage drops the main fill to 0.6, while the decrease bar stays at
		// the old 1 and fades: alpha is 0.75 after 5 frames and none after 21.
		P.healthBar.fadeDurationHealth = 2f;
		P.TakeDamage(40f, Scene.bot, Player.DamageTypes.SpikeAttack);
		Assert.Equal(0.6f, Img("healthBarMain").fillAmount, 3);
		Assert.Equal(1f, Img("healthBarDecrease").fillAmount, 3);
		TestGame.Frames(5);
		Assert.Equal(0.75f, Img("healthBarDecrease").color.a, 3);
		TestGame.Frames(16);
		Assert.True(Img("healthBarDecrease").color.a <= 0f);
		// Healing 30 from 60 jumps the increase bar to 0.9 and clears the decrease bar; the main
		// fill catches up, 0.8 after 4 frames and 0.9 after 7.
		P.AddHealthInstantly(30f);
		Assert.Equal(0.9f, Img("healthBarIncrease").fillAmount, 3);
		Assert.Equal(0f, Img("healthBarDecrease").fillAmount);
		TestGame.Frames(4);
		Assert.Equal(0.8f, Img("healthBarMain").fillAmount, 3);
		TestGame.Frames(3);
		Assert.Equal(0.9f, Img("healthBarMain").fillAmount, 3);
		Assert.Equal(90f, P.healthBar.currentHealth, 3);
		// The bot's bar keeps its default fade, which has cleared by 11 frames.
		Scene.botBlob.TakeDamage(1e5f, Scene.player, Player.DamageTypes.SpikeAttack);
		Assert.Equal(1f, Img("healthBarDecrease", Scene.botBlob).fillAmount, 3);
		TestGame.Frames(11);
		Assert.True(Img("healthBarDecrease", Scene.botBlob).color.a <= 0f);
	}

	[Fact]
	public void BarColourFollowsTeamAndWrongWayChangesThrow()
	{
		TestGame.Start();
		Assert.Equal(Color.green, Img("healthBarMain").color);
		Assert.Equal(Color.red, Img("healthBarMain", Scene.botBlob).color);
		// An ally built after the switch to 2v2 shows blue once a frame has run.
		GameModeManager.instance.gameMode = GameModeManager.GameMode.TEAM_2V2;
		Player ally = Scene.BuildPlayer(true, 0);
		ally.controller.gameObject.SetActive(true);
		TestGame.Frames(1);
		Assert.Equal(Color.blue, Img("healthBarMain", ally).color);
		// A gain whose second value is below its first, and a loss whose second value is above its
		// first, both throw.
		Assert.Throws<UnityException>(() => P.healthBar.StartHealthGain(50f, 40f, 100f, 10f));
		Assert.Throws<UnityException>(() => P.healthBar.StartHealthLoss(40f, 50f, 100f));
	}
}
