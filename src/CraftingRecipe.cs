/*
 * A recipe's result item, its ingredient types with counts, and an availability flag.
 */
using UnityEngine;

public class CraftingRecipe : MonoBehaviour
{
    public ItemType result;
    public CraftingIngredient[] ingredients = new CraftingIngredient[0];
    public bool isAvailable;
}

[System.Serializable]
public class CraftingIngredient
{
    public ItemType type;
    public int count;
}
