/*
 * Drives the game's waves: a coroutine plays each WaveData in list order and announces it to the
 * wave UI and music objects. It then either spawns the wave's batches with delays or, for a boss
 * wave, spawns the meteor and waits until it is gone. Once the preset list is used up,
 * GenerateRandomWave appends a built wave and the same coroutine plays it, so waves continue
 * without end. Difficulty lives in fields that both paths change: enemies per batch, batches per
 * wave and boss health. A batch that carries a power-up hands it to TypingManager as a word to
 * type.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// none is the first member (value 0), so a batch whose power-up is never set counts as having none
/// and SpawnSetBatch skips it.
/// </summary>
public enum powerUp { none, freeze, cowbell, pierce, boardWipe}

public enum spawnBatch { close, medium, far};

public class WaveManager : MonoBehaviour
{
    //Variables for dynamic wave incrementation
    public List<WaveData> waveData = new List<WaveData>();
    public List<string> conditionalWaveText = new List<string>();
    int waveTextNum = 0;
    string currentWaveUIText;
    /// <summary>
    /// Together with maxRandEnemyPerBatch, this sets an inclusive range of enemies per generated
    /// batch; with 2 and 4, a batch gets 2, 3 or 4.
    /// </summary>
    public int minRandEnemyPerBatch = 2;
    public int maxRandEnemyPerBatch = 4;
    /// <summary>
    /// Batch count for each generated wave; it grows by one each time a boss wave finishes.
    /// </summary>
    public int batchesPerRandWave = 4;
    /// <summary>
    /// Each generated enemy has a 1 in (value + 1) chance of being a sapping enemy; 12 gives 1 in
    /// 13, with at most one per batch.
    /// </summary>
    public int sappingEnemyProbability = 12;

    //Variables for prefab channeling
    public GameObject basicEnemy;
    public GameObject fastEnemy;
    public GameObject bigEnemy;
    public GameObject sappingEnemy;

    public GameObject bossEnemy;
    /// <summary>
    /// This same asset becomes every tenth generated wave, and its first enemy must be bossEnemy
    /// for SpawnSetWave to take the boss path.
    /// </summary>
    public WaveData bossWave;
    /// <summary>
    /// Sent to the meteor through a SetHealth event; it goes up by one for each boss wave that is
    /// generated.
    /// </summary>
    public int bossHealth;

    public GameObject freezePowerUp;
    public GameObject ammoPowerUp;
    public GameObject cowBellPowerUp;

    GameObject WaveUI;
    GameObject SoundManager;
    /// <summary>
    /// Overwritten in Start with the component found by tag, so any value set in the inspector is
    /// replaced.
    /// </summary>
    public TypingManager typingManager;

    //Variables for spawn channeling
    public int powerUpSpawnOffset;
    /// <summary>
    /// SpawnEnemy rolls 0 to weight-1: the top value spawns at the left edge, the next at the right
    /// edge, and every other value at the top. With 4, that is 1/4 left, 1/4 right and 1/2 top.
    /// </summary>
    public int spawnZoneWeight;
    /// <summary>
    /// The top roll gives a fast enemy, the next a big one, and the rest basic. With 5, that is 1/5
    /// fast, 1/5 big and 3/5 basic.
    /// </summary>
    public int enemyTypeWeight;
    /// <summary>
    /// The four highest rolls map to pierce, cowbell, freeze and boardWipe; any lower roll gives no
    /// power-up.
    /// </summary>
    public int powerUpWeight;

    //Local Variables
    int currentWaveNum = 0;

    /// <summary>
    /// Sent with the wave number so the UI knows whether banner text follows for this wave.
    /// </summary>
    bool isConditionalUpdate = false;

    public float timeBetweenBatches;
    public float timeBetweenWaves;
    public float timeAfterUIFlash;

    /// <summary>
    /// The lookups must come before the coroutine starts, because SpawnSetWave fires events on
    /// WaveUI and SoundManager before its first yield.
    /// </summary>
    void Start()
    {
        WaveUI = GameObject.FindGameObjectWithTag("WaveUI");
        SoundManager = GameObject.FindGameObjectWithTag("BGM");
        typingManager = GameObject.FindGameObjectWithTag("TypingManager").GetComponent<TypingManager>();
        // Needs at least one entry in waveData, since the first wave is read by index 0.
        StartCoroutine("SpawnSetWave");
    }

    void Update() 
    {
    }

    //Code for spawning set waves with set powerups
    public void OldSpawnSetWave(int numBasicEnemies, int numFastEnemies, int numBigEnemies, bool isBossWave, int powerUps)
    {
        for (int i = 0; i < numBasicEnemies; i++)
        {
            // Integer Random.Range excludes its upper bound, so x is a whole number from -10 to 9;
            // the float y falls between 8.6 and 13.
            Instantiate(basicEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), basicEnemy.transform.rotation);
        }

        for (int i = 0; i < numFastEnemies; i++)
        {
            Instantiate(fastEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), fastEnemy.transform.rotation);
        }

        for (int i = 0; i < numBigEnemies; i++)
        {
            Instantiate(bigEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), bigEnemy.transform.rotation);
        }

        if (isBossWave == true)
        {
            // The boss appears at the prefab's own stored position rather than at a random one.
            Instantiate(bossEnemy, bossEnemy.transform.position, bossEnemy.transform.rotation);
        }

        for (int i = 0; i < powerUps; i++)
        {
            // Picks 0, 1 or 2, one value for each of the three power-up prefabs.
            int randType = Random.Range(0, 3);

            Vector3 randomSpawn;

            // A coin flip places the power-up on the right (x 10 to 20) or the left (x -20 to
            // -10), at a fixed height of 6.
            if (Random.Range(0, 2) == 0)
            {
                randomSpawn = new Vector3(Random.Range(10f, 20f), 6, 0);
            }
            else
            {
                randomSpawn = new Vector3(Random.Range(-20f, -10f), 6, 0);
            }

            if (randType == 0)
            {
                Instantiate(freezePowerUp, randomSpawn, freezePowerUp.transform.rotation);
            }
            else if (randType == 1)
            {
                Instantiate(ammoPowerUp, randomSpawn, ammoPowerUp.transform.rotation);
            }
            else if (randType == 2)
            {
                Instantiate(cowBellPowerUp, randomSpawn, cowBellPowerUp.transform.rotation);
            }
        }
    }

    //Code for spawning random waves with set powerups
    public void OldSpawnRandomWave(int numEnemies, bool isBossWave, int powerUps)
    {
        for (int i = 0; i < numEnemies; i++)
        {
            // Each enemy is equally likely to be basic, fast or big.
            int randType = Random.Range(0, 3);
            if (randType == 0)
            {
                Instantiate(basicEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), basicEnemy.transform.rotation);
            }
            else if (randType == 1)
            {
                Instantiate(fastEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), fastEnemy.transform.rotation);
            }
            else if (randType == 2)
            {
                Instantiate(bigEnemy, new Vector3(Random.Range(-10, 10), Random.Range(8.6f, 13), 1), bigEnemy.transform.rotation);
            }
        }

        if (isBossWave == true)
        {
            Instantiate(bossEnemy, bossEnemy.transform.position, bossEnemy.transform.rotation);
        }
    }
    
    /// <summary>
    /// Plays the wave at currentWaveNum. A boss wave is one whose first batch starts with
    /// bossEnemy: it spawns the meteor, waits until no object is tagged Meteor, then adds one batch
    /// to future generated waves. Any other wave spawns its batches in order. After
    /// timeBetweenWaves it restarts itself by name as a new coroutine, generating a wave first if
    /// none is left.
    /// </summary>
    public IEnumerator SpawnSetWave()
    {
        // currentWaveNum holds the index of the wave to play; it is incremented below, so the UI
        // receives a 1-based number (the wave at index 0 is shown as 1).
        WaveData currentWaveData = waveData[currentWaveNum];

        //Update Wave counters
        currentWaveUIText = currentWaveData.waveUIText;

        // Any banner text other than empty marks the wave as conditional and is sent to the UI
        // below.
        if(currentWaveUIText != "")
        {
            isConditionalUpdate = true;
        }
        else
        {
            isConditionalUpdate = false;
        }

        currentWaveNum++;

        //Update UI to reflect current wave number
        CustomEvent.Trigger(WaveUI, "WaveUpdate", currentWaveNum, isConditionalUpdate);
        CustomEvent.Trigger(SoundManager, "WaveUpdate", currentWaveNum);

        if(currentWaveUIText != "")
        {
            CustomEvent.Trigger(WaveUI, "ConditionalWaveUpdate", currentWaveUIText);
        }
        
        //Wait for UI Flash
        yield return new WaitForSeconds(timeAfterUIFlash);


       //If Boss Wave
        if(currentWaveData.enemyBatches[0].enemies.Count > 0 && currentWaveData.enemyBatches[0].enemies[0] == bossEnemy)
        {
            //Spawn BossEnemy
            SpawnMeteor();
            //Wait until that enemy dies
            yield return new WaitUntil(() => GameObject.FindGameObjectWithTag("Meteor") == null);
            //Increment Boss wave difficulty
            //Increase batches per wave upon boss entry.
            batchesPerRandWave++;
        }
        else
        {
            //For each batch in each wave
            for (int j = 0; j < currentWaveData.enemyBatches.Count; j++)
            {
                //Spawn all enemies in the group and wait for timeBetweenBatches
                SpawnSetBatch(currentWaveData.enemyBatches[j]);
                // The wait also follows the last batch, so the final batch is followed by
                // timeBetweenBatches and then timeBetweenWaves.
                yield return new WaitForSeconds(timeBetweenBatches);
            }
        }
        //Wait for timeBetweenWaves
        yield return new WaitForSeconds(timeBetweenWaves);
        //Check if all current waves are over
        if (currentWaveNum < waveData.Count)
        {
            //continue to spawn next wave
            StartCoroutine("SpawnSetWave");
        }
        else
        {
            //generate a new wave 
            GenerateRandomWave();
            //Spawn it
            StartCoroutine("SpawnSetWave");
        }
    }

    //Allows up to programmatically generate more waves once we surpass the max amount of preset waves.
    public void GenerateRandomWave()
    {
        //empty scriptableObject
        WaveData newWave = ScriptableObject.CreateInstance<WaveData>();
        // Here currentWaveNum equals the number of waves already played, so the wave being built
        // is number currentWaveNum + 1. With 9 played, (9 + 1) % 10 == 0 and wave 10 is a boss
        // wave; the same holds for 20, 30 and so on.
        if ((currentWaveNum + 1) % 10 == 0)
        {
            //Every 10 waves, generate a new boss 
            newWave = bossWave;
            // The instance created just above is dropped in this branch, and the bossWave asset
            // itself is what gets appended.
            bossHealth++;

            //Reduce mob amount per wave as boss wave is very difficult to time without interference.
            minRandEnemyPerBatch -= 4;
            // This cuts the per-batch range by 4 after each boss wave, against the +1 added on
            // every other generated wave.
            maxRandEnemyPerBatch -= 4;
        }
        else
        {
            //If a powerup word is not present
            bool powerUpAlive = false;

            //per batch
            for (int i = 0; i < batchesPerRandWave; i++)
            {

                //Create a scriptableObject
                EnemyBatchData newEnemyBatch = ScriptableObject.CreateInstance<EnemyBatchData>();

                //Declare variables for enemy weighted spawns
                int enemyType;
                // Reset for each batch, so each batch can hold at most one sapping enemy.
                bool hasSaboteur = false;
                int powerUpRoll;
                // The + 1 makes maxRandEnemyPerBatch reachable, because integer Random.Range
                // excludes its upper bound.
                int randomNumOfMobs = Random.Range(minRandEnemyPerBatch, maxRandEnemyPerBatch + 1);
                for (int j = 0; j < randomNumOfMobs; j++)
                {
                    enemyType = Random.Range(0, enemyTypeWeight);
                    
                    // The sapping roll is checked first, so when it hits (and the batch has none
                    // yet) it takes priority over the enemy-type roll.
                    if (Random.Range(0, sappingEnemyProbability + 1) == sappingEnemyProbability && hasSaboteur == false)
                    {
                        newEnemyBatch.enemies.Add(sappingEnemy);
                        hasSaboteur = true;
                    }
                    else if (enemyType == enemyTypeWeight - 1)
                    {
                        newEnemyBatch.enemies.Add(fastEnemy);

                    }
                    else if (enemyType == enemyTypeWeight - 2)
                    {
                        newEnemyBatch.enemies.Add(bigEnemy);
                    }
                    else
                    {
                        newEnemyBatch.enemies.Add(basicEnemy);
                    }
                }

                //Create weighted powerup spawns and only allow 1 powerup to be spawned per wave
                powerUpRoll = Random.Range(0, powerUpWeight);
                // powerUpAlive is declared outside the batch loop, so at most one batch per
                // generated wave gets a power-up. With a weight of 10, rolls 9, 8, 7 and 6 give
                // pierce, cowbell, freeze and boardWipe, a 40% chance per batch until one is
                // taken.
                if (powerUpRoll == powerUpWeight - 1 && powerUpAlive == false)
                {
                    newEnemyBatch.powerUp = powerUp.pierce;
                    powerUpAlive = true;
                }
                else if (powerUpRoll == powerUpWeight - 2 && powerUpAlive == false)
                {
                    newEnemyBatch.powerUp = powerUp.cowbell;
                    powerUpAlive = true;
                }
                else if (powerUpRoll == powerUpWeight - 3 && powerUpAlive == false)
                {
                    newEnemyBatch.powerUp = powerUp.freeze;
                    powerUpAlive = true;
                }
                else if (powerUpRoll == powerUpWeight - 4 && powerUpAlive == false)
                {
                    newEnemyBatch.powerUp = powerUp.boardWipe;
                    powerUpAlive = true;
                }
                else
                {
                    // Set explicitly, so SpawnSetBatch hands no word to TypingManager for this
                    // batch.
                    newEnemyBatch.powerUp = powerUp.none;
                }

                // Batches are added in build order, which is the order SpawnSetWave spawns them
                // in.
                newWave.enemyBatches.Add(newEnemyBatch);
            }
            //Increase enemy amount per wave for more difficulty over time
            minRandEnemyPerBatch++;
            maxRandEnemyPerBatch++;
        }
        // In the boss branch newWave is the bossWave asset itself, so this also clears that
        // asset's banner text.
        newWave.waveUIText = "";
        // Appended at index currentWaveNum, which is the exact slot SpawnSetWave reads when it
        // restarts; after 12 preset waves, the new wave lands at index 12.
        waveData.Add(newWave);


    }

    /// <summary>
    /// Every enemy in the batch is created within the same frame, and the power-up word is sent
    /// only after all of them exist.
    /// </summary>
    public void SpawnSetBatch(EnemyBatchData currentEnemyBatch)
    {
        for (int i = 0; i < currentEnemyBatch.enemies.Count; i++)
        {

            SpawnEnemy(currentEnemyBatch.enemies[i]);
        }

        if (currentEnemyBatch.powerUp != powerUp.none)
        {
            // Needs typingManager to be set, which Start does by looking up the object tagged
            // TypingManager.
            typingManager.SpawnPowerUpWord(currentEnemyBatch.powerUp);
        }

    }

    /// <summary>
    /// All spawns use z = 1 and keep the prefab's rotation; only the position comes from the
    /// weighted zone roll.
    /// </summary>
    public void SpawnEnemy(GameObject enemy)
    {
        int spawnZone = Random.Range(0, spawnZoneWeight);

        if (spawnZone == spawnZoneWeight - 1)
        {
            // Left-edge zone at x -11, with a random height from 4.5 to 7.
            Instantiate(enemy, new Vector3(-11, Random.Range(4.5f, 7f), 1), enemy.transform.rotation);
        }
        else if (spawnZone == spawnZoneWeight - 2)
        {
            Instantiate(enemy, new Vector3(11, Random.Range(4.5f, 7f), 1), enemy.transform.rotation);
        }
        else
        {
            // Top zone: a random x from -8.5 to 8.5 at a fixed height of 9.5.
            Instantiate(enemy, new Vector3(Random.Range(-8.5f, 8.5f), 9.5f, 1), enemy.transform.rotation);
        }

    }
    public void SpawnMeteor()
    {
        // With no position given, the boss takes the prefab's own stored position and rotation.
        Instantiate(bossEnemy);
        // Sends bossHealth as a SetHealth event to the object tagged Meteor, the same tag that
        // SpawnSetWave's wait checks to detect the end of the boss wave.
        CustomEvent.Trigger(GameObject.FindGameObjectWithTag("Meteor"), "SetHealth", bossHealth);
    }
}
