/*
 * The backpack inventory with its grid layout. Instance finds the scene's backpack on first use,
 * or creates a new object carrying one, and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryBackpack : Inventory
{
    public static InventoryBackpack Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryBackpack>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("InventoryBackpack");
                    _instance = instance.AddComponent<InventoryBackpack>();
                }
            }

            return _instance;
        }
    }
    static InventoryBackpack _instance;

    public GridLayoutGroup gridLayoutGroup;
}
