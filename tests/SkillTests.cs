/*
 * Exercises the in-match skill tree: which skills are offered, the stat multipliers, level-up
 * picks, the Spike Drop, Spin and Reach charge attacks, and the HUD lock during them. Pick starts
 * a game, seeds Random with 3 and adds skills. Hold and ChargingAttackRelease drive charging
 * directly, while the button tests go through AttackButton and AddSkillButton over whole frames.
 * The results are read back through the bot's health, the stats bars, the visible skill buttons
 * and a private speed multiplier.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SkillType;

public class SkillTests
{
	/// <summary>
	/// Added to the player object, so PUN RPCs sent by name land here and are logged as "S" or "R"
	/// plus the byte.
	/// </summary>
	class Rpcs : MonoBehaviour
	{
		public List<string> got = new List<string>();
		[PunRPC] void RpcSetSkillCharge(byte a) => got.Add("S" + a);
		[PunRPC] void RpcChargeRelease(byte a) => got.Add("R" + a);
	}

	static SkillTree T => Scene.player.mySkillTree;
	static float BotHp => Scene.botBlob.health;
	/// <summary>
	/// True only when every HUD button is interactable; this is how the tests see the HUD lock
	/// while a skill runs.
	/// </summary>
	static bool HudOn => HUDManager.instance.GetComponentsInChildren<Button>().All(b => b.interactable);
	static int Bars => Scene.playerBlob.statsBar.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("Bar"));
	/// <summary>
	/// Read by reflection from a non-public field; GetField returns null if the field is renamed,
	/// which fails this read.
	/// </summary>
	static float SpeedMult => (float)typeof(Player).GetField("usingAbilitySpeedMult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Scene.playerBlob);
	static string Shown => string.Join(",", Scene.skillButtons.Where(b => b.gameObject.activeSelf).Select(b => b.labelText.text));

	static SkillTree Pick(params SkillType[] a_types)
	{
		TestGame.Start();
		Random.InitState(3);
		foreach (SkillType t in a_types) T.AddSkill(t);
		return T;
	}

	/// <summary>
	/// Found by child name, so First throws if the attack button lacks a child named "Charge" or
	/// "ChargeProgress".
	/// </summary>
	static Text text => AttackButton.instance.GetComponentsInChildren<Text>().First(x => x.name == "Charge");
	static Image fill => AttackButton.instance.GetComponentsInChildren<Image>().First(x => x.name == "ChargeProgress");

	static HashSet<SkillType> Offer() => new HashSet<SkillType>(T.GetSkillUpgradeChoices());

	/// <summary>
	/// The tests pass growing totals of held seconds, for example 0.75 then 0.8.
	/// </summary>
	static void Hold(float a_held) => T.ChargingAttackUpdate(a_held);

	static void Own(string a_item) => PlayfabManager.instance.inventory.Add(new PlayFab.ClientModels.ItemInstance { ItemId = a_item });

	[Fact]
	public void PicksOfferChargedFirstThenBoostsAndSetMultipliers()
	{
		Pick();
		Assert.Equal(new[] { Reach, Spin, SpikeDrop }, T.GetSkillUpgradeChoices());
		T.skillsToAdd = 6;
		T.AddSkill(Spin);
		Assert.Equal(1, Bars);
		Assert.True(Offer().SetEquals(new[] { HealthBoost, SpeedBoost, DamageBoost }));
		T.AddSkill(HealthBoost);
		Assert.Equal(1.1f, Scene.player.skillBoostHealth, 4);
		Assert.Contains(Spin, Offer());
		T.AddSkill(HealthBoost);
		Assert.Equal(1.2f, Scene.player.skillBoostHealth, 4);
		T.AddSkill(SpeedBoost);
		T.AddSkill(DamageBoost);
		Assert.Equal(1.05f, Scene.player.skillBoostSpeed, 4);
		Assert.Equal(1.1f, Scene.player.skillBoostDamage, 4);
		T.AddSkill(Spin);
		Assert.Equal(2, Bars);
		Assert.Equal(0, T.skillsToAdd);
		Assert.Equal("", Shown);
		T.ResetSkills();
		Assert.Empty(T.activePlayerSkills);
		Assert.Equal(6, T.skillsToAdd);
		Assert.Equal(0, Bars);
		Assert.Equal("Reach,Spin,Spike Drop", Shown);
	}

	[Fact]
	public void LevelOneGivesAPickAndEachKillALevelAndAPickUpToTheTopLevel()
	{
		TestGame.Start();
		Assert.False(UIPlayerSkills.Instance.toolTip.activeSelf);
		Assert.Equal("Reach,Spin,Spike Drop", Shown);
		Scene.skillButtons[0].OnPointerDown(null);
		Scene.skillButtons[0].OnPointerUp(null);
		Assert.Equal("", Shown);
		Scene.botBlob.TakeDamage(1e5f, Scene.player, Player.DamageTypes.ReachAttack);
		Assert.Equal(2, Scene.player.level);
		Assert.Equal(3, Shown.Split(',').Length);
		Scene.player.level = 5;
		Player other = Scene.BuildPlayer(true, 1);
		other.controller.gameObject.SetActive(true);
		TestGame.Frames(1);
		other.TakeDamage(1e5f, Scene.player, Player.DamageTypes.ReachAttack);
		Assert.Equal(5, Scene.player.level);
		Assert.Equal(4, T.skillsToAdd);
	}

	[Fact]
	public void DamageBoostRaisesTheDamageTheControllerDeals()
	{
		// With the boost, a 0.6 s charge leaves the bot at 83.5 of 100.
		Pick(Reach, DamageBoost);
		Hold(0.6f);
		T.ChargingAttackRelease();
		Assert.Equal(83.5f, BotHp, 3);
	}

	[Fact]
	public void MaxedTypesAreNeverOffered()
	{
		// Three Health Boosts or three Spins remove that type from the offer. The last offer, with
		// only Damage Boost left, runs on a worker thread so that a call that never returns fails
		// the 5 s wait instead of hanging the run.
		Pick(Spin, HealthBoost, HealthBoost, HealthBoost);
		Assert.True(Offer().SetEquals(new[] { Spin, SpeedBoost, DamageBoost }));
		T.ResetSkills();
		foreach (SkillType t in new[] { Spin, Spin, Spin, HealthBoost }) T.AddSkill(t);
		Assert.True(Offer().SetEquals(new[] { HealthBoost, SpeedBoost, DamageBoost }));
		foreach (SkillType t in new[] { HealthBoost, HealthBoost, SpeedBoost, SpeedBoost, SpeedBoost }) T.AddSkill(t);
		System.Threading.Tasks.Task<HashSet<SkillType>> late = System.Threading.Tasks.Task.Run(Offer);
		Assert.True(late.Wait(5000));
		Assert.True(late.Result.SetEquals(new[] { DamageBoost }));
	}

	[Fact]
	public void RpcsReachTheControllerByName()
	{
		// Sent by method name through the player's PhotonView, so a renamed RPC method breaks
		// these calls.
		Pick(Reach);
		Scene.player.pv.RPC("RpcAddSkill", PhotonTargets.All, (byte)Reach);
		Assert.Equal(2, T.CalculateActiveOfType(Reach));
		Scene.player.pv.RPC("RpcResetSkills", PhotonTargets.All);
		Assert.Empty(T.activePlayerSkills);
	}

	[Fact]
	public void TapAddsHoldShowsTooltipAndDragCancels()
	{
		Pick();
		T.skillsToAdd = 2;
		UIPlayerSkills.Instance.RefreshEquipedButtons(true);
		Assert.Equal("Reach,Spin,Spike Drop", Shown);
		UIPlayerSkills.Instance.toolTip.SetActive(true);
		AddSkillButton b = Scene.skillButtons[1];
		b.OnPointerDown(null);
		TestGame.Frames(1);
		b.OnPointerUp(null);
		Assert.Equal(new[] { Spin }, T.activePlayerSkills);
		Assert.True(new HashSet<string>(Shown.Split(',')).SetEquals(new[] { "Health Boost", "Speed Boost", "Damage Boost" }));
		Assert.Equal("UI_Upgrade", AudioController.lastPlayed);
		Assert.False(UIPlayerSkills.Instance.toolTip.activeSelf);
		T.AddSkill(HealthBoost);
		T.skillsToAdd = 1;
		UIPlayerSkills.Instance.RefreshEquipedButtons(true);
		b = Scene.skillButtons.First(x => x.labelText.text == "Health Boost");
		b.OnPointerDown(null);
		TestGame.Frames(4);
		Assert.False(UIPlayerSkills.Instance.toolTip.activeSelf);
		TestGame.Frames(1);
		Assert.True(UIPlayerSkills.Instance.toolTip.activeSelf);
		Assert.Equal("Increases your maximum health further.", UIPlayerSkills.Instance.toolTipText.text);
		b.OnPointerUp(null);
		UIPlayerSkills.Instance.toolTip.SetActive(false);
		b.OnPointerDown(null);
		b.OnPointerExit(null);
		TestGame.Frames(6);
		b.OnPointerUp(null);
		Assert.False(UIPlayerSkills.Instance.toolTip.activeSelf);
		Assert.Equal(2, T.activePlayerSkills.Count);
	}

	[Fact]
	public void ChargeRisesPerThresholdToTheMaximumAndShowsProgress()
	{
		// Releasing with no charge returns false and leaves the HUD on. With the maximum raised to
		// 2, a long hold stops at 2 with a full fill. The RPC log shows the zero-charge release
		// (R0), then one S per charge level.
		Pick(SpikeDrop, HealthBoost, SpikeDrop, HealthBoost, SpikeDrop);
		Rpcs r = Scene.player.gameObject.AddComponent<Rpcs>();
		ButtonChargeSkill s = T.GetChargeSkill();
		Hold(0.2f);
		Assert.False(T.ChargingAttackRelease());
		Assert.True(HudOn);
		Hold(0.75f);
		Hold(0.8f);
		Assert.Equal(1, s.currentCharge);
		Assert.Equal("1", text.text);
		Assert.Equal(0.6f, fill.fillAmount, 3);
		s.maximumChargeLevel = 2;
		Hold(9f);
		Assert.Equal(2, s.currentCharge);
		Assert.Equal(1f, fill.fillAmount);
		Assert.Equal(new[] { "R0", "S1", "S2" }, r.got);
	}

	[Fact]
	public void AttackButtonChargesWhileHeldAndSpikesDropUntilTheDurationWithHudOff()
	{
		// Holding the button fills the charge to 0.6 after 3 frames and reaches charge 1 by 6.
		// Releasing locks the HUD for 6 frames of 0.15 s while spikes bring the bot to 70. Holding
		// again during the drop must not build a charge.
		Pick(SpikeDrop);
		AttackButton.instance.OnPointerDown(null);
		TestGame.Frames(3);
		Assert.Equal(0.6f, fill.fillAmount, 3);
		TestGame.Frames(3);
		Assert.Equal("1", text.text);
		AttackButton.instance.OnPointerUp(null);
		TestGame.Frames(1);
		Assert.False(HudOn);
		AttackButton.instance.OnPointerDown(null);
		TestGame.Frames(6, 0.15f);
		Assert.Equal(70f, BotHp);
		Assert.False(HudOn);
		TestGame.Frames(1, 0.15f);
		Assert.True(HudOn);
		AttackButton.instance.OnPointerUp(null);
		TestGame.Frames(8, 0.15f);
		Assert.Equal(70f, BotHp);
		Assert.Equal(0, T.GetChargeSkill().currentCharge);
	}

	[Fact]
	public void SpikeDropGoesOnThroughAnUpgrade()
	{
		// Adding skills mid-drop must not stop the drop: the bot still ends at 70 and the HUD
		// comes back.
		Pick(SpikeDrop);
		Hold(0.6f);
		T.ChargingAttackRelease();
		TestGame.Frames(2, 0.15f);
		T.AddSkill(HealthBoost);
		T.AddSkill(SpikeDrop);
		TestGame.Frames(6, 0.15f);
		Assert.Equal(70f, BotHp);
		Assert.True(HudOn);
	}

	[Fact]
	public void SpinShowsItsRangeThenFollowsAndPulsesWithMetaDamage()
	{
		// The indicator has scale 4, sits under the player blob and grows to 4.4 at level 3. After
		// release it is destroyed within a frame, the bot takes 5.5 per pulse with four frames
		// between pulses, and speed is 0.8 until the spin ends.
		Pick(Spin);
		Own("Skill_Spin_2");
		SpinSkill s = (SpinSkill)T.GetChargeSkill();
		Scene.bot.transform.position = new Vector3(8f, 0f, 0f);
		Hold(0.6f);
		Assert.Equal(4f, s.spinIndicator.transform.localScale.x, 3);
		Assert.Same(Scene.playerBlob.transform, s.spinIndicator.transform.parent);
		Scene.player.level = 3;
		Assert.Equal(4.4f, s.spinIndicator.transform.localScale.x, 3);
		CircleIndicator ind = s.spinIndicator;
		Assert.True(T.ChargingAttackRelease());
		Assert.False(HudOn);
		Scene.player.transform.position = new Vector3(7f, 0f, 0f);
		TestGame.Frames(1, 0.15f);
		Assert.False(ind);
		Assert.Equal(94.5f, BotHp, 3);
		TestGame.Frames(3, 0.15f);
		Assert.Equal(94.5f, BotHp, 3);
		TestGame.Frames(1, 0.15f);
		Assert.Equal(89f, BotHp, 3);
		Assert.Equal(0.8f, SpeedMult);
		TestGame.Frames(9, 0.15f);
		Assert.Equal(89f, BotHp, 3);
		Assert.True(HudOn);
		Assert.Equal(1f, SpeedMult);
	}

	[Fact]
	public void SpinRebuildsItsIndicatorPerChargeAndEndsOnCancel()
	{
		// Raising the charge replaces the indicator with one of scale 5. Killing the player ends
		// the spin, so the bot takes no more damage and the HUD returns.
		Pick(Spin, HealthBoost, Spin);
		SpinSkill s = (SpinSkill)T.GetChargeSkill();
		Hold(0.6f);
		CircleIndicator first = s.spinIndicator;
		Hold(1.1f);
		TestGame.Frames(1);
		Assert.False(first);
		Assert.Equal(5f, s.spinIndicator.transform.localScale.x, 3);
		T.ChargingAttackRelease();
		TestGame.Frames(1);
		Assert.Equal(91f, BotHp, 3);
		Scene.playerBlob.TakeDamage(1e5f, Scene.bot, Player.DamageTypes.SpikeAttack);
		TestGame.Frames(10);
		Assert.Equal(91f, BotHp, 3);
		Assert.True(HudOn);
	}

	[Fact]
	public void ReachStrikesWithTheChargesRangeAndDamage()
	{
		// A bot 4.5 units away is out of reach at the first charge but is hit at the second,
		// leaving 71.65. TryGetValue yields 0 when Reach has no entry yet, and both releases count
		// as uses, the miss included.
		Pick(Reach, HealthBoost, Reach);
		Own("Skill_Reach_1");
		LogStashData.Instance.skillUses.TryGetValue("Reach", out int uses);
		Scene.bot.transform.position = new Vector3(4.5f, 0f, 0f);
		Hold(0.6f);
		Assert.True(T.ChargingAttackRelease());
		Assert.Equal(100f, BotHp);
		Hold(1.1f);
		Assert.True(T.ChargingAttackRelease());
		Assert.Equal(71.65f, BotHp, 3);
		Assert.Equal(uses + 2, LogStashData.Instance.skillUses["Reach"]);
	}
}
