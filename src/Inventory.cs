/*
 * Keeps at most one InventoryItem per item type, each on its own child object, indexed in
 * itemsDictionary. UpdateItemCount creates, recounts or destroys that child; RemoveItem lowers a
 * count by one through it; AddItem adopts an existing item object in place of any earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public Dictionary<ItemType, InventoryItem> itemsDictionary = new Dictionary<ItemType, InventoryItem>();

    public void UpdateItemCount(ItemType type, int count)
    {
        InventoryItem item;
        if (!itemsDictionary.TryGetValue(type, out item))
        {
            // A non-positive count for a type not held changes nothing.
            if (count <= 0)
            {
                return;
            }
            var go = new GameObject(type.ToString());
            go.transform.SetParent(transform);
            item = go.AddComponent<InventoryItem>();
            item.type = type;
            item.parentInventory = this;
            itemsDictionary[type] = item;
        }

        // A count of zero or less destroys the child and drops the entry, so RemoveItem on a count
        // of 1 empties the slot.
        if (count <= 0)
        {
            Destroy(item.gameObject);
            itemsDictionary.Remove(type);
        }
        else
        {
            item.count = count;
        }
    }

    public void RemoveItem(ItemType type)
    {
        // The indexer throws KeyNotFoundException when the type isn't held.
        UpdateItemCount(type, itemsDictionary[type].count - 1);
    }

    public void AddItem(InventoryItem item)
    {
        InventoryItem old;
        if (itemsDictionary.TryGetValue(item.type, out old))
        {
            // An earlier item of the same type is destroyed, not merged; counts aren't added.
            Destroy(old.gameObject);
        }
        item.transform.SetParent(transform);
        itemsDictionary[item.type] = item;
    }
}
