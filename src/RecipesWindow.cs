/*
 * Keeps one RecipesWindow for the scene and marks each of its recipes as craftable or not from the
 * item counts in InventoryBackpack.
 */
using System.Linq;
using UnityEngine;

public class RecipesWindow : MonoBehaviour
{
    public static RecipesWindow Instance
    {
        get
        {
            // Made on first use. An existing RecipesWindow in the scene is reused, and if there is
            // none a new object is created to hold one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("RecipesWindow");
                    _instance = instance.AddComponent<RecipesWindow>();
                }
            }

            return _instance;
        }
    }
    static RecipesWindow _instance;

    public CraftingRecipe[] recipes = new CraftingRecipe[0];

    public void UpdateAvailability()
    {
        var backpack = InventoryBackpack.Instance.itemsDictionary;
        foreach (var recipe in recipes)
        {
            // A recipe needs each ingredient's type in the backpack with at least its count. For
            // example, 3 wood needed against 2 held gives false. A recipe with no ingredients is
            // always available.
            recipe.isAvailable = recipe.ingredients.All(i => backpack.ContainsKey(i.type) && backpack[i.type].count >= i.count);
        }
    }
}
