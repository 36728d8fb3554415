/*
 * Classifies a finished touch drag as a left, right, up or down swipe and logs it. While touches
 * move, Update collects their positions in touchPositions and clears them on cancel. On touch end
 * it compares the first and last collected positions and stores their raw difference in dv.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamSwipe : MonoBehaviour
{
    Vector3 fp;  
    Vector3 lp;  
    float dragDistance; 

    public Vector2 dv; //dv - direction vector
    List<Vector3> touchPositions = new List<Vector3>();

    void Start()
    {
        // The arithmetic is integer, so a 1080-pixel-high screen needs 1080 * 20 / 100 = 216
        // pixels of travel on either axis before it counts as a drag.
        dragDistance = Screen.height * 20 /100; //20% of the screen height
    }


    void Update()
    {


        foreach (Touch touch in Input.touches)
        {

            if (touch.phase == TouchPhase.Moved )
            {
                touchPositions.Add(touch.position);
            }

            if (touch.phase == TouchPhase.Canceled)
            {
                touchPositions.Clear();
            }

            // Only Moved positions are stored, so fp is the first moved sample rather than where
            // the touch began. A touch that ends without moving adds nothing and is ignored.
            if (touch.phase == TouchPhase.Ended && touchPositions.Count > 0)
            {
                fp = touchPositions[0];   
                lp = touchPositions[touchPositions.Count - 1];
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag

                    dv = new Vector2(lp.x - fp.x, lp.y - fp.y);//get the drag direction

                    // The larger axis decides the direction, and a tie goes to the vertical
                    // branch. For example, dx 300 and dy -250 logs a right swipe.
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {//If the movement was horizontal             
                        if ((lp.x > fp.x))
                        {
                            //RIGHT SWIPE                                                       
                            Debug.Log("Right Swipe");
                        }
                        else
                        {                              
                            //LEFT SWIPE                                                                
                            Debug.Log("Left Swipe");
                        }
                    }
                    else
                        if (lp.y > fp.y)
                        {
                            //UP SWIPE                             
                            Debug.Log("Up Swipe");
                        }
                        else
                        {     
                            //DOWN SWIPE                           
                            Debug.Log("Down Swipe");
                        }
                }
                touchPositions.Clear();
            }
        }
    }


}
