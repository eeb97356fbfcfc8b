using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// (not a monobehaviour)
/// </summary>
public class SkillTree
{
	/// <summary>
	/// Every pick appends its type again, so the count of a type is its level and level N is read
	/// from index N - 1 of that type's list.
	/// </summary>
	public List<SkillType> activePlayerSkills = new List<SkillType>();

	private List<BaseSkill> healthBoostsData = new List<BaseSkill>();
	private List<BaseSkill> speedBoostsData = new List<BaseSkill>();
	private List<BaseSkill> damageBoostsData = new List<BaseSkill>();
	private List<BaseSkill> spikeDropsData = new List<BaseSkill>();
	private List<BaseSkill> spinData = new List<BaseSkill>();
	private List<BaseSkill> reachData = new List<BaseSkill>();
	/// <summary>
	/// Each type's list holds one skill object per level, read in file order, and the lists are
	/// added in the constructor and never removed.
	/// </summary>
	public Dictionary<SkillType, List<BaseSkill>> allSkillsDictionary = new Dictionary<SkillType, List<BaseSkill>>();

    public int skillsToAdd;
    public bool shouldAddSkillOnRespawn = false;

	private Controller player;

	private const int NUMBER_OF_UPGRADE_CHOICES = 3;
	private readonly SkillType[] forcedInitialSkills = {
		SkillType.Reach,
		SkillType.Spin,
		SkillType.SpikeDrop,
	};

	public SkillTree(Controller _controller)
	{
		player = _controller;
		ReadAllDataFromString();
        skillsToAdd = 0;
    }

	public void Update()
	{
		// Counts how many of each type have been visited so far, so each level's object gets its
		// always-run update exactly once.
		Dictionary<SkillType, int> typesPresent = new Dictionary<SkillType, int>();
		for(int i = 0; i < activePlayerSkills.Count; ++i)
		{
			SkillType type = activePlayerSkills[i];
			if(!typesPresent.ContainsKey(type))
			{
				typesPresent.Add(type, 0);
                // Only the highest level of a type gets the main Update, and only on the first
                // time that type is seen in the list.
                allSkillsDictionary[type][CalculateActiveOfType(type) - 1].Update();//Only want to update the skill that is activated.
			}
            // The second visit of a type runs index 1, the third index 2 and so on, so every owned
            // level of a type gets this update each frame.
            allSkillsDictionary[type][typesPresent[type]].UpdateRegardlessOfIsHighestLevel();//Update all others that we want to calculate whenever not active.
            ++typesPresent[type];
		}
	}

	/// <summary>
	/// Returns true if the result of charging the attack was to release an attack.
	/// </summary>
	/// <param name="a_buttonHeldTime">The length of time (in seconds) that the button has been held for so far</param>
	/// <returns>true if the result of charging the attack was to release an attack.</returns>
	public bool ChargingAttackUpdate(float a_buttonHeldTime)
	{
		if(activePlayerSkills.Count > 0)
		{
			// Uses whatever type is first in the list, and that type is always one of the charged
			// ones because the first pick is always offered from forcedInitialSkills.
			ButtonChargeSkill spikeSkill = GetChargeSkill();
			bool charged = spikeSkill.OnChargingUpdate(a_buttonHeldTime);
			int maxCharge = spikeSkill.maximumChargeLevel;
			float progress;
			// Progress is within the current charge step, not the whole hold; held 1.5s with steps
			// at 1s and 2s gives (1.5 - 1) / (2 - 1) = 0.5.
			if(spikeSkill.currentCharge == maxCharge)
			{
				progress = 1.0f;
			}
			else if(CalculateActiveOfType(spikeSkill.type) == 1)
			{
				// Raw calculation for the first charge.
				progress = a_buttonHeldTime / spikeSkill.GetCurrentChargeDuration();
			}
			else
			{
				// More complicated calculation for subsequent charges.
				float prevDuration = spikeSkill.GetPreviousChargeDuration();
				progress = (a_buttonHeldTime - prevDuration) / (spikeSkill.GetCurrentChargeDuration() - prevDuration);
			}
			if(player.isMine && !player.isBot)
			{
				AttackButton.instance.SetChargeProgress(spikeSkill.currentCharge, progress);
			}
			return charged;
		}
		return false;
	}

	public bool ChargingAttackRelease()
	{
		if(activePlayerSkills.Count > 0)
		{
			ButtonChargeSkill skill = GetChargeSkill();
			// The charge is sent before OnChargingRelease runs, because the release sets
			// currentCharge back to 0.
			player.pv.RPC("RpcChargeRelease", PhotonTargets.All, (byte)(skill.currentCharge));
			return skill.OnChargingRelease();
		}
		return false;
	}

