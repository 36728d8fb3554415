/*
 * Deactivates every object in gos, then activates the one at the given index.
 */
using UnityEngine;

public class SetCurCube : MonoBehaviour
{
    public GameObject[] gos;

    public void SetC(int x)
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].SetActive(false);
        }
        // An index outside gos throws here, after every object has already been deactivated.
        gos[x].SetActive(true);
        Debug.Log("SetCX=" + x);
    }


}
