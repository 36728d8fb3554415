using UnityEngine;

public class FireLightScript : MonoBehaviour
{
    public GameObject fire;

    void OnEnable()
    {
        fire.SetActive(true);
    }

    void OnDisable()
    {
        fire.SetActive(false);
    }

    // Trigger messages also reach this component while it is disabled (an unlit fire).
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.fireInRange = this;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && GameController.Instance.fireInRange == this)
        {
            GameController.Instance.fireInRange = null;
        }
    }
}
