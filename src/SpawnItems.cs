/*
 * Every 15 seconds, starting at once, instantiates the first ten Blocks prefabs, each at a
 * randomly chosen spawn point. It also keeps one collectible in play by spawning Collectibles[0]
 * whenever PlayerDeath.isSpawned is false.
 */
using UnityEngine;

public class SpawnItems : MonoBehaviour
{
    public Transform[] SpawnPoints;
    public GameObject[] Blocks;
    public Transform[] ObjectSpawnPoints;
    public GameObject[] Collectibles;

    GameObject thePlayer;
    PlayerDeath deathScript;

    
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Spawn", 0, 15);

        thePlayer = GameObject.Find("ThePlayer");
        deathScript = thePlayer.GetComponent<PlayerDeath>();
    }

    // Update is called once per frame
    void Update()
    {
        if (deathScript.isSpawned == false)
        {
            ObjectSpawn();
        }
    }

    void Spawn()
    {
        // Uses Blocks indices 0 to 9, so Blocks needs at least ten entries; spawn points may
        // repeat.
        for (int i = 0; i < 10; i++)
        {
            int randomPosition = Random.Range(0, SpawnPoints.Length);

            Instantiate(Blocks[i], SpawnPoints[randomPosition].position, Quaternion.identity);
        }
    }

    void ObjectSpawn()
    {
        for (int i = 0; i < 1; i++)
        {
            int randomPosition = Random.Range(0, ObjectSpawnPoints.Length);

            Instantiate(Collectibles[i], ObjectSpawnPoints[randomPosition].position, Quaternion.identity);
            // Setting this stops Update from spawning again until a pickup clears it.
            deathScript.isSpawned = true;
        }
    }
}
