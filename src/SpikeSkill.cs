/*
 * A charged skill that, once released, drops networked spike objects behind the player at a fixed
 * interval for a time window; the interval and the window both depend on the charge level reached.
 * AssignData reads the skill row and then a per-charge table, whose rows fill parallel arrays
 * indexed by charge minus one. OnChargingRelease opens the window and disables the HUD buttons.
 * Update spawns spikes while the window is open and re-enables the buttons once it closes, and
 * OnAttackCancelled closes it early. OnSkillIncreased hands an ongoing drop to the skill tree's
 * newer charge-skill instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpikeSkill : ButtonChargeSkill
{
	/// <summary>
	/// Since technically these values can be negative, I won't ever divide by them.
	/// </summary>
	public float[] damagePerCharge,
								 lifespanPerCharge,
								 dropRatePerCharge,
								 spikeDropDurationPerCharge;

	public string[] spikePrefabPerChargePath;

	public GameObject[] spikeTrailPrefabPerCharge;

	private float lastDropTime,
				  timeToDropUntil;

	/// <summary>
	/// Resolved lazily in Update from controller.controlledPlayer and then cached.
	/// </summary>
	private Player player;

	/// <summary>
	/// Per-charge array index for the current drop, that is, the charge level minus one.
	/// </summary>
	public int lastUsedCharge = 0;

	/// <summary>
	/// Marks an open drop window so that Update re-enables the HUD buttons when the window closes.
	/// </summary>
	private bool droppingSpikes = false;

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
		Lifespan,
		DropRate,
		SpikePrefabPath,
		BoostTrail,
		SpikeDropDuration
	}

	public override bool OnChargingRelease()
	{
		if(!base.OnChargingRelease())
		{
			return false;
		}
		// Charge levels start at 1 and arrays at 0. Releasing at charge 2 uses index 1, so the
		// window lasts spikeDropDurationPerCharge[1] from now.
		lastUsedCharge = currentCharge - 1;
		timeToDropUntil = Time.time + spikeDropDurationPerCharge[lastUsedCharge];
		currentCharge = 0;
		if(!controller.isBot)
		{
			HUDManager.instance.SetButtonsEnabled(false);
		}
		droppingSpikes = true;

		if (controller.isMe)
		{
            LogStashData.Instance.UseSkill("Spike");
            PlayfabManager.instance.LogEvent(StaticStrings.AnalyticEvents.UseSkill, new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.skillType, "Spike"));
        }
        return true;
	}

	public override void Update()
	{
		base.Update();
		float time = Time.time;
		// A spike spawns only inside the window and only once the per-charge interval has passed.
		// With a rate of 0.2 and a last drop at 10.0, the next spike comes after 10.2.
		if(time < timeToDropUntil && time > lastDropTime + dropRatePerCharge[lastUsedCharge])
		{
			// The timestamp is set before the player lookup, so an early return still waits a full
			// interval before the next try.
			lastDropTime = Time.time;
			// Ensures player is set correctly.
			if(player == null)
			{
				if(controller.controlledPlayer == null)
				{
					return;
				}
				player = controller.controlledPlayer;
			}
			// Only the owning client spawns through PhotonNetwork, which replicates the spike to
			// the others; the instantiation data carries the owner's PlayerId.
			if(player.isMine)
			{
				PhotonNetwork.Instantiate(spikePrefabPerChargePath[lastUsedCharge], player.transform.position, player.transform.rotation, 0, new object[]{controller.PlayerId}).GetComponent<Spike>();
			}
		}
		if(droppingSpikes && time > timeToDropUntil)
		{
			droppingSpikes = false;
			if (!controller.isBot)
			{
				HUDManager.instance.SetButtonsEnabled(true);
			}

		}
	}

	public override void AssignData(string[] s_data, Controller _player)
	{
		base.AssignData(s_data, _player);
		name = s_data[(int)CSVCols.Name];
		type = Helpers.ParseEnum<SkillType>(s_data[(int)CSVCols.Type]);
		iconSprite = Resources.Load<Sprite>(s_data[(int)CSVCols.SpritePath]);
		string ChargingDataPath = s_data[(int)CSVCols.StatsPerChargePath];
		Helpers.ReadInt(s_data, (int)CSVCols.MaximumChargeLevel, out maximumChargeLevel);
		ReadPerChargeTitleData(ChargingDataPath);
    }

	private void ReadPerChargeTitleData(string a_statsPerChargePath)
	{
		string fullFile = PlayfabManager.instance.GetCorrectVersionData(a_statsPerChargePath);
		string fullFileSanitised = fullFile.Replace("\r\n", "\n");
		var lines = new List<string>(fullFileSanitised.Split(new[] { '\n' }));

		// Row 0 is a header and is kept. After RemoveAt the index steps back, so the line that
		// shifted into place is checked too. A line holding only whitespace is not removed here;
		// it is skipped below, so its slot keeps default values.
		for(int i = 1; i < lines.Count; ++i)
		{
			if(string.IsNullOrEmpty(lines[i]))
			{
				lines.RemoveAt(i);
				--i;
			}
		}
		// Each remaining line maps to one charge level. For example, a header plus three rows
		// gives arrays of length 3.
		timesToIncrementCharge = new float[lines.Count - 1];
		damagePerCharge = new float[lines.Count -1];
		lifespanPerCharge = new float[lines.Count -1];
		dropRatePerCharge = new float[lines.Count -1];
		spikeDropDurationPerCharge = new float[lines.Count - 1];
		spikePrefabPerChargePath = new string[lines.Count - 1];
		spikeTrailPrefabPerCharge = new GameObject[lines.Count - 1];
		for(int l = 1; l < lines.Count; ++l)
		{
			string line = lines[l];
			if(!string.IsNullOrEmpty(line.Trim()))
			{
				string[] attributes = line.Split(new[] { '\t' });
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.HoldTime, out timesToIncrementCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.Damage, out damagePerCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.Lifespan, out lifespanPerCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.DropRate, out dropRatePerCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.SpikeDropDuration, out spikeDropDurationPerCharge[l- 1]);
				spikePrefabPerChargePath[l - 1] = attributes[(int)CSVColsPerCharge.SpikePrefabPath];// Stored as a path as it's the same size as the others.
				string spikeTrailPath = attributes[(int)CSVColsPerCharge.BoostTrail];
				// The trail prefab is loaded here, while the spike prefab is passed by path to
				// PhotonNetwork.Instantiate in Update.
				spikeTrailPrefabPerCharge[l - 1] = Resources.Load<GameObject>(spikeTrailPath);
			}
		}
	}

    /// <summary>
    /// SkillTree.AddSkill calls this on the previous level's instance, and SkillTree.Update runs
    /// Update only on the highest-level instance. The drop window, timing and charge index are
    /// therefore copied to the instance GetChargeSkill now returns, so the drop continues there.
    /// </summary>
    public override void OnSkillIncreased()
    {
        base.OnSkillIncreased();
        SpikeSkill newSpike = controller.mySkillTree.GetChargeSkill() as SpikeSkill;
        newSpike.lastDropTime = lastDropTime;
        newSpike.timeToDropUntil = timeToDropUntil;
        newSpike.lastUsedCharge = lastUsedCharge;
        newSpike.droppingSpikes = droppingSpikes;
        droppingSpikes = false;// So the old script does not trigger enabling buttons.
    }

    public override void OnAttackCancelled()
    {
        base.OnAttackCancelled();
        if (player)
        {
            player.artContainer.SetAnimBool("Spike_Special", false);
        }
        droppingSpikes = false;
        // Ending the window at the current time makes Update's drop condition fail, and resetting
        // the index keeps later lookups at the first charge's values. droppingSpikes is already
        // cleared, so Update does not re-enable the HUD buttons for this cancel.
        timeToDropUntil = Time.time;
        lastUsedCharge = 0;
    }
}
