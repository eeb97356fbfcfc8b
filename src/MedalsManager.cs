/*
 * Awards in-match medals to the local player and keeps a stored tally of every medal earned. Game
 * code reports combat events through the On* handlers, which update shared counters: deaths since
 * the last kill, the last killer, the killstreak, each controller's latest kill time and recent
 * shielded hits. The handlers then pass values to CheckForMedal, which tests them against the
 * thresholds in MedalTypesStats. ReadFromPlayfab loads the static tally from tab-separated text,
 * and SyncToPlayfab adds this match's medals to it and writes it back.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using UnityEngine;

public class MedalsManager : MonoBehaviour
{
    /// <summary>
    /// Stored medal counts keyed by medal id, shared across instances; ReadFromPlayfab and
    /// SyncToPlayfab both create it if it is still null.
    /// </summary>
    static Dictionary<string, int> playfabMedals;

    /// <summary>
    /// Assigned in Awake, so it points at whichever instance woke most recently.
    /// </summary>
    public static MedalsManager instance = null;
    /// <summary>
    /// Per-medal counts for the current match, incremented by AddMedal and added into playfabMedals
    /// by SyncToPlayfab.
    /// </summary>
    internal Dictionary<string, int> medalsObtainedThisGame = new Dictionary<string, int>();

    /// <summary>
    /// The deaths since the last kill (or the match start); a kill sets it back to 0.
    /// </summary>
    int deathsWithoutKill;
    /// <summary>
    /// Set by OnDeath and cleared once a kill of that same controller has been checked for Revenge.
    /// </summary>
    Controller lastKiller;
    /// <summary>
    /// Set on the first kill by anyone, so FirstKill can only come from the match's opening kill.
    /// </summary>
    bool hasFirstKillBeenMade;

    /// <summary>
    /// Consecutive local kills; Update resets it when the local player's last kill is older than
    /// killStreakDuration.
    /// </summary>
    int killstreak;
    float killStreakDuration;
    /// <summary>
    /// The largest Value2 of any Tank entry; Update keeps shielded hits for this long so every Tank
    /// window can still see them.
    /// </summary>
    float longestShieldTimeForTank;

    /// <summary>
    /// Pairs of (Time.time of the hit, damage absorbed), appended in time order by
    /// OnShieldedDamage.
    /// </summary>
    List<KeyValuePair<float, float>> shieldedHits = new List<KeyValuePair<float, float>>();
    /// <summary>
    /// Time.time of each controller's most recent kill, written by OnAnyPlayerKill and read for
    /// Avenger and for killstreak expiry.
    /// </summary>
    Dictionary<Controller, float> lastTimeKillingPlayers = new Dictionary<Controller, float>();

    void Awake()
    {
        MedalsManager.instance = this;
    }

    void Start ()
    {
        killStreakDuration = Variables.GetFloat("KillstreakTimer");
        for (int i = 0; i < MedalTypesStats.stats.Length; i++)
        {
            if (MedalTypesStats.stats[i].MedalType == MedalTypes.Tank)
            {
                if (MedalTypesStats.stats[i].Value2 >= longestShieldTimeForTank)
                {
                    longestShieldTimeForTank = MedalTypesStats.stats[i].Value2;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the tally with the parsed text; for example, "a\t3\nb\t1\n" gives a=3 and b=1,
    /// blank lines are skipped, and null or empty text leaves the tally empty.
    /// </summary>
    public static void ReadFromPlayfab(string a_medalsData)
    {
        if (playfabMedals == null)
        {
            playfabMedals = new Dictionary<string, int>();
        }
        else
        {
            playfabMedals.Clear();
        }

        if (!string.IsNullOrEmpty(a_medalsData))
        {
            string _data = a_medalsData.Replace("\r\n", "\n"); //replace any to the new line character in windows system -  destroyed UI when tried to use it in Windows.
            string[] _medalsData = _data.Split('\n');

            for (int i = 0; i < _medalsData.Length; i++)
            {
                string _data2 = _medalsData[i].Trim();

                if (string.IsNullOrEmpty(_data2) == false)
                {
                    // The first field is the medal id and the second is parsed as its integer
                    // count.
                    string[] la_medalsData = _medalsData[i].Split('\t');

                    playfabMedals.Add(la_medalsData[0], int.Parse(la_medalsData[1]));
                }
            }
        }
    }

    Dictionary<string, string> playFabData = new Dictionary<string, string>();
    /// <summary>
    /// Merges this match's counts into the tally and saves all of it as one text block; for
    /// example, stored a=5 plus this match a=2, b=1 is written as "a\t7\nb\t1\n".
    /// </summary>
    public void SyncToPlayfab()
    {
        // The field dictionary is reused, so it is cleared first to keep the Add below from
        // meeting an existing key.
        playFabData.Clear();

        if (playfabMedals == null)
        {
            playfabMedals = new Dictionary<string, int>();
        }

        foreach (KeyValuePair<string, int> data in medalsObtainedThisGame)
        {
            if (playfabMedals.ContainsKey(data.Key))
            {
                playfabMedals[data.Key] = playfabMedals[data.Key] + data.Value;
            }
            else
            {
                playfabMedals.Add(data.Key, data.Value);
            }
        }

        string _data = string.Empty;
        foreach (KeyValuePair<string, int> data in playfabMedals)
        {
            _data = _data + data.Key + '\t' + data.Value + '\n';
        }
        playFabData.Add(StaticStrings.PlayerDataKeys.medals, _data);
        PlayfabManager.instance.SetPlayerData(playFabData);
    }

    /// <summary>
    /// Counts the medal for this match and also shows it through MedalsUI.
    /// </summary>
    void AddMedal(string a_medalId)
    {
        if (medalsObtainedThisGame.ContainsKey(a_medalId))
            medalsObtainedThisGame[a_medalId]++;
        else
            medalsObtainedThisGame.Add(a_medalId, 1);
        MedalsUI.instance.AddMedal(a_medalId);
    }

    /// <summary>
    /// Checks every stats entry of the given type, so several tiers of one medal can each be
    /// awarded; the case chosen decides how a_value1 (and a_value2) compare with the entry's
    /// thresholds.
    /// </summary>
    void CheckForMedal(MedalTypes a_type, float a_value1 = 0, float a_value2 = 0)
    {
        for (int i = 0; i < MedalTypesStats.stats.Length; i++)
        {
            if (MedalTypesStats.stats[i].MedalType == a_type)
            {
                switch (a_type)
                {
                    case MedalTypes.Revenge:
                    case MedalTypes.FirstKill:
                    case MedalTypes.DeadEye:
                    case MedalTypes.Parry:
                    case MedalTypes.KingSlayer:
                    case MedalTypes.Lance:
                    case MedalTypes.Spiketrap:
                    case MedalTypes.Bladestorm:
                    case MedalTypes.Offense:
                    case MedalTypes.Defence:
                    case MedalTypes.StunKill:
                        AddMedal(MedalTypesStats.stats[i].MedalId);
                        break;
                    case MedalTypes.Comeback:
                    case MedalTypes.BuzzKill:
                    case MedalTypes.KillMultipleWithBomb:
                    case MedalTypes.HitMultipleWithSlam:
                    case MedalTypes.GiantSlayer:
                    case MedalTypes.Vulture:
                        // Awarded when the value reaches the threshold or exceeds it.
                        if (a_value1 >= MedalTypesStats.stats[i].Value1)
                        {
                            AddMedal(MedalTypesStats.stats[i].MedalId);
                        }
                        break;
                    case MedalTypes.KillStreak:
                    case MedalTypes.KillChain:
                        // An exact match, so each tier fires once as the count passes it; for
                        // example, KillStreak entries of 3 and 5 award on the 3rd and 5th kills.
                        if (a_value1 == MedalTypesStats.stats[i].Value1)
                        {
                            AddMedal(MedalTypesStats.stats[i].MedalId);
                        }
                        break;
                    case MedalTypes.Survivor:
                    case MedalTypes.Scorpion:
                    case MedalTypes.Avenger:
                        // Lower is better here, such as a health percentage or seconds elapsed.
                        if (a_value1 <= MedalTypesStats.stats[i].Value1)
                        {
                            AddMedal(MedalTypesStats.stats[i].MedalId);
                        }
                        break;
                    case MedalTypes.Medic:
                    case MedalTypes.Tank:
                        // For Medic, a_value1 is the new health percentage and must reach Value1,
                        // while a_value2 is the old one and must not exceed Value2.
                        if (a_value1 >= MedalTypesStats.stats[i].Value1 && a_value2 <= MedalTypesStats.stats[i].Value2)
                        {
                            AddMedal(MedalTypesStats.stats[i].MedalId);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Runs every kill-related check for a kill made by the local player; Comeback must be read
    /// before deathsWithoutKill is reset.
    /// </summary>
    public void OnOwnPlayerKill(Player.DamageTypes a_damageType, Controller a_victim, byte a_levelAtTimeOfKill)
    {
        Player _player = PlayerController.localInstance.controlledPlayer;

        switch (a_damageType)
        {
            case Player.DamageTypes.SpikeAttack:
                CheckForMedal(MedalTypes.Spiketrap);
                break;
            case Player.DamageTypes.ReachAttack:
                CheckForMedal(MedalTypes.Lance);
                break;
            case Player.DamageTypes.SpinAttack:
                CheckForMedal(MedalTypes.Bladestorm);
                break;
            case Player.DamageTypes.Fireball:
                CheckForMedal(MedalTypes.DeadEye);
                break;
        }
        
        CheckForMedal(MedalTypes.Comeback, deathsWithoutKill);
        deathsWithoutKill = 0;

        if (lastKiller != null && lastKiller == a_victim)
        {
            CheckForMedal(MedalTypes.Revenge);
            lastKiller = null;
        }

        if (_player)
            CheckForMedal(MedalTypes.Survivor, _player.health / _player.maxHealth * 100);

        // Incremented before the check, so the first kill is checked as a streak of 1.
        killstreak++;
        CheckForMedal(MedalTypes.KillStreak, killstreak);
        CheckForMedal(MedalTypes.BuzzKill, a_victim.killsThisLife);
        CheckForMedal(MedalTypes.KillChain, PlayerController.localInstance.killsThisLife + 1);

        // A copy sorted by kills, highest first; KingSlayer needs the victim to be the sole
        // leader, so kills of 7 and 5 award it for killing the 7, but 7 and 7 do not.
        List<Controller> _controllers = new List<Controller>();
        _controllers.InsertRange(0, Controller.instances);
        _controllers.Sort(delegate(Controller x, Controller y)
        {
            return y.kills.CompareTo(x.kills);
        });
        if (_controllers.Count > 1)
            if (_controllers[0].kills != _controllers[1].kills)
                if (a_victim == _controllers[0])
                    CheckForMedal(MedalTypes.KingSlayer);

        if (Flag.playerHoldingFlag && Flag.playerHoldingFlag.controller == a_victim)
            CheckForMedal(MedalTypes.Offense);

        if (Flag.playerHoldingFlag && Flag.playerHoldingFlag.controller == PlayerController.localInstance)
            CheckForMedal(MedalTypes.Defence);

        int _victimLevel = a_victim.level;
        // The level gap goes to GiantSlayer or Vulture; for example, a victim at level 6 killed at
        // level 4 checks GiantSlayer with 2, and equal levels check neither.
        if (_victimLevel > a_levelAtTimeOfKill)
        {
            CheckForMedal(MedalTypes.GiantSlayer, _victimLevel - a_levelAtTimeOfKill);
        }
        else if (a_levelAtTimeOfKill > _victimLevel)
        {
            CheckForMedal(MedalTypes.Vulture, a_levelAtTimeOfKill - _victimLevel);
        }

        if (a_victim.wasStunnedDuringLastDeath)
        {
            CheckForMedal(MedalTypes.StunKill);
        }

        // Avenger receives the seconds since the victim last killed someone, and only in team
        // modes.
        if(lastTimeKillingPlayers.ContainsKey(a_victim) && GameModeManager.instance.teamsEnabled)
        {
            CheckForMedal(MedalTypes.Avenger, Time.time - lastTimeKillingPlayers[a_victim]);
        }
    }

    void Update()
    {
        // This lookup needs OnAnyPlayerKill to have recorded the local controller whenever
        // killstreak is above zero.
        if (killstreak > 0 && Time.time - lastTimeKillingPlayers[PlayerController.localInstance] > killStreakDuration)
        {
            killstreak = 0;
        }

        for (int i = 0; i < shieldedHits.Count; i++)
        {
            if (shieldedHits[i].Key < Time.time - longestShieldTimeForTank)
            {
                shieldedHits.RemoveAt(i);
                // Steps back after a removal so that the element shifted into slot i is not
                // skipped.
                i--;
            }
        }
    }

    /// <summary>
    /// Reports kills by every controller; the kill times recorded here drive Avenger and killstreak
    /// expiry.
    /// </summary>
    public void OnAnyPlayerKill(Controller a_killer) 
    {
        if (a_killer.isMine && !a_killer.isBot && !hasFirstKillBeenMade)
        {
            CheckForMedal(MedalTypes.FirstKill);
        }
        hasFirstKillBeenMade = true;

        if (lastTimeKillingPlayers.ContainsKey(a_killer))
        {
            lastTimeKillingPlayers[a_killer] = Time.time;
        }
        else
        {
            lastTimeKillingPlayers.Add(a_killer, Time.time);
        }
    }

    public void OnBombKills(byte a_kills) 
    {
        CheckForMedal(MedalTypes.KillMultipleWithBomb, a_kills);
    }

    /// <summary>
    /// Counts the death toward Comeback and remembers the killer for Revenge.
    /// </summary>
    public void OnDeath(Controller a_killer) 
    {
        deathsWithoutKill++;
        lastKiller = a_killer;
    }

    public void OnHook(Player a_hookedPlayer) 
    {
        // Scorpion compares the hooked player's health percentage, where lower is better.
        CheckForMedal(MedalTypes.Scorpion, a_hookedPlayer.health / a_hookedPlayer.maxHealth * 100);
    }

    /// <summary>
    /// Logs the hit, then for each Tank entry sums damage from the newest hit backward while hits
    /// are within Value2 seconds; for example, with Value1 100 and Value2 3, hits of 60 at t=10 and
    /// 50 at t=12 sum to 110 and award it.
    /// </summary>
    public void OnShieldedDamage(float a_damage)
    {
        shieldedHits.Add(new KeyValuePair<float, float>(Time.time, a_damage));
        for (int i = 0; i < MedalTypesStats.stats.Length; i++)
        {
            if (MedalTypesStats.stats[i].MedalType == MedalTypes.Tank)
            {
                float _accumulatedHits = 0;
                for (int j = shieldedHits.Count - 1; j >= 0; j--)
                {
                    if (shieldedHits[j].Key < Time.time - MedalTypesStats.stats[i].Value2)
                    {
                        break;
                    }
                    _accumulatedHits += shieldedHits[j].Value;
                    if (_accumulatedHits > MedalTypesStats.stats[i].Value1)
                    {
                        // Clearing the log means the same hits cannot count toward another Tank
                        // award.
                        shieldedHits.Clear();
                        AddMedal(MedalTypesStats.stats[i].MedalId);
                        break;
                    }
                }
            }
        }
    }

    public void OnSlam(int a_playersHit) 
    {
        CheckForMedal(MedalTypes.HitMultipleWithSlam, a_playersHit);
    }

    public void OnCounter() 
    {
        CheckForMedal(MedalTypes.Parry);
    }

    public void OnHeal(float a_oldHealthPercent, float a_newHealthPercent) 
    {
        // Fractions become percentages before the Medic check; the new value is passed first and
        // the old value second.
        CheckForMedal(MedalTypes.Medic, a_newHealthPercent * 100, a_oldHealthPercent * 100);
    }

}
