/*
 * Each frame, shows two buttons while any object in menu is active itself and hides them
 * otherwise. SetActive is called only when a button's state actually changes.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;
    private bool anyMenuActive;

    private void Update()
    {
        anyMenuActive = false;
        foreach (var m in menu)
        {
            // activeSelf ignores parents, so a menu counts as open even when it sits under an
            // inactive parent.
            if (m.activeSelf)
            {
                anyMenuActive = true;
            }
        }
        if (anyMenuActive)
        {
            if (!btn1.activeSelf)
            {
                btn1.SetActive(true);
            }
            if (!btn2.activeSelf)
            {
                btn2.SetActive(true);
            }
        }
        else
        {
            if (btn1.activeSelf)
            {
                btn1.SetActive(false);
            }
            if (btn2.activeSelf)
            {
                btn2.SetActive(false);
            }
        }
    }

}
