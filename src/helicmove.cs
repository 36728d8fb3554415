/*
 * Holds just an isActive flag that starts true and goes unread in this class.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
    public bool isActive = true;
}
