using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the leaderboard rows and shows the details of the row clicked.
/// </summary>
public class LeaderboardScreen : MonoBehaviour
{
    public static LeaderboardScreen instance;

    /// <summary>
    /// What one player's row and details show; the cosmetics and abilities are indices as
    /// LeaderboardDetailsEntry.DetailedPopulate takes them.
    /// </summary>
    [System.Serializable]
    public class LeaderboardEntryData
    {
        public string playFabId;
        public string name;
        public int level;
        public int elo;
        public int ability1;
        public int ability2;
        public int colour;
        public int hat;
        public int face;
        public int weapon;
        public int tail;
        public int podium;
    }

    [SerializeField] private Transform entriesParent;
    [SerializeField] private GameObject entryPrefab;
    [SerializeField] private GameObject detailsPanel;
    [SerializeField] private LeaderboardDetailsEntry detailsEntry;

    /// <summary>
    /// In placement order: index 0 is first place.
    /// </summary>
    private List<LeaderboardEntryData> entries;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Replaces the rows with one per entry, placed in list order.
    /// </summary>
    public void Populate(List<LeaderboardEntryData> a_entries)
    {
        entries = a_entries;
        Helpers.RemoveAllChildren(entriesParent);
        for (int i = 0; i < entries.Count; i++)
        {
            LeaderboardEntryData data = entries[i];
            LeaderboardEntry entry = Instantiate(entryPrefab, entriesParent).GetComponent<LeaderboardEntry>();
            entry.Populate(i + 1, data.playFabId == PlayfabManager.instance.UserID, data.name, data.level, data.elo);
        }
    }

    public void DisplayDetailsPanel(int a_placement)
    {
        LeaderboardEntryData data = entries[a_placement - 1];
        detailsPanel.SetActive(true);
        detailsEntry.DetailedPopulate(a_placement, data.name, data.level, data.elo, data.ability1, data.ability2, data.colour, data.hat, data.face, data.weapon, data.tail, data.podium);
    }
}
