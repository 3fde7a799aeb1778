using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A band of sea between minDepth and maxDepth. FishZoneActivator wakes it once a throw reaches
/// minDepth; it then spawns its fish, and Respawn renews those that were not caught.
/// </summary>
public class FishZone : MonoBehaviour {

    public float minDepth;
    public float maxDepth;
    public GameObject[] fishPrefabs;
    public int fishCount = 10;

    private List<GameObject> spawned = new List<GameObject>();

    void Start()
    {
        SpawnFish();
    }

    public void Respawn()
    {
        foreach (GameObject fish in spawned)
        {
            if (!fish.GetComponent<FishScript>().baited)
            {
                Destroy(fish);
            }
        }
        spawned.Clear();
        SpawnFish();
    }

    private void SpawnFish()
    {
        for (int i = 0; i < fishCount; i++)
        {
            GameObject prefab = fishPrefabs[Random.Range(0, fishPrefabs.Length)];
            Vector3 position = new Vector3(Random.Range(-2f, 2f), -Random.Range(minDepth, maxDepth), 0);
            spawned.Add(Instantiate(prefab, position, transform.rotation));
        }
    }
}
