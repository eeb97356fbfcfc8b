/// <summary>
/// Names shared between scripts: PlayerPrefs keys, PlayFab player data keys and analytics event
/// and parameter names.
/// </summary>
public static class StaticStrings
{
    public static class PlayerPrefsKeys
    {
        public const string colourChoice = "colourChoice";
        public const string weaponChoice = "weaponChoice";
        public const string hatChoice = "hatChoice";
        public const string faceChoice = "faceChoice";
        public const string tailChoice = "tailChoice";
        public const string podiumChoice = "podiumChoice";
        public const string packChoice = "packChoice";
        public const string level = "level";
        public const string hasPlayedTutorial = "hasPlayedTutorial";
    }

    public static class PlayerDataKeys
    {
        public const string medals = "medals";
    }

    public static class AnalyticEvents
    {
        public const string UseSkill = "skill_use";
        /// <summary>
        /// A skill picked during a match.
        /// </summary>
        public const string UpgradeSkill = "skill_upgrade_ingame";
        /// <summary>
        /// A skill level bought in the menus.
        /// </summary>
        public const string upgradeSkill = "skill_upgrade_meta";
    }

    public static class AnalyticParameters
    {
        public const string skillType = "skill_type";
        public const string upgradeAmount = "upgrade_amount";
    }
}
