/*
 * While the player is inside this trigger and the glasses object is inactive, damages the player
 * once per timer tick. The damage falls off as the inverse of the squared distance from the zone's
 * center. Entering shows an optional green overlay unless the glasses are active, and leaving
 * hides it.
 */
using UnityEngine;

public class RadiationZone : MonoBehaviour
{

    public bool isPlayerInZone;
    public float distanceSqr;
    public float damage;
    public GameObject greenScreen;
    public float slowRepeatRate = 1f; // Represents the time between calls in seconds.
    public float mult = 1f;  

	// Use this for initialization
	void Start () 
	{
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    private void SlowUpdate()
    {
        // Nothing happens while paused, while the player is outside, or while the glasses are
        // active.
        if(Time.timeScale > 0 && isPlayerInZone && !GameController.Instance.glasses.activeInHierarchy)
        {
            distanceSqr = Vector3.SqrMagnitude(transform.position - GameController.Instance.playerTrf.position);
            // Raising the squared distance to at least 1 caps the damage at mult per tick.
            if (distanceSqr < 1f)
            {
                distanceSqr = 1f;
            }
            // Example: mult 1 at a distance of 2 gives 1/4 = 0.25 health per tick.
            damage = mult / distanceSqr;
            GameController.Instance.playerData.ChangeHealth(-damage);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            isPlayerInZone = true;
            // The overlay is shown only on entry, so putting on or removing the glasses while
            // inside does not change it.
            if (!GameController.Instance.glasses.activeInHierarchy)
            {
                if (greenScreen != null)
                {
                    greenScreen.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            isPlayerInZone = false;
            if (greenScreen != null)
            {
                greenScreen.SetActive(false);
            }
        }
    }
}
