/*
 * Fills one leaderboard row from a placement, name, level and rating. Ranked rows 1 to 3 get the
 * top-three layout and colour, other ranked rows the plain layout, and unranked rows a dash. A
 * rank icon, rank name and number come from LevelIconsStats for the rating. The placement text's
 * font size is chosen from placementNumberFontSizes by its digit count, and OnClick hands the
 * stored placement to LeaderboardScreen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// For the leaderboard entries on the leaderboard, with customisable info.
/// </summary>
public class LeaderboardEntry : MonoBehaviour
{
    [Header("Placement")]
    [SerializeField] private GameObject top3Hierarchy;
    [SerializeField] private GameObject otherHierarchy;
    [SerializeField] private Text[] placementText;
    [SerializeField] private MaskableGraphic[] top3ThingsToColour;
    [SerializeField] private Color firstColour;
    [SerializeField] private Color secondColour;
    [SerializeField] private Color thirdColour;

    [Header("Other")]
    [SerializeField] private GameObject ownPlayerHierarchy;
    [SerializeField] private GameObject otherPlayerHierarchy;
    [SerializeField] private GameObject rankedHierarchy;
    [SerializeField] private GameObject unrankedHierarchy;
    [SerializeField] private Text nameText;
    [SerializeField] private Text levelText;
    [SerializeField] private Transform iconIconParent;
    [SerializeField] private Text eloText;
    [SerializeField] private Text rankNameText;
    [SerializeField] private Text rankNumberText;
    
    // A bit of a hack for making the placement number fit into its slot better.
    [SerializeField] private FontSizePerCharacters[] placementNumberFontSizes;

    /// <summary>
    /// Kept for OnClick and for the digit count in the font-size step.
    /// </summary>
    private int placement;

    public void Populate(int a_placement, bool a_isOwnPlayer, string a_name, int a_level, int a_elo, bool a_isRanked = true)
    {
        placement = a_placement;

        if (a_isRanked)
        {
            switch (placement)
            {
                case 1:
                case 2:
                case 3:
                    top3Hierarchy.SetActive(true);
                    otherHierarchy.SetActive(false);
                    break;
                default:
                    top3Hierarchy.SetActive(false);
                    otherHierarchy.SetActive(true);
                    break;
            }
            // Placements below 4 include 0 and negatives, which take the default white. Only RGB
            // is replaced; each graphic keeps its own alpha.
            if (placement < 4)
            {
                Color colour;
                switch (placement)
                {
                    case 1:
                        colour = firstColour;
                        break;
                    case 2:
                        colour = secondColour;
                        break;
                    case 3:
                        colour = thirdColour;
                        break;
                    default:
                        colour = Color.white;
                        break;
                }

                for (int i = 0; i < top3ThingsToColour.Length; i++)
                {
                    top3ThingsToColour[i].color = new Color(colour.r, colour.g, colour.b, top3ThingsToColour[i].color.a);
                }
            }

            // Every placement label gets the same number.
            for (int i = 0; i < placementText.Length; i++)
            {
                placementText[i].text = placement.ToString();
            }

            // Both rank parts are optional on ranked rows.
            if (rankedHierarchy)
            {
                rankedHierarchy.SetActive(true);
            }

            if(unrankedHierarchy)
            {
                unrankedHierarchy.SetActive(false);
            }
        }
        else
        {
            // Unranked rows always use the plain layout, with a white tint and a dash, whatever
            // the placement.
            top3Hierarchy.SetActive(false);
            otherHierarchy.SetActive(true);

            for (int i = 0; i < top3ThingsToColour.Length; i++)
            {
                top3ThingsToColour[i].color = Color.white;
            }

            for (int i = 0; i < placementText.Length; i++)
            {
                placementText[i].text = "-";
            }

            rankedHierarchy.SetActive(false);
            unrankedHierarchy.SetActive(true);
        }

        if (ownPlayerHierarchy)
        {
            ownPlayerHierarchy.SetActive(a_isOwnPlayer);
        }

        if (otherPlayerHierarchy)
        {
            otherPlayerHierarchy.SetActive(!a_isOwnPlayer);
        }

        nameText.text = a_name;
        levelText.text = a_level.ToString();
        eloText.text = a_elo.ToString();

        // The icon is chosen from the rating alone, and its particle effect is turned off in the
        // list.
        LevelIconsStats.LevelIcon levelIconStats = LevelIconsStats.GetLevelIconStatsForElo(a_elo, int.MaxValue);
        Helpers.RemoveAllChildren(iconIconParent);
        GameObject iconIcon = Instantiate(levelIconStats.icon, iconIconParent);
        iconIcon.GetComponent<IconIcon>().pfx.SetActive(false);

        rankNameText.text = levelIconStats.rankName;
        rankNumberText.text = levelIconStats.level;
        rankNameText.color = levelIconStats.textColour;
        rankNumberText.color = levelIconStats.textColour;
        
        // The first entry whose characterNumber exceeds the digit count selects the entry before
        // it. If that is the first entry, the label's current size is kept; if none exceeds it,
        // the last entry is used. With entries {1:60, 2:50, 3:40}, placement 7 stops at
        // characterNumber 2 and takes 60, while placement 123 runs to the end and takes 40.
        if (placementNumberFontSizes.Length > 0)
        {
            // Digits of the stored placement are counted even on unranked rows that show a dash.
            int numberOfChars = placement.ToString().Length;
            int fontSize = placementText[0].fontSize;
            for (int i = 0; i < placementNumberFontSizes.Length; i++)
            {
                if (numberOfChars < placementNumberFontSizes[i].characterNumber)
                {
                    if (i != 0)
                    {
                        fontSize = placementNumberFontSizes[i - 1].fontSize;
                    }
                    break;
                }
                else if (i == placementNumberFontSizes.Length - 1)
                {
                    fontSize = placementNumberFontSizes[placementNumberFontSizes.Length - 1].fontSize;
                }
            }

            for (int i = 0; i < placementText.Length; i++)
            {
                placementText[i].fontSize = fontSize;
            }
        }
    }

    public void OnClick()
    {
        // Passes the placement given to the last Populate call.
        LeaderboardScreen.instance.DisplayDetailsPanel(placement);
    }
}
