/*
 * A pickup: when a Player-tagged collider enters or leaves its trigger, it passes its own collider
 * to GameController.ProcessLoot with true on entry and false on exit.
 */
using UnityEngine;

public class LootItem : MonoBehaviour
{
    public ItemType type;
    /// <summary>
    /// isFinite and parentSI are stored here for other code to read.
    /// </summary>
    public bool isFinite;
    public SpawnItems parentSI;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), false);
        }
    }
}
