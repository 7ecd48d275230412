/*
 * Collects spawn points from this object's children on Awake, then hands out a random point that
 * has no colliders nearby.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawn : MonoBehaviour {

	public List<Transform> SpawnPoints;

    // Use this for initialization
    void Awake ()
    {
        GenerateSpawnSystem();
    }

    void GenerateSpawnSystem()
    {
        // Points assigned in the inspector are kept and children are appended, so a child also
        // listed there appears twice.
        if (SpawnPoints == null)
        {
            SpawnPoints = new List<Transform>();
        }
        foreach (Transform child in transform)
        {
            SpawnPoints.Add(child);
        }
    }

    public Transform GetRandoMSpawn()
    {

        List<Transform> FreeSpawnPoints = new List<Transform>();
        foreach (Transform spawnPoint in SpawnPoints)
        {

            // A point counts as free only if no collider lies within 0.3 units of it.
            Collider[] hitColliders = Physics.OverlapSphere(spawnPoint.transform.position, 0.3f);
            if(hitColliders.Length == 0)
            {
                FreeSpawnPoints.Add(spawnPoint);
            }
        }

        if(FreeSpawnPoints.Count > 0)
        {
            return FreeSpawnPoints[Random.Range(0, FreeSpawnPoints.Count)];
        }
        // With every point occupied it falls back to any point; with an empty list, index 0 is out
        // of range and this throws.
        Debug.LogError("Error");

        return SpawnPoints[Random.Range(0, SpawnPoints.Count)];
    }
}
