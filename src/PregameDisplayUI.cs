using UnityEngine;

/// <summary>
/// Holds the podium data of the pregame display, which InviteDisplayUI shows the ready room with.
/// </summary>
public static class PregameDisplayUI
{
    [System.Serializable]
    public class PodiumData
    {
        public SpawnObjectOnCreate playerBlobSpawner;
        public ArtContainer playerBlob;
        public GameObject onLandPFX;
        public GameObject onSpawnPFX;
        public Transform podiumPFXParent;
        public Transform podiumParent;
        public GameObject podiumPFX;
    }
}
