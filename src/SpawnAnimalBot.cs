/*
 * Spawns animal or fish prefabs from Resources at this point. A spawn is tried on a fixed timer
 * and happens by chance, only while the player is within a distance band, the shared bot count is
 * below max, and no bot from this point lies within 8 units. Awake finds the player and water
 * objects by name, decides from its height below the water whether this point spawns fish, and
 * removes its own mesh. Each spawned object goes into this point's list and into a static list
 * shared by all points.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnAnimalBot : MonoBehaviour
{
    public string playerObjectName = "FPSController";
    public string waterObjectName = "Water";
    public float dhi = 180;
    public float dlow = 70;
    public int max = 7;
    public float timer = 1;
    public int randomRange = 60;
    public string fishPrefabName = "BotFish";
    public string[] prefabNames = {"BotBoar", "BotWolf"};

    private Transform pl;
    public List<GameObject> bots;
    private static List<GameObject> _bots;
    public float waterLevel;
    private bool isFish;
    private float d;
    private float md;
    private float t;
    private GameObject g;
    private int rnd;
    public bool isHuman;

    static public List<GameObject> Bots
    {
        get
        {
            if (_bots == null)
            {
                _bots = new List<GameObject>();
            }
            return _bots;
        }
    }

    private void Awake()
    {
        try
        {
            // If no object has this name, Find returns null, reading .transform throws, and the
            // exception is logged; pl then stays null.
            pl = GameObject.Find(playerObjectName).transform;
        }
        catch (System.Exception e)
        {
            Debug.LogError("SpawnBot.cs -> playerObjectName is set wrong.\nmsg:\n" + e.Message);
        }
        bots = new List<GameObject>();
        // Static fields persist across scene loads, so clearing here drops entries from an earlier
        // scene. Every point clears the list in its own Awake, including one woken later.
        if (Bots.Count > 0)
        {
            Bots.Clear();
        }
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
        GameObject w = GameObject.Find(waterObjectName);
        if (w != null)
        {
            waterLevel = w.transform.position.y;
            // Only a point below the water object's height spawns fish; with no water object,
            // every point spawns land animals.
            if (transform.position.y < waterLevel)
            {
                isFish = true;
            }
        }
    }

    void Update()
    {
        // Frame time accumulates until it exceeds timer, then one roll happens and the count
        // restarts; timer 1 gives about one roll per second.
        t += Time.deltaTime;
        if (t > timer)
        {
            t = 0;
            if (isFish)
            {
                ProcessFish();
            }
            else
            {
                ProcessAnimal();
            }
        }
    }

    private void ProcessFish()
    {
        // The integer Random.Range excludes its maximum, so with randomRange 60, rnd runs from 1
        // to 59 and each roll has a 1 in 59 chance.
        rnd = Random.Range(1, randomRange);
        if (rnd == 1)
        {
            d = Vector3.Distance(pl.position, transform.position);
            // Example: with the defaults, the player must be more than 70 and less than 180 units
            // away.
            if (d < dhi && d > dlow)
            {
                // max limits the static list shared by all points, not this point's own list.
                if (Bots.Count < max)
                {
                    // md ends as the distance to this point's nearest bot, ignoring distances
                    // under 0.001. With no bots it stays 99999, so the spacing test passes.
                    md = 99999;
                    for (var q = 0; q < bots.Count; q++)
                    {
                        d = Vector3.Distance(bots[q].transform.position, transform.position);
                        if (d > 0.001f && d < md)
                        {
                            md = d;
                        }
                    }

                    if (md > 8)
                    {
                        // The spawn gets a random vertical offset within ±1.1 and a random yaw
                        // from 0 to 358 degrees, since the integer range excludes 359.
                        g =
                            Instantiate(Resources.Load("Bots/" + fishPrefabName),
                                transform.position + new Vector3(0, Random.Range(-1.1f, 1.1f), 0),
                                Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        // Setting the name removes the "(Clone)" suffix that Instantiate adds.
                        g.name = fishPrefabName;
                        AnimalBotController c1 = g.GetComponent<AnimalBotController>();
                        if (c1 != null)
                        {
                            // The bot's controller gets a reference back to this spawner when it
                            // has one.
                            c1.parentSpawnPoint = this;
                        }
                        bots.Add(g);
                        Bots.Add(g);
                    }
                }
            }
        }
    }

    private void ProcessAnimal()
    {
        // rnd runs from 0 to randomRange-1, and a value below the prefab count picks that prefab.
        // With 2 names and 60, each roll has a 2 in 60 chance, with both prefabs equally likely.
        rnd = Random.Range(0, randomRange);
        if (rnd < prefabNames.Length)
        {
            var n = prefabNames[rnd];
            d = Vector3.Distance(pl.position, transform.position);
            if (d < dhi && d > dlow)
            {
                if (Bots.Count < max)
                {
                    md = 99999;
                    for (var q = 0; q < bots.Count; q++)
                    {
                        d = Vector3.Distance(bots[q].transform.position, transform.position);
                        if (d > 0.001f && d < md)
                        {
                            md = d;
                        }
                    }

                    if (md > 8)
                    {
                        g =
                            Instantiate(Resources.Load("Bots/" + n),
                                transform.position + new Vector3(0, Random.Range(-1.1f, 1.1f), 0),
                                Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        g.name = n;
                        AnimalBotController c1 = g.GetComponent<AnimalBotController>();
                        if (c1 != null)
                        {
                            c1.parentSpawnPoint = this;
                        }
                        bots.Add(g);
                        Bots.Add(g);
                    }
                }
            }
        }
    }
}
