/*
 * Only holds an isActive flag, true at start, which nothing in this class reads.
 */
using UnityEngine;

public class fireturrel : MonoBehaviour
{
    public bool isActive = true;
}
