/*
 * Restores each weapon's magazine count from PlayerPrefs at start. It shows only the weapon that
 * matches a chosen item type and can hide the inventory window.
 */
using System.Linq;
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public Weapon[] weapons = new Weapon[0];
    public Weapon currentWeapon;
    public GameObject inventoryWindow;

    void Start()
    {
        // Keys "w1".."w7", as LoadMenu and Replay save them
        for (int i = 0; i < weapons.Length; i++)
        {
            // The weapon at index 0 reads "w1", so the array order must match the saved keys. A
            // weapon with no saved key keeps its current count.
            var key = "w" + (i + 1);
            if (PlayerPrefs.HasKey(key))
            {
                weapons[i].bulletsMag = PlayerPrefs.GetInt(key);
            }
        }
    }

    public void ChangeWeaponTo(ItemType type)
    {
        // If no weapon has this type, currentWeapon is null and every weapon is hidden.
        currentWeapon = weapons.FirstOrDefault(w => w.type == type);
        foreach (var weapon in weapons)
        {
            weapon.gameObject.SetActive(weapon == currentWeapon);
        }
    }

    public void CloseInventory()
    {
        inventoryWindow.SetActive(false);
    }
}
