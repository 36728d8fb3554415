/*
 * Health pickup that checks every tenth frame whether pos is within one unit. If so, it plays a
 * sound, heals player by addH up to 10000 and destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {
    public int addH;
    public Player player;
    public Transform pos;

	// Update is called once per frame
	void Update () {

        if (Time.frameCount % 10 == 0 ) {
            if(Vector3.Distance(pos.position, transform.position) < 1f)
                NearPlayer();
        }

        
	}

    void NearPlayer()
    {
        GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
        player.health += addH;
        if (player.health > 10000)
        {
            player.health = 10000;
        }
        Destroy(gameObject);
    }

}
