/*
 * Spawns a random prefab at this object's position every TimeToSpawn seconds, then moves the
 * spawned objects and destroys those that drift too far away. FixedUpdate runs spawning, moving
 * and removal in that order, and all three work on the SpawnedPrefabs list that Start creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarSpawner_Controller : MonoBehaviour
{
    [Header("Car assets:")]
    public GameObject[] PrefabsToSpawn;
    public float SpawnedMovementSpeed;
    public Vector3 DirectionToMove;

    [Header("Spawn variables:")]
    public float TimeToSpawn;
    private float CurrentTimeToSpawnCounter;
    public Vector3 RotationOfPrefabOnSpawn;

    [Header("Destroy variables:")]
    public float DistanceToDestroySpawned;

    private List<GameObject> SpawnedPrefabs;

    void Start()
    {
        SpawnedPrefabs = new List<GameObject>();
    }

    private void FixedUpdate()
    {
        Spawner();
        MoveSpawnedItems();
        DestroySpawnedItems();
    }

    private void Spawner()
    {
        if(CurrentTimeToSpawnCounter < TimeToSpawn)
        {
            // Time.deltaTime inside FixedUpdate gives the fixed step, so a 0.02 s step with
            // TimeToSpawn 1 spawns roughly every 50 steps.
            CurrentTimeToSpawnCounter += Time.deltaTime;
            return;
        }
        CurrentTimeToSpawnCounter = 0;
        GameObject PrefabToSpawn = Instantiate(PrefabsToSpawn[Random.Range(0,PrefabsToSpawn.Length)],this.transform.position,Quaternion.Euler(RotationOfPrefabOnSpawn));
        SpawnedPrefabs.Add(PrefabToSpawn);
    }

    private void MoveSpawnedItems()
    {
        foreach (GameObject Spawned in SpawnedPrefabs)
        {
            // Translate defaults to the object's local space, so RotationOfPrefabOnSpawn also
            // turns the direction of travel.
            Spawned.transform.Translate(DirectionToMove * SpawnedMovementSpeed * Time.deltaTime);
        }
    }

    private void DestroySpawnedItems()
    {
        for(int i=0; i < SpawnedPrefabs.Count; i++)
        {
            if(Vector3.Distance(this.transform.position, SpawnedPrefabs[i].transform.position) > DistanceToDestroySpawned)
            {
                GameObject SpawnedObj = SpawnedPrefabs[i];
                SpawnedPrefabs.Remove(SpawnedObj);
                Destroy(SpawnedObj);
                // Returning after one removal destroys at most one object per step and stops the
                // loop from indexing a list that has just shrunk.
                return;
            }
        }
    }
}
