/*
 * Builds the reach skill from a title data row and a per-charge table named in it, then on each
 * release strikes once. AssignData fills the per-charge arrays, so it must run before
 * OnChargingRelease. The release spawns a networked SpinAttack at the player, sets its radius and
 * damage from the current charge, lets it hit and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReachSkill : ButtonChargeSkill
{
	/// <summary>
	/// All are indexed by currentCharge - 1.
	/// </summary>
	private float[] damagePerCharge,
					rangePerCharge;

	private string[] reachAttackPrefabPaths;

	private enum CSVCols
	{
		Name = 0,
		Type,
		SpritePath,
		StatsPerChargePath,
		MaximumChargeLevel
	}

	private enum CSVColsPerCharge
	{
		HoldTime = 0,
		Damage,
		Range,
		ReachAttackPrefabPath
	}

	public override void AssignData(string[] s_data, Controller _player)
	{
		base.AssignData(s_data, _player);
		name = s_data[(int)CSVCols.Name];
		type = Helpers.ParseEnum<SkillType>(s_data[(int)CSVCols.Type]);
		iconSprite = Resources.Load<Sprite>(s_data[(int)CSVCols.SpritePath]);
		Helpers.ReadInt(s_data, (int)CSVCols.MaximumChargeLevel, out maximumChargeLevel);
		ReadPerChargeTitleData(s_data[(int)CSVCols.StatsPerChargePath]);
	}

	private void ReadPerChargeTitleData(string a_statsPerChargePath)
	{
		// The path names another title data key, read through the same version lookup as the
		// skill's own data.
		List<string[]> rows = Helpers.ReadRows(PlayfabManager.instance.GetCorrectVersionData(a_statsPerChargePath));
		// One row per charge after the header.
		timesToIncrementCharge = new float[rows.Count];
		damagePerCharge = new float[rows.Count];
		rangePerCharge = new float[rows.Count];
		reachAttackPrefabPaths = new string[rows.Count];
		for(int l = 0; l < rows.Count; ++l)
		{
			Helpers.ReadFloat(rows[l], (int)CSVColsPerCharge.HoldTime, out timesToIncrementCharge[l]);
			Helpers.ReadFloat(rows[l], (int)CSVColsPerCharge.Damage, out damagePerCharge[l]);
			Helpers.ReadFloat(rows[l], (int)CSVColsPerCharge.Range, out rangePerCharge[l]);
			reachAttackPrefabPaths[l] = rows[l][(int)CSVColsPerCharge.ReachAttackPrefabPath];
		}
	}

	/// <summary>
	/// The reach is one instant strike: the charge's attack object is spawned at the player, given
	/// the charge's range, hits once and is removed.
	/// </summary>
	public override bool OnChargingRelease()
	{
		// The base class decides whether this release counts; when it says no, nothing is spawned.
		if(!base.OnChargingRelease())
		{
			return false;
		}
		Player player = controller.controlledPlayer;
		if(!player)
		{
			return false;
		}
		// Charge 1 reads row 0, so with currentCharge 2 the range and damage come from row 1.
		int chargeIndex = currentCharge - 1;
		SpinAttack reachObject = PhotonNetwork.Instantiate(reachAttackPrefabPaths[chargeIndex],
																player.transform.position,
																player.transform.rotation, 0,
																new object[] { controller.PlayerId }).GetComponent<SpinAttack>();
		reachObject.radius = rangePerCharge[chargeIndex];
		// The meta level modifier adds one percent per point: 20 damage with a modifier of 5 gives
		// 20 * 1.05 = 21.
		reachObject.Attack(damagePerCharge[chargeIndex] * (1f + 0.01f * controller.GetSkillMetaLevelModifier(SkillType.Reach)));
		// Attack has already dealt its hits, so the object is removed at once.
		PhotonNetwork.Destroy(reachObject.photonView);
		// Cleared so the next press charges from zero.
		currentCharge = 0;
		if (controller.isMe)
		{
			LogStashData.Instance.UseSkill("Reach");
			PlayfabManager.instance.LogEvent(StaticStrings.AnalyticEvents.UseSkill, new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.skillType, "Reach"));
		}
		return true;
	}
}
