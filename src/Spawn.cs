/*
 * Spawns one random enemy at a random spawner at 1 second and then every 12 seconds.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    float timeTillNextSpawn = 1f;
    float timetoAdd = 12f;
    [SerializeField] private Transform[] spawners;
    [SerializeField] private GameObject[] enemies;
    void Update()
    {
        // Random.Range excludes its upper bound, so only enemies 0 to 4 and spawners 0 to 3 are
        // chosen.
        int random=Random.Range(0,5);
        if(Time.time>timeTillNextSpawn)
        {
            timeTillNextSpawn += timetoAdd;
            Instantiate(enemies[random], spawners[Random.Range(0, 4)].position, Quaternion.identity);
        }
    }
}
