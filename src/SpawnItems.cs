/*
 * Manages one item object: after it is taken, the item is reactivated once a respawn timer runs
 * out, and the next timer gets a random extra. Awake links the item's LootItem back to this
 * spawner.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnItems : MonoBehaviour {
    private bool itemTaken;
    public GameObject itemGO;

    public bool doRespawn = true;
    public float respawnTimerBase = 90;
    public float randomModifier = 10;
    private float _respawnTimer;

    void Awake()
    {
        // The first wait after a pickup is exactly respawnTimerBase, without the random extra.
        _respawnTimer = respawnTimerBase;
        LootItem li = itemGO.GetComponent<LootItem>();
        if (li != null)
        {
            li.parentSI = this;
        }
    }

    void Update()
    {
        if (itemTaken && doRespawn)
        {
            // The timer runs down only while the item is taken.
            _respawnTimer -= Time.deltaTime;
        }
        if (doRespawn)
        {
            if (_respawnTimer <= 0)
            {
                // Example: base 90 and modifier 10 make the next wait between 90 and 100 seconds.
                _respawnTimer = respawnTimerBase + Random.Range(0, randomModifier);
                SetActive(true);
            }
        }
    }

    public void SetActive(bool on)
    {
        itemGO.SetActive(on);
        // Deactivating marks the item as taken, which starts the countdown in Update.
        itemTaken = on ? false : true;
    }
}
