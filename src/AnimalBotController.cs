/*
 * Holds an animal's health and spawner; SetActive sets only the isActive flag.
 */
using UnityEngine;

public class AnimalBotController : MonoBehaviour
{
    public float healthCurrent;
    public SpawnAnimalBot parentSpawnPoint;
    public bool isActive = true;

    public void SetActive(bool on)
    {
        isActive = on;
    }
}
