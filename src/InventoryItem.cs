/*
 * One stack in an inventory: its type, count and owning inventory.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public ItemType type;
    public int count;
    public Inventory parentInventory;
}
