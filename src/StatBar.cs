/*
 * Drives a UI Image's fill from an integer current value and maximum. SetCurrent clamps the
 * current value to the range 0 to pmax and sets fillAmount. Update recomputes the same fraction
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour {
    public int pcur;
    public int pmax;
    public GameObject BarIndicator;
    public GameObject BarBack;
    private float dx;
    public Image indicatorImage;
    public Color barColor = Color.white;

	private void Awake()
	{
	    // BarIndicator must carry an Image; its color is set once here.
	    indicatorImage = BarIndicator.GetComponent<Image>();
	    indicatorImage.color = barColor;
	}

    public void SetCurrent(int a)
    {
        if (a < 0)
        {
            pcur = 0;
        }
        else if (a > pmax)            
        {
            pcur = pmax;
        }
        else
        {
            pcur = a;
        }

        // Example: 30 of 120 gives a fill of 0.25.
        dx = (float) pcur/pmax;
        if (dx > 1)
        {
            dx = 1;
        }
        else if (dx < 0)
        {
            dx = 0;
        }

        indicatorImage.fillAmount = dx;
    }

    public void SetMax(int a)
    {
        // A maximum of zero or less is ignored and the previous maximum is kept.
        if (a > 0)
        {
            pmax = a;
        }
    }

    private void Update()
	{
	    // Recomputing each frame keeps the fill in step with pcur and pmax when they change
	    // without going through SetCurrent.
	    dx = (float)pcur / pmax;
        if (dx > 1)
        {
            dx = 1;
        }
        else if (dx < 0)
        {
            dx = 0;
        }
	    indicatorImage.fillAmount = dx;
    }
}