	public bool GetIsChargingSkill()
	{
		if(activePlayerSkills.Count > 0)// Uses spikes for now, as this will be the first in the list if multiple types later.
		{
			return GetChargeSkill().currentCharge > 0;
		}
		return false;
	}

	public ButtonChargeSkill GetChargeSkill()
	{
		if(activePlayerSkills.Count > 0)
		{
			// Spikes are always the first in the skills' list.
			SkillType type = activePlayerSkills[0];
			BaseSkill skill = allSkillsDictionary[type][CalculateActiveOfType(type) - 1];
			return skill as ButtonChargeSkill;
		}
		return null;
	}

	public void AddSkill(SkillType _typeToAdd, bool _calledFromRPC = false)
	{
        // The type must be in the list before the boost is computed, since PercentageBoost reads
        // the level from this list.
        activePlayerSkills.Add(_typeToAdd);

        if (player.isMe)
        {
            PlayfabManager.instance.LogEvent(StaticStrings.AnalyticEvents.UpgradeSkill, new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.skillType, _typeToAdd.ToString()));
        }
        // This can go below zero, for example when the skill arrives through an RPC.
        skillsToAdd--;

		switch(_typeToAdd)
		{
			case SkillType.HealthBoost:
				// The multiplier replaces the old one rather than stacking; a level with
				// percentageBoost 15 gives 1.15.
				player.SetSkillBoostHealth(1f + PercentageBoost(_typeToAdd));
				break;
			case SkillType.SpeedBoost:
				player.SetSkillBoostSpeed(1f + PercentageBoost(_typeToAdd));
				break;
			case SkillType.DamageBoost:
				player.SetSkillBoostDamage(1f + PercentageBoost(_typeToAdd));
				break;
			case SkillType.Spin:
			case SkillType.SpikeDrop:
			case SkillType.Reach:
				break;
			default:
				// Adding a new SkillType without a case here throws, after the type has already
				// been appended to the list.
				throw new UnityException("Unhandled skill type: " + _typeToAdd);
		}
        if (IsSkillCharged(_typeToAdd))
        {
            SkillType type = activePlayerSkills[0];
            // Index of the level just replaced; with two levels owned this is 0. At level one
            // there is no older object to hand state over from.
            int pastCharges = CalculateActiveOfType(type) - 2;
            if (pastCharges >= 0)
            {
                (allSkillsDictionary[type][pastCharges] as ButtonChargeSkill).OnSkillIncreased();
            }
        }
        if (!_calledFromRPC)
        {
            if(!player.isBot)
            {
                // The argument tells the UI whether any unspent picks remain.
                UIPlayerSkills.Instance.RefreshEquipedButtons(skillsToAdd > 0);
                if (GameModeManager.instance.inTutorial)
                {
                    TutorialManager.instance.OnSkillSelected();
                }
                if (player.controlledPlayer)
                {
                    player.controlledPlayer.statsBar.SetChargeBarsActive(CalculateActiveOfType(activePlayerSkills[0]));
                }
            }
            // Notify clients of all other non-bot players that this player who we control has also updated their skill tree.
            player.pv.RPC("RpcAddSkill", PhotonTargets.Others, (byte)_typeToAdd);
        }
	}

	public void ResetSkills(bool a_calledFromRPC = false)
	{
        // Every skill held becomes an unspent pick again, so the total number of picks stays the
        // same.
        skillsToAdd += activePlayerSkills.Count;
        activePlayerSkills.Clear();
        if (skillsToAdd > 0 && !player.isBot)
        {
            UIPlayerSkills.Instance.RefreshEquipedButtons(true);
        }
        if (!a_calledFromRPC)
        {
            player.pv.RPC("RpcResetSkills", PhotonTargets.Others);
            if (player.controlledPlayer)
            {
                player.controlledPlayer.statsBar.SetChargeBarsActive(0);
            }
        }
    }

	private float PercentageBoost(SkillType _type)
	{
		int activeOfType = CalculateActiveOfType(_type);
		if(activeOfType > 0)
		{
			// The cast assumes boost types load as CoreSkill, which ReadAllDataFromString keeps.
			CoreSkill skill = (CoreSkill)allSkillsDictionary[_type][activeOfType - 1];
			return skill.percentageBoost * 0.01f;
		}
		return 0.0f;
	}

	/// <summary>
	/// Counts the number of skills of the passed type.
	/// </summary>
	/// <param name="_type">type of skill to count</param>
	/// <returns>the number of skills of the passed type</returns>
	public int CalculateActiveOfType(SkillType _type)
	{
		int count = 0;
		for(int i = 0; i < activePlayerSkills.Count; ++i)
		{
			if(activePlayerSkills[i] == _type)
			{
				++count;
			}
		}
		return count;
	}

	private void ReadAllDataFromString()
	{
		ReadSkillsFromTitleData<CoreSkill>("HealthSkills", SkillType.HealthBoost, ref healthBoostsData);
		ReadSkillsFromTitleData<CoreSkill>("DamageSkills", SkillType.DamageBoost, ref damageBoostsData);
		ReadSkillsFromTitleData<CoreSkill>("SpeedSkills", SkillType.SpeedBoost, ref speedBoostsData);
		ReadSkillsFromTitleData<SpinSkill>("SpinSkills", SkillType.Spin, ref spinData);
		ReadSkillsFromTitleData<SpikeSkill>("SpikeSkills", SkillType.SpikeDrop, ref spikeDropsData);
		ReadSkillsFromTitleData<ReachSkill>("ReachSkills", SkillType.Reach, ref reachData);
	}

	private void ReadSkillsFromTitleData<T>(string _path, SkillType _type, ref List<BaseSkill> _listToPopulate) where T : BaseSkill, new()
	{
		string fullFile = PlayfabManager.instance.GetCorrectVersionData(_path);
		string fullFileSanitised = fullFile.Replace("\r\n", "\n");
		string[] lines = fullFileSanitised.Split(new[] { '\n' });
		// Line 0 is a header row; blank lines are skipped, so the list index equals the level
		// minus one.
		for(int l = 1; l < lines.Length; ++l)
		{
			string line = lines[l];
			if(!string.IsNullOrEmpty(line.Trim()))
			{
				string[] attributes = line.Split(new[] { '\t' });
				T skill = new T();
				skill.AssignData(attributes, player);
				_listToPopulate.Add(skill);
			}
		}
		// Throws if the same type is read twice, because Dictionary.Add rejects duplicate keys.
		allSkillsDictionary.Add(_type, _listToPopulate);
	}

	public static Sprite GetIcon(SkillType _type)
	{
		return Resources.Load<Sprite>("Skill_" + _type);
	}

	public string GetName(SkillType _type)
	{
		// The name is taken from the level-one entry, so a type with an empty data file throws
		// here.
		return allSkillsDictionary[_type][0].name;
	}

	public SkillType[] GetSkillUpgradeChoices()
	{
		List<SkillType> choices = new List<SkillType>();
		int playerSkillsLength = activePlayerSkills.Count;
		if(playerSkillsLength == 0)
		{
			// The first choice is always between the charged skills, and this is what puts a
			// charged skill at index 0.
			for(int i = 0; i < forcedInitialSkills.Length; ++i)
			{
				choices.Add(forcedInitialSkills[i]);
			}
			return choices.ToArray();
		}
		List<SkillType> skillsPicked = new List<SkillType>();
		for(int i = 0; i < playerSkillsLength; ++i)
		{
			if(!skillsPicked.Contains(activePlayerSkills[i]))
			{
				skillsPicked.Add(activePlayerSkills[i]);
			}
		}
		int numberOfValidCurrentSkills = 0;
		for(int i = 0; i < skillsPicked.Count; ++i)
		{
			SkillType skill = skillsPicked[i];
			// Types that have reached their last level are no longer offered.
			if(CalculateActiveOfType(skill) >= allSkillsDictionary[skill].Count)
			{
				continue;
			}
            // With an odd number of picks a charged skill is held back, so it can only move up on
            // the turns after an even count.
            if (IsSkillCharged(skill) && playerSkillsLength % 2 == 1)// when we reach a new level with Coils, only allow them to upgrade at levels 2, 4, 6, etc.
            {
                continue;
            }
			choices.Add(skill);
			++numberOfValidCurrentSkills;
		}
		// Fills the list up to three with random types that are not taken and not maxed, and stops
		// early when no such type is left.
		System.Predicate<SkillType> cannotBeOffered = a_type => choices.Contains(a_type) || Helpers.ArrayContains(forcedInitialSkills, a_type) || CalculateActiveOfType(a_type) >= allSkillsDictionary[a_type].Count;
		for(int i = numberOfValidCurrentSkills; i < NUMBER_OF_UPGRADE_CHOICES; ++i)
		{
			if(System.Array.TrueForAll((SkillType[])System.Enum.GetValues(typeof(SkillType)), cannotBeOffered))
			{
				break;
			}
            SkillType type = (SkillType)UnityEngine.Random.Range(0, SkillType.GetNames(typeof(SkillType)).Length);
			// Charged types never come from the random fill; they only enter the choices through
			// the first pick or through owned levels.
			while(cannotBeOffered(type))
			{
                type = (SkillType)UnityEngine.Random.Range(0, SkillType.GetNames(typeof(SkillType)).Length);
            }
			choices.Add(type);
			++numberOfValidCurrentSkills;
		}
		return choices.ToArray();
	}

    public static bool IsSkillCharged(SkillType a_type)
    {
        return a_type == SkillType.SpikeDrop || a_type == SkillType.Reach || a_type == SkillType.Spin;
    }
}
