/*
 * Shared item data as a ScriptableObject: type and display name.
 */
using UnityEngine;

public class ItemStats : ScriptableObject
{
    public ItemType type;
    public string itemName;
}
