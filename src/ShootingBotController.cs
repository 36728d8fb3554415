/*
 * Death clears isActive and destroys the bot, so Resume can re-enable it only while isActive still
 * holds.
 */
using UnityEngine;

public class ShootingBotController : MonoBehaviour
{
    public bool isActive = true;

    public void Death()
    {
        isActive = false;
        Destroy(gameObject);
    }

    public void Resume()
    {
        enabled = isActive;
    }
}
