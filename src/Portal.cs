using UnityEngine;

public class Portal : MonoBehaviour
{

    public PlayerController playerController;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            playerController.Win();
        }

    }
}
