/*
 * Loads bot difficulty profiles from the title data held by PlayfabManager and chooses the one
 * whose Elo rating is nearest the local player's. ReadTitleData must run first. It finds each
 * distinct "BotControllerStats" key prefix, parses that prefix's data into a
 * SingleDifficultyBotControllerStats, and keeps the shared static list sorted by ascending rating.
 * The profile constructor reads one value per line and relies on the lines arriving in CSVColumns
 * order. GetBotStats clamps to the lowest or highest profile, or else scans the sorted list for
 * the closest rating, passing over negative-rated profiles unless a tutorial is running.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class BotControllerStats
{
    /// <summary>
    /// Each member's value is the index of a non-empty data line after splitting, so the member
    /// order must match the line order of the title data; inserting a member shifts every later
    /// row.
    /// </summary>
    private enum CSVColumns
    {
        EloRating=0, //first digit is negative when it's the tutorial bot
        ProfileLevel,
        FleePriority,
        AttackPriority,
        PickupPriority,
        DetectionDistance,
        /// <summary>
        /// Index of the row stored in minHealthDifferenceToFlee; the constructor pairs this member
        /// with that field even though the names differ.
        /// </summary>
        MinHealthDistanceToFlee,
        MaxHealthDistanceToFlee,
        HealthDetectionInaccuracy,
        GroupCheckRadius,
        GroupCheckNumber,
        TimeStuckInWallBeforeMovingAway,
        TargetUpdatesToSkipAfterBeingStuckInWall,
        MinDelayBeforeAttack,
        MaxDelayBeforeAttack,
        MaxHealthPercentToUseHeal,
        MaxRangeToUseShield,
        MaxRangeToUseCounter,
        MaxRangeToUseDash,
        MaxRangeToUseSlam,
        MaxRangeToUseFireball,
        MaxRangeToUseHook,
        MinDotAngleToUseFireball,
        MinDotAngleToUseHook,
        MaxHealthPercentToUseHealthPickup,
        MinRangeToUseBomb,
        MaxRangeToUseBomb,
        MinDotAngleToUseBomb,
        OnKillEmoteChance,
        OnDeathEmoteChance,
        PlayerStatsIndex,
        EloCosmeticVariance,
        /// <summary>
        /// Index of the row stored in profileLevelCosmeticVariance.
        /// </summary>
        ProfileLevelVariance,
        GrassLoseTargetChance,
        TimeAfterDeathWallDamageToFocusCenter,
    }
    /// <summary>
    /// One difficulty profile, holding the tuning values parsed from one title data entry; its
    /// fields are public and are set here only by the constructor.
    /// </summary>
    public class SingleDifficultyBotControllerStats
    {
        /// <summary>
        /// Sort key in ReadTitleData and the value GetBotStats measures distances against.
        /// </summary>
        public int eloRating;
        public int profileLevel;
        public float fleePriority;
        public float attackPriority;
        public float pickupPriority;
        public float detectionDistance;
        public float minHealthDifferenceToFlee;
        public float maxHealthDifferenceToFlee;
        public float healthDetectionInaccuracy;
        public float groupCheckRadius;
        public int groupCheckNumber;
        public float timeStuckInWallBeforeMovingAway;
        public int targetUpdatesToSkipAfterBeingStuckInWall;
        public float minDelayBeforeAttack;
        public float maxDelayBeforeAttack;
        public float maxHealthPercentToUseHeal;
        public float maxRangeToUseShield;
        public float maxRangeToUseCounter;
        public float maxRangeToUseDash;
        public float maxRangeToUseSlam;
        public float maxRangeToUseFireball;
        public float maxRangeToUseHook;
        public float minDotAngleToUseFireball;
        public float minDotAngleToUseHook;
        public float maxHealthPercentToUseHealthPickup;
        public float minRangeToUseBomb;
        public float maxRangeToUseBomb;
        public float minDotAngleToUseBomb;
        public float onKillEmoteChance;
        public float onDeathEmoteChance;
        public int playerStatsIndex;
        public int eloCosmeticVariance;
        public int profileLevelCosmeticVariance;
        public float grassLoseTargetChance;
        public float timeAfterDeathWallDamageToFocusCenter;

        /// <summary>
        /// Expects one row per CSVColumns member, each a tab-separated line whose second field is
        /// the value, so a row "x\t0.5" yields "0.5" and the first field is ignored. Rows past the
        /// last member are ignored, too few rows throws IndexOutOfRangeException, and an unparsable
        /// value throws FormatException.
        /// </summary>
        public SingleDifficultyBotControllerStats(string a_data)
        {
            // Normalising CRLF first leaves no trailing '\r' on the values, and RemoveEmptyEntries
            // drops blank lines so that they do not shift the row indices.
            string[] lines = a_data.Replace("\r\n", "\n").Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++)
            {
                // A line with no tab has only one field, so index 1 is out of range and throws.
                lines[i] = lines[i].Split(new char[] { '\t' })[1];
            }

            // Title data is written with '.' decimals, so it is read the same on every machine,
            // whatever its culture.
            eloRating = int.Parse(lines[(int)CSVColumns.EloRating], CultureInfo.InvariantCulture);
            profileLevel = int.Parse(lines[(int)CSVColumns.ProfileLevel], CultureInfo.InvariantCulture);
            fleePriority = float.Parse(lines[(int)CSVColumns.FleePriority], CultureInfo.InvariantCulture);
            attackPriority = float.Parse(lines[(int)CSVColumns.AttackPriority], CultureInfo.InvariantCulture);
            pickupPriority = float.Parse(lines[(int)CSVColumns.PickupPriority], CultureInfo.InvariantCulture);
            detectionDistance = float.Parse(lines[(int)CSVColumns.DetectionDistance], CultureInfo.InvariantCulture);
            minHealthDifferenceToFlee = float.Parse(lines[(int)CSVColumns.MinHealthDistanceToFlee], CultureInfo.InvariantCulture);
            maxHealthDifferenceToFlee = float.Parse(lines[(int)CSVColumns.MaxHealthDistanceToFlee], CultureInfo.InvariantCulture);
            healthDetectionInaccuracy = float.Parse(lines[(int)CSVColumns.HealthDetectionInaccuracy], CultureInfo.InvariantCulture);
            groupCheckRadius = float.Parse(lines[(int)CSVColumns.GroupCheckRadius], CultureInfo.InvariantCulture);
            groupCheckNumber = int.Parse(lines[(int)CSVColumns.GroupCheckNumber], CultureInfo.InvariantCulture);
            timeStuckInWallBeforeMovingAway = float.Parse(lines[(int)CSVColumns.TimeStuckInWallBeforeMovingAway], CultureInfo.InvariantCulture);
            targetUpdatesToSkipAfterBeingStuckInWall = int.Parse(lines[(int)CSVColumns.TargetUpdatesToSkipAfterBeingStuckInWall], CultureInfo.InvariantCulture);
            minDelayBeforeAttack = float.Parse(lines[(int)CSVColumns.MinDelayBeforeAttack], CultureInfo.InvariantCulture);
            maxDelayBeforeAttack = float.Parse(lines[(int)CSVColumns.MaxDelayBeforeAttack], CultureInfo.InvariantCulture);
            maxHealthPercentToUseHeal = float.Parse(lines[(int)CSVColumns.MaxHealthPercentToUseHeal], CultureInfo.InvariantCulture);
            maxRangeToUseShield = float.Parse(lines[(int)CSVColumns.MaxRangeToUseShield], CultureInfo.InvariantCulture);
            maxRangeToUseCounter = float.Parse(lines[(int)CSVColumns.MaxRangeToUseCounter], CultureInfo.InvariantCulture);
            maxRangeToUseDash = float.Parse(lines[(int)CSVColumns.MaxRangeToUseDash], CultureInfo.InvariantCulture);
            maxRangeToUseSlam = float.Parse(lines[(int)CSVColumns.MaxRangeToUseSlam], CultureInfo.InvariantCulture);
            maxRangeToUseFireball = float.Parse(lines[(int)CSVColumns.MaxRangeToUseFireball], CultureInfo.InvariantCulture);
            maxRangeToUseHook = float.Parse(lines[(int)CSVColumns.MaxRangeToUseHook], CultureInfo.InvariantCulture);
            minDotAngleToUseFireball = float.Parse(lines[(int)CSVColumns.MinDotAngleToUseFireball], CultureInfo.InvariantCulture);
            minDotAngleToUseHook = float.Parse(lines[(int)CSVColumns.MinDotAngleToUseHook], CultureInfo.InvariantCulture);
            maxHealthPercentToUseHealthPickup = float.Parse(lines[(int)CSVColumns.MaxHealthPercentToUseHealthPickup], CultureInfo.InvariantCulture);
            minRangeToUseBomb = float.Parse(lines[(int)CSVColumns.MinRangeToUseBomb], CultureInfo.InvariantCulture);
            maxRangeToUseBomb = float.Parse(lines[(int)CSVColumns.MaxRangeToUseBomb], CultureInfo.InvariantCulture);
            minDotAngleToUseBomb = float.Parse(lines[(int)CSVColumns.MinDotAngleToUseBomb], CultureInfo.InvariantCulture);
            onKillEmoteChance = float.Parse(lines[(int)CSVColumns.OnKillEmoteChance], CultureInfo.InvariantCulture);
            onDeathEmoteChance = float.Parse(lines[(int)CSVColumns.OnDeathEmoteChance], CultureInfo.InvariantCulture);
            playerStatsIndex = int.Parse(lines[(int)CSVColumns.PlayerStatsIndex], CultureInfo.InvariantCulture);
            eloCosmeticVariance = int.Parse(lines[(int)CSVColumns.EloCosmeticVariance], CultureInfo.InvariantCulture);
            profileLevelCosmeticVariance = int.Parse(lines[(int)CSVColumns.ProfileLevelVariance], CultureInfo.InvariantCulture);
            grassLoseTargetChance = float.Parse(lines[(int)CSVColumns.GrassLoseTargetChance], CultureInfo.InvariantCulture);
            timeAfterDeathWallDamageToFocusCenter = float.Parse(lines[(int)CSVColumns.TimeAfterDeathWallDamageToFocusCenter], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Shared by all callers and filled by ReadTitleData, which keeps it in ascending eloRating
    /// order; GetBotStats relies on that order for its clamping and early exit.
    /// </summary>
    static List<SingleDifficultyBotControllerStats> botStats = new List<SingleDifficultyBotControllerStats>();

    /// <summary>
    /// The list is not cleared here, so each call appends to whatever earlier calls loaded.
    /// </summary>
    public static void ReadTitleData()
    {
        List<string> prefixes = new List<string>();

        foreach (KeyValuePair<string, string> keyDataPair in PlayfabManager.instance.storedTitleData_Hide)
        {
            if (keyDataPair.Key.StartsWith("BotControllerStats"))
            {
                // Only the part before the first underscore is kept, so the keys
                // "BotControllerStatsA_1" and "BotControllerStatsA_2" both give the prefix
                // "BotControllerStatsA".
                string[] keySplits = keyDataPair.Key.Split(new char[] { '_' });

                // The first key seen for a prefix triggers the load, and later keys with the same
                // prefix within this call are skipped, so each prefix gives one profile.
                if (!prefixes.Contains(keySplits[0]))
                {
                    prefixes.Add(keySplits[0]);
                    // The data is fetched by prefix through GetCorrectVersionData, not taken from
                    // this pair's value.
                    botStats.Add(new SingleDifficultyBotControllerStats(PlayfabManager.instance.GetCorrectVersionData(keySplits[0], null)));
                }
            }
        }
        // Sorting ascending puts negative-rated profiles at the front, which lets GetBotStats
        // reach botStats[0] for the tutorial target.
        botStats.Sort((SingleDifficultyBotControllerStats bot1, SingleDifficultyBotControllerStats bot2) => { return bot1.eloRating.CompareTo(bot2.eloRating); });
    }

    /// <summary>
    /// Requires ReadTitleData to have loaded at least one profile; with an empty list the
    /// botStats[0] access throws ArgumentOutOfRangeException.
    /// </summary>
    public static SingleDifficultyBotControllerStats GetBotStats()
    {
        int botEloToFind = PlayerController.localInstance.eloRating;
        if (GameModeManager.instance.inTutorial)
        {
            // Any target below every stored rating takes the early return to botStats[0], the
            // lowest-rated profile after sorting.
            botEloToFind = -9000; //get the first tutorial bot profile
        }

        // Targets outside the loaded range get the nearest end profile directly, without passing
        // through the negative-rating filter below.
        if (botEloToFind < botStats[0].eloRating)
        {
            return botStats[0];
        }

        if (botEloToFind > botStats[botStats.Count - 1].eloRating)
        {
            return botStats[botStats.Count - 1];
        }

        // Starting at int.MaxValue makes the first profile that is not skipped always become the
        // best so far.
        int disToBestBotConfig = int.MaxValue;
        SingleDifficultyBotControllerStats closestBotConfig = null;

        for (int i = 0; i < botStats.Count; i++)
        {
            // Outside a tutorial, a negative-rated profile is never chosen by the scan, even when
            // it is nearest.
            if (botStats[i].eloRating < 0 && !GameModeManager.instance.inTutorial) {
                continue;
            }

            // Example: with ratings 1000, 1200 and 1400 and a target of 1150, the distances are
            // 150 and then 50, so 1200 becomes the best.
            int tempEloDis = Mathf.Abs(botStats[i].eloRating - botEloToFind);
            // On equal distances the strict comparison keeps the earlier, lower-rated profile and
            // goes on, so a profile sharing a rating does not end the scan. For example, a target of
            // 1100 between 1000 and 1200 picks 1000.
            if (tempEloDis < disToBestBotConfig)
            {
                disToBestBotConfig = tempEloDis;
                closestBotConfig = botStats[i];
            }
            else if (tempEloDis > disToBestBotConfig) //since the elo configs are sorted, and we are sure the closestbot is found, return the closestBotConfig
            {
                // Continuing the example, 1400 is 250 away, which is more than 50, so the scan
                // stops; in a list sorted by rating, distances only grow once the closest profile
                // is passed.
                break;
            }
        }

        // This is null only when every profile inside the range was skipped as negative-rated.
        return closestBotConfig;
    }
}
