/*
 * Creates one prefab, picked by index from spawnPrefabs, at the position and rotation of the spawn
 * point picked by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoSingleton<SpawnManager>
{
    public List<Transform> spawnPoint = new List<Transform>();  
    public List<GameObject> spawnPrefabs = new List<GameObject>(); 

    public void Spawn(int spawnPrefabIndex, int spawnPointIndex)
    {
        // An index outside either list throws ArgumentOutOfRangeException.
        Instantiate(spawnPrefabs[spawnPrefabIndex],
                    spawnPoint[spawnPointIndex].position,
                    spawnPoint[spawnPointIndex].rotation);
    }
}
