/*
 * When this object is enabled, writes the backpack counts of six item types to PlayerPrefs under
 * fixed keys. It stores 0 for any type that is missing or has a count of zero or less. Each check
 * tests ContainsKey first, so the dictionary indexer is read only for keys that exist.
 */
using UnityEngine;

public class SaveAll : MonoBehaviour
{
    private void OnEnable()
    {
        Debug.Log("SAVE ALL!!!");
        
        if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Ground) && InventoryBackpack.Instance.itemsDictionary[ItemType.Ground].count>0)
            PlayerPrefs.SetInt("cground", InventoryBackpack.Instance.itemsDictionary[ItemType.Ground].count);
        else
            PlayerPrefs.SetInt("cground", 0);

        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Wood) && InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count > 0)
            PlayerPrefs.SetInt("cwood", InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count);
        else
            PlayerPrefs.SetInt("cwood", 0);

        // Stick counts are stored under the key "cleaves"; code that loads them must read that
        // key.
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stick) && InventoryBackpack.Instance.itemsDictionary[ItemType.Stick].count > 0)
            PlayerPrefs.SetInt("cleaves", InventoryBackpack.Instance.itemsDictionary[ItemType.Stick].count);
        else
            PlayerPrefs.SetInt("cleaves", 0);

        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone) && InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count > 0)
            PlayerPrefs.SetInt("cstone", InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        else
            PlayerPrefs.SetInt("cstone", 0);

        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Flower) && InventoryBackpack.Instance.itemsDictionary[ItemType.Flower].count > 0)
            PlayerPrefs.SetInt("cflower", InventoryBackpack.Instance.itemsDictionary[ItemType.Flower].count);
        else
            PlayerPrefs.SetInt("cflower", 0);

        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Bottle) && InventoryBackpack.Instance.itemsDictionary[ItemType.Bottle].count > 0)
            PlayerPrefs.SetInt("cbottle", InventoryBackpack.Instance.itemsDictionary[ItemType.Bottle].count);
        else
            PlayerPrefs.SetInt("cbottle", 0);
    }
}
