/*
 * A charged spin attack. While the button is held it shows a range circle sized by charge level
 * and player level. On release it spawns a networked spin object that follows the player and deals
 * damage in evenly spaced pulses for a per-charge duration. AssignData reads the skill row and a
 * per-charge table into parallel arrays indexed by charge minus one, plus a row of radii per
 * charge with one value per player level. The spin runs in UpdateRegardlessOfIsHighestLevel, and
 * FinishSpin removes the object and restores movement speed and the HUD buttons, either when time
 * runs out or when the owner cancels.
 */
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Object;

public class SpinSkill : ButtonChargeSkill
{
	/// <summary>
	/// All must be indexed by currentCharge - 1
	/// </summary>
	internal float[] damagePerCharge;
	private float[] durationPerCharge;
	internal int[] attackPulsesPerCharge;
	private float[] moveSpeedMultiplierPerCharge;
	/// <summary>
	/// Number of skill levels (strengths) x Number of max skill levels
	/// </summary>
	public float[][] radiusPerChargePerLevel { get; private set; }

	private string[] spinAttackPrefabResourcePaths;
	public string[] spinAttackPFXResourcesPaths;
	private string[] spinRangeIndicatorResourcePaths;

	/// <summary>
	/// The pulse schedule of an active spin: the next pulse time, the end time, and the gap between
	/// pulses.
	/// </summary>
	private float nextAttackTime,
								finishTime,
								timeBetweenAttacks;

	/// <summary>
	/// Set from controller.controlledPlayer when the charge level changes and again at release; the
	/// spin object follows its position.
	/// </summary>
	private Player player;

	private SpinAttack spinObject;

	public CircleIndicator spinIndicator;

	/// <summary>
	/// The charge index is captured at release because currentCharge is reset to 0 straight
	/// afterwards.
	/// </summary>
	public int currentSpinChargeIndex;

	private bool isSpinning = false;

	protected enum CSVCols
	{
		Name = 0,
		Type,
		SpritePath,
		StatsPerChargePath,
		MaximumChargeLevel
	}

	protected enum CSVColsPerCharge
	{
		HoldTime = 0,
		Damage,
		Duration,
		AttackPulses,
		MoveSpeedMultiplier,
		SpinAttackPrefabResourcePath,
		SpinAttackPFXResourcesPath,
		SpinRangeIndicatorResourcePath,
		/// <summary>
		/// Radius columns start here, one per player level: level 1 reads column 8 and level 3
		/// reads column 10.
		/// </summary>
		SpinRadii,// Number of levels extra to this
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

