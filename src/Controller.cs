using System.Collections.Generic;
using UnityEngine;
using Warrior.Ability;

/// <summary>
/// One per human or bot in a match: outlives the Player blobs it controls, and keeps the skill
/// tree, abilities, level and kills.
/// </summary>
public class Controller : Photon.MonoBehaviour
{
	/// <summary>
	/// Every controller in the match, in the order they woke.
	/// </summary>
	public static List<Controller> instances = new List<Controller>();

	public bool isBot;
	public int team;

	[Header("Abilities")]
	public HealAbility healAbility = new HealAbility();
	public ShieldAbility shieldAbility = new ShieldAbility();
	public CounterAbility counterAbility = new CounterAbility();

	public int kills;
	public int killsThisLife;
	public bool wasStunnedDuringLastDeath;
	public bool hasSpawnedFirstPlayer;
	public Player controlledPlayer;

	public SkillTree mySkillTree { get; private set; }

	public float skillBoostHealth { get; private set; } = 1f;
	public float skillBoostSpeed { get; private set; } = 1f;
	public float skillBoostDamage { get; private set; } = 1f;

	public PhotonView pv { get { return photonView; } }
	/// <summary>
	/// Offline play counts every object as locally owned.
	/// </summary>
	public bool isMine { get { return pv.isMine || !PhotonNetwork.connected; } }
	/// <summary>
	/// The human playing on this device.
	/// </summary>
	public bool isMe { get { return isMine && !isBot; } }
	public int PlayerId { get { return pv.viewID; } }

	private float stunEndTime;
	/// <summary>
	/// Stunned by a countered hit: its attack and abilities do nothing until the stun ends.
	/// </summary>
	public bool isStunned { get { return Time.time < stunEndTime; } }

	private int _level = 1;
	/// <summary>
	/// Starts at 1; each level gained gives a skill pick, and a change lets the charge skill follow the new level.
	/// </summary>
	public int level
	{
		get { return _level; }
		set
		{
			if (value != _level)
			{
				int gained = value - _level;
				_level = value;
				// The tree only exists once title data has loaded, and has a charge skill once one is
				// picked.
				if (mySkillTree != null)
				{
					if (gained > 0)
					{
						AddSkillPicks(gained);
					}
					if (mySkillTree.GetChargeSkill() != null)
					{
						mySkillTree.GetChargeSkill().OnPlayerLevelUp();
					}
				}
			}
		}
	}

	public static Controller GetById(int a_playerId)
	{
		return instances.Find(a_controller => a_controller.PlayerId == a_playerId);
	}

	protected virtual void Awake()
	{
		instances.Add(this);
		healAbility.playerController = this;
		shieldAbility.playerController = this;
		counterAbility.playerController = this;
	}

	void Start()
	{
		// The skill tree reads its skills from title data, so it waits for the data to arrive.
		PlayfabManager.WhenDataLoaded(CreateSkillTree);
	}

	private void CreateSkillTree()
	{
		PlayfabManager.OnDataLoaded -= CreateSkillTree;
		mySkillTree = new SkillTree(this);
		AddSkillPicks(level);
	}

	/// <summary>
	/// One pick per level reached; the local human's picker then shows the choices.
	/// </summary>
	private void AddSkillPicks(int a_count)
	{
		mySkillTree.skillsToAdd += a_count;
		if (isMe)
		{
			UIPlayerSkills.Instance.RefreshEquipedButtons(true);
		}
	}

	protected virtual void Update()
	{
		if (mySkillTree != null)
		{
			mySkillTree.Update();
		}
	}

	void OnDestroy()
	{
		instances.Remove(this);
		PlayfabManager.OnDataLoaded -= CreateSkillTree;
	}

	public void Stun(float a_duration)
	{
		stunEndTime = Time.time + a_duration;
	}

	/// <summary>
	/// The controlled player's maximum health is its level's health times this.
	/// </summary>
	public void SetSkillBoostHealth(float a_multiplier)
	{
		skillBoostHealth = a_multiplier;
	}

	public void SetSkillBoostSpeed(float a_multiplier)
	{
		skillBoostSpeed = a_multiplier;
	}

	public void SetSkillBoostDamage(float a_multiplier)
	{
		skillBoostDamage = a_multiplier;
	}

	/// <summary>
	/// The move speed multiplier the player has while using a skill, e.g. while spinning.
	/// </summary>
	public void SetUsingAbilitySpeedMult(Player a_player, float a_multiplier)
	{
		a_player.usingAbilitySpeedMult = a_multiplier;
	}

	/// <summary>
	/// Percent bonus from the meta upgrades bought for the skill; only the local human owns any.
	/// </summary>
	public float GetSkillMetaLevelModifier(SkillType a_type)
	{
		return MetaSkillsStats.GetModifier(a_type, isMe ? MetaSkillsStats.GetOwnedLevel(a_type) : 0);
	}

	public float GetAbilityMetaLevelModifier(EAbilityType a_type)
	{
		return MetaAbilitiesStats.GetModifier(a_type, isMe ? MetaAbilitiesStats.GetOwnedLevel(a_type) : 0);
	}

	[PunRPC]
	protected void RpcAddSkill(byte a_type)
	{
		mySkillTree.AddSkill((SkillType)a_type, true);
	}

	[PunRPC]
	protected void RpcResetSkills()
	{
		mySkillTree.ResetSkills(true);
	}

	/// <summary>
	/// The owner's SkillTree releases its own charge right after sending this, so only the other
	/// clients' copies release here.
	/// </summary>
	[PunRPC]
	protected void RpcChargeRelease(byte a_charge)
	{
		if (!isMine)
		{
			ButtonChargeSkill chargeSkill = mySkillTree.GetChargeSkill();
			chargeSkill.RpcSetSkillCharge(a_charge);
			chargeSkill.OnChargingRelease();
		}
	}

	[PunRPC]
	protected void RpcSetSkillCharge(byte a_charge)
	{
		mySkillTree.GetChargeSkill().RpcSetSkillCharge(a_charge);
	}
}
