using UnityEngine;

/// <summary>
/// The blob a controller plays in the arena, one per life: its health, and the shield, counter
/// and heal states its abilities and pickups give it.
/// </summary>
public class Player : Blob
{
	public enum DamageTypes
	{
		SpikeAttack,
		ReachAttack,
		SpinAttack,
		Fireball
	}

	public Controller controller;
	public StatsBar statsBar;
	public HealthBar healthBar;

	[SerializeField]
	private float healthGainSpeed = 50f;
	[SerializeField]
	private ParticleSystem healParticles;

	public float health { get; private set; }
	/// <summary>
	/// The health of the controller's level, raised by its health boost skill.
	/// </summary>
	public float maxHealth { get { return PlayerStats.GetMaxHealth(controller.level) * controller.skillBoostHealth; } }

	public override float scaledRadius { get { return preScaleRadius * transform.localScale.x; } }

	/// <summary>
	/// Set by the controller while a skill slows or speeds the player.
	/// </summary>
	internal float usingAbilitySpeedMult = 1f;

	private float counterEndTime;
	private float shieldEndTime;
	private float shieldReduction;

	public bool isCountering { get { return Time.time < counterEndTime; } }
	/// <summary>
	/// The fraction of damage the shield removes; 0 when no shield is up.
	/// </summary>
	public float shieldDamageReduction { get { return Time.time < shieldEndTime ? shieldReduction : 0f; } }

	void Start()
	{
		controller.controlledPlayer = this;
		controller.hasSpawnedFirstPlayer = true;
		InitialiseArtContainer();
		health = maxHealth;
		// The local human's own bar has its own colour; the others show as ally or enemy.
		bool? allied = null;
		if (!controller.isMe)
		{
			allied = GameModeManager.instance.teamsEnabled && controller.team == PlayerController.localInstance.team;
		}
		healthBar.Init(controller, allied, (int)maxHealth);
	}

	public void AddHealthInstantly(float a_amount)
	{
		float oldHealth = health;
		health = Mathf.Min(health + a_amount, maxHealth);
		healthBar.StartHealthGain(oldHealth, health, maxHealth, healthGainSpeed);
		if (controller == PlayerController.localInstance)
		{
			MedalsManager.instance.OnHeal(oldHealth / maxHealth, health / maxHealth);
		}
	}

	/// <summary>
	/// The damage is raised by the attacker's damage boost. A countering player takes no damage and
	/// turns the hit on the attacker; a shielded one takes the damage less its shield's share. At no
	/// health the death goes to the owner.
	/// </summary>
	public void TakeDamage(float a_damage, Controller a_attacker, DamageTypes a_damageType)
	{
		if (isDead)
		{
			return;
		}
		a_damage *= a_attacker.skillBoostDamage;
		bool isLocalPlayers = controller == PlayerController.localInstance;
		if (isCountering)
		{
			if (isLocalPlayers)
			{
				MedalsManager.instance.OnCounter();
			}
			// The attacker is stunned and takes the counter's damage of this player's level; an attacker
			// already stunned is not hit back again, so two counters do not answer each other for ever.
			if (!a_attacker.isStunned)
			{
				a_attacker.Stun(CounterAbilityStats.GetStunDuration(controller.level));
				a_attacker.controlledPlayer.TakeDamage(CounterAbilityStats.GetDamage(controller.level), controller, a_damageType);
			}
			return;
		}
		float shieldedDamage = a_damage * shieldDamageReduction;
		if (shieldedDamage > 0f && isLocalPlayers)
		{
			MedalsManager.instance.OnShieldedDamage(shieldedDamage);
		}
		float oldHealth = health;
		health = Mathf.Max(health - (a_damage - shieldedDamage), 0f);
		healthBar.StartHealthLoss(oldHealth, health, maxHealth);
		if (health <= 0f)
		{
			OwningPlayerCallOnDeath(a_attacker.PlayerId, (byte)a_damageType, (byte)a_attacker.level);
		}
	}

	[PunRPC]
	public void RpcCounterActivate(float a_duration)
	{
		counterEndTime = Time.time + a_duration;
	}

	[PunRPC]
	public void RpcHealAbilityActivate()
	{
		healParticles.Play();
	}

	[PunRPC]
	public void RpcShieldAbilityActivate(float a_reduction, float a_duration)
	{
		shieldReduction = a_reduction;
		shieldEndTime = Time.time + a_duration;
	}

	/// <summary>
	/// Counts the kill on every client and stops the controller's charge attack. The medals are
	/// checked before the counts and the killer's level change, as MedalsManager reads the victim's
	/// and the killer's kills from before this kill.
	/// </summary>
	[PunRPC]
	protected override void RpcOnDeath(int a_killerId, byte a_damageType, byte a_killerLevel)
	{
		base.RpcOnDeath(a_killerId, a_damageType, a_killerLevel);
		controller.wasStunnedDuringLastDeath = controller.isStunned;
		ButtonChargeSkill chargeSkill = controller.mySkillTree.GetChargeSkill();
		if (chargeSkill != null)
		{
			chargeSkill.OnAttackCancelled();
		}
		Controller killer = Controller.GetById(a_killerId);
		bool killedByLocalPlayer = killer == PlayerController.localInstance;
		if (killedByLocalPlayer)
		{
			MedalsManager.instance.OnOwnPlayerKill((DamageTypes)a_damageType, controller, a_killerLevel);
		}
		MedalsManager.instance.OnAnyPlayerKill(killer);
		if (controller == PlayerController.localInstance)
		{
			MedalsManager.instance.OnDeath(killer);
		}
		killer.kills++;
		killer.killsThisLife++;
		controller.killsThisLife = 0;
		killer.level = Mathf.Min(killer.level + 1, PlayerStats.GetMaxPlayerLevel());
		if (killedByLocalPlayer)
		{
			KillCountUI.instance.UpdateKillCount(killer.kills);
		}
	}
}
