/*
 * Gives access to every item's stats by type. Instance finds the scene's ItemsSetup on first use,
 * or creates an empty one, and caches it; itemsDictionary is built from the items array on its
 * first read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsSetup : MonoBehaviour
{
    public static ItemsSetup Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsSetup>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("ItemsSetup");
                    _instance = instance.AddComponent<ItemsSetup>();
                }
            }

            return _instance;
        }
    }
    static ItemsSetup _instance;

    /// <summary>
    /// An empty array yields an empty dictionary, so any lookup by type then throws.
    /// </summary>
    public ItemStats[] items = new ItemStats[0];

    private Dictionary<ItemType, ItemStats> _itemsDictionary;

    public Dictionary<ItemType, ItemStats> itemsDictionary
    {
        get
        {
            // Built once; later changes to items are not seen, and with duplicate types the later
            // entry wins.
            if (_itemsDictionary == null)
            {
                _itemsDictionary = new Dictionary<ItemType, ItemStats>();
                foreach (var item in items)
                {
                    _itemsDictionary[item.type] = item;
                }
            }
            return _itemsDictionary;
        }
    }
}
