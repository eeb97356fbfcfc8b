using UnityEngine;

/// <summary>
/// Spawns its prefab under itself when created, once; later callers get the same object.
/// </summary>
public class SpawnObjectOnCreate : MonoBehaviour
{
    [SerializeField] private GameObject prefab;

    private GameObject spawnedObject;

    private void Awake()
    {
        GetSpawnedObjectOrSpawnIfNotYetSpawned();
    }

    /// <summary>
    /// Other scripts may ask from their own Awake, before this one has run.
    /// </summary>
    public GameObject GetSpawnedObjectOrSpawnIfNotYetSpawned()
    {
        if (!spawnedObject)
        {
            spawnedObject = Instantiate(prefab, transform);
        }
        return spawnedObject;
    }
}