		for(int i = 1; i < lines.Count; ++i)
		{
			if(string.IsNullOrEmpty(lines[i]))
			{
				lines.RemoveAt(i);
				--i;
			}
		}
		timesToIncrementCharge = new float[lines.Count - 1];
		damagePerCharge = new float[lines.Count - 1];
		durationPerCharge = new float[lines.Count - 1];
		attackPulsesPerCharge = new int[lines.Count - 1];
		moveSpeedMultiplierPerCharge = new float[lines.Count - 1];
		spinAttackPrefabResourcePaths = new string[lines.Count - 1];
		spinAttackPFXResourcesPaths = new string[lines.Count - 1];
		spinRangeIndicatorResourcePaths = new string[lines.Count - 1];
		radiusPerChargePerLevel = new float[lines.Count - 1][];
		for(int l = 1; l < lines.Count; ++l)
		{
			string line = lines[l];
			if(!string.IsNullOrEmpty(line.Trim()))
			{
				string[] attributes = line.Split(new[] { '\t' });
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.HoldTime, out timesToIncrementCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.Damage, out damagePerCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.Duration, out durationPerCharge[l - 1]);
				Helpers.ReadInt(attributes, (int)CSVColsPerCharge.AttackPulses, out attackPulsesPerCharge[l - 1]);
				Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.MoveSpeedMultiplier, out moveSpeedMultiplierPerCharge[l - 1]);
				spinAttackPrefabResourcePaths[l - 1] = attributes[(int)CSVColsPerCharge.SpinAttackPrefabResourcePath];
				spinAttackPFXResourcesPaths[l - 1] = attributes[(int)CSVColsPerCharge.SpinAttackPFXResourcesPath];
				spinRangeIndicatorResourcePaths[l - 1] = attributes[(int)CSVColsPerCharge.SpinRangeIndicatorResourcePath];
				// Each charge row reads as many radius columns as there are player levels.
				radiusPerChargePerLevel[l - 1] = new float[PlayerStats.GetMaxPlayerLevel()];
				for(int i = 0; i < radiusPerChargePerLevel[l - 1].Length; ++i)
				{
					Helpers.ReadFloat(attributes, (int)CSVColsPerCharge.SpinRadii + i, out radiusPerChargePerLevel[l - 1][i]);
				}
			}
		}
	}

	public override bool OnChargingRelease()
	{
		// The range circle is removed before the base check, so it disappears whether or not the
		// release fires.
		if(spinIndicator)
		{
			Destroy(spinIndicator.gameObject);
		}
		if(!base.OnChargingRelease())
		{
			return false;
		}
		player = controller.controlledPlayer;
		// Without a controlled player there is nothing to spin around, so the release reports
		// false.
		if(!player)
		{
			return false;
		}
		currentSpinChargeIndex = currentCharge - 1;
		controller.SetUsingAbilitySpeedMult(player, moveSpeedMultiplierPerCharge[currentSpinChargeIndex]);
		spinObject = PhotonNetwork.Instantiate(spinAttackPrefabResourcePaths[currentSpinChargeIndex],
																					player.transform.position,
																					player.transform.rotation, 0,
																					new object[] { controller.PlayerId }).GetComponent<SpinAttack>();
		nextAttackTime = 0f;
		// Pulses are spread evenly: a 2 second duration with 4 pulses gives 0.5 seconds between
		// them. A nextAttackTime of 0 makes the first pulse fire on the next update.
		timeBetweenAttacks = durationPerCharge[currentSpinChargeIndex] / attackPulsesPerCharge[currentSpinChargeIndex];
		finishTime = Time.time + durationPerCharge[currentSpinChargeIndex];
		isSpinning = true;
		currentCharge = 0;
		if(!controller.isBot)
		{
			HUDManager.instance.SetButtonsEnabled(false);
			CameraShake.instance.StartCameraShake("SpinMine");
		}
		if (controller.isMe)
		{
            LogStashData.Instance.UseSkill("Spin");
			PlayfabManager.instance.LogEvent(StaticStrings.AnalyticEvents.UseSkill, new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.skillType, "Spin"));
		}
		return true;
	}

	/// <summary>
	/// SkillTree.Update calls this on every Spin instance the player holds, not only the highest
	/// level. A spin started before a level increase therefore still runs to its end.
	/// </summary>
	public override void UpdateRegardlessOfIsHighestLevel()
	{
		base.UpdateRegardlessOfIsHighestLevel();
		if(!isSpinning)
		{
			return;
		}
		// The spin ends when its time is up or when the player object is gone.
		if(Time.time > finishTime || !player)
		{
			FinishSpin();
		}
		else
		{
			spinObject.transform.position = player.position;
			if(Time.time > nextAttackTime)
			{
				// The meta modifier is a percentage bonus. Base damage 10 with a modifier of 20
				// gives 10 × 1.2 = 12 per pulse.
				spinObject.Attack(damagePerCharge[currentSpinChargeIndex] * (1f + 0.01f * controller.GetSkillMetaLevelModifier(SkillType.Spin)));
				nextAttackTime = Time.time + timeBetweenAttacks;
			}
		}
	}

	private void FinishSpin()
	{
		// The spin object was created with PhotonNetwork.Instantiate, so it is removed through its
		// PhotonView for all clients.
		PhotonNetwork.Destroy(spinObject.gameObject.GetComponent<PhotonView>());
		isSpinning = false;
		// A multiplier of 1 returns movement to normal speed.
		controller.SetUsingAbilitySpeedMult(player, 1f);
		if(!controller.isBot)
		{
			HUDManager.instance.SetButtonsEnabled(true);
		}
	}

	public override void OnPlayerLevelUp()
	{
		base.OnPlayerLevelUp();
		// Forwards the level-up to the live circle, if there is one.
		if(spinIndicator)
		{
			spinIndicator.OnPlayerLevelUp();
		}
	}

	/// <summary>
	/// When the base reports true and the charge level has changed, the circle is rebuilt for the
	/// new level; otherwise it stays as it is. When the base reports false, any circle is removed.
	/// </summary>
	public override bool OnChargingUpdate(float a_timeButtonHeld)
	{
		int prevCharge = currentCharge;
		if(base.OnChargingUpdate(a_timeButtonHeld))
		{
			if (currentCharge != prevCharge)
			{
                player = controller.controlledPlayer;
				if(spinIndicator != null)
				{
					Destroy(spinIndicator.gameObject);
				}
				// The circle is parented to the player so it moves along with them. Its radius is
				// looked up by charge and player level; for example, charge 2 at player level 3
				// reads radiusPerChargePerLevel[1][2].
				spinIndicator = Instantiate(Resources.Load<GameObject>(spinRangeIndicatorResourcePaths[currentCharge - 1]),
								player.position, player.transform.rotation, player.transform)
								.GetComponent<CircleIndicator>();
				spinIndicator.Initialise(player.controller, radiusPerChargePerLevel[currentCharge - 1][controller.level - 1]);
			}
			return true;
		}
		if(spinIndicator != null)
		{
			Destroy(spinIndicator.gameObject);
		}
		return false;
	}

    public override void OnSkillIncreased()
    {
        base.OnSkillIncreased();
        // The older instance's circle is removed once a newer level takes over charging.
        if (spinIndicator != null)
        {
            Destroy(spinIndicator.gameObject);
        }
    }

    public override void OnAttackCancelled()
    {
        base.OnAttackCancelled();
        // Only a spin still in progress is stopped, and only on the client that owns this
        // controller.
        if(isSpinning && controller.isMine)
        {
            FinishSpin();// Calls RPC too
        }
    }
}
