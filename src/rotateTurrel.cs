/*
 * Nothing but an isActive flag, starting true, unread within this class.
 */
using UnityEngine;

public class rotateTurrel : MonoBehaviour
{
    public bool isActive = true;
}
