/*
 * The equipped-items inventory. Instance finds the scene's one on first use, or creates a new
 * object carrying it, and caches the result.
 */
using UnityEngine;

public class InventoryEquipped : Inventory
{
    public static InventoryEquipped Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryEquipped>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("InventoryEquipped");
                    _instance = instance.AddComponent<InventoryEquipped>();
                }
            }

            return _instance;
        }
    }
    static InventoryEquipped _instance;
}
