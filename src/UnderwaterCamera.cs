/*
 * Each frame, sets isUnder when this object is lower than the object named "Water". It searches
 * again while no such object has been found.
 */
using UnityEngine;

public class UnderwaterCamera : MonoBehaviour
{
    public bool isUnder;
    private GameObject water;

    void Update()
    {
        if (water == null)
        {
            water = GameObject.Find("Water");
        }
        isUnder = water != null && transform.position.y < water.transform.position.y;
    }
}
