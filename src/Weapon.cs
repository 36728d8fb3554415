/*
 * Holds a weapon's item type and the bullet count that WeaponController loads into it.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public ItemType type;
    public int bulletsMag;
}
