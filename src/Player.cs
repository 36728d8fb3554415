/*
 * Health holder for the player and for bots. Bots start at 100 and the player at 10000. When
 * health reaches zero it is clamped to 0, and the matching controller's Death runs while that
 * controller is active.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public bool isBot;
	public int health;

	// Use this for initialization
	void Start () {
        if (isBot)
        {
            health = 100;
        }
        else
        {
            health = 10000;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isBot)
        {
            if (health <= 0)
            {
                health = 0;
                if (GetComponent<ShootingBotController>().isActive)
                    GetComponent<ShootingBotController>().Death();
            }
        }
        else
        {
            if (health <= 0)
            {
                health = 0;
                if (GetComponent<PlayerController>().isActive)
                    GetComponent<PlayerController>().Death();
            }
        }
	}

    public void SetActive(bool on)
    {
        if (isBot)
        {
            GetComponent<ShootingBotController>().isActive = on;
            // Bots also get Resume called on every toggle, whether being switched on or off.
            GetComponent<ShootingBotController>().Resume();
        }
        else
        {
            GetComponent<PlayerController>().isActive = on;
        }
    }
}
