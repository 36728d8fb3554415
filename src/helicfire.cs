/*
 * Only an isActive flag, true at start, that this class itself never reads.
 */
using UnityEngine;

public class helicfire : MonoBehaviour
{
    public bool isActive = true;
}
