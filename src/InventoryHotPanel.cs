/*
 * The hot-panel inventory. Instance finds the scene's one on first use, or creates a new object
 * carrying it, and caches the result.
 */
using UnityEngine;

public class InventoryHotPanel : Inventory
{
    public static InventoryHotPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryHotPanel>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("InventoryHotPanel");
                    _instance = instance.AddComponent<InventoryHotPanel>();
                }
            }

            return _instance;
        }
    }
    static InventoryHotPanel _instance;
}
