using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows, for the chosen recipe, how many of each ingredient the backpack holds against how many
/// the recipe lists.
/// </summary>
public class RecipeDetails : MonoBehaviour
{
    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("RecipeDetails");
                    _instance = instance.AddComponent<RecipeDetails>();
                }
            }

            return _instance;
        }
    }
    static RecipeDetails _instance;

    public CraftingRecipe recipe;
    public Text text;

    /// <summary>
    /// Rebuilds the text in full on each call; a null recipe leaves it unchanged.
    /// </summary>
    public void UpdateCount()
    {
        if (recipe == null)
        {
            return;
        }
        var lines = new List<string>();
        foreach (var ingredient in recipe.ingredients)
        {
            InventoryItem item;
            // A type absent from the backpack counts as 0.
            var have = InventoryBackpack.Instance.itemsDictionary.TryGetValue(ingredient.type, out item) ? item.count : 0;
            // Each line is the item name, the held count and the needed count; the campfire with 3
            // Wood and no Stone gives "Wood 3/2" and "Stone 0/2". A type missing from ItemsSetup
            // throws here.
            lines.Add(ItemsSetup.Instance.itemsDictionary[ingredient.type].itemName + " " + have + "/" + ingredient.count);
        }
        text.text = string.Join("\n", lines.ToArray());
    }
}
