/*
 * Turns a one-finger horizontal swipe into level-panel paging on MainMenu. Only the first touch is
 * read: its position is stored on Began and compared on Ended. A right swipe pages back and a left
 * swipe pages forward.
 */
using UnityEngine;

public class TouchControll : MonoBehaviour {

	Vector2 startPos;

    public float minSwipeDistY;
    public float minSwipeDistX;
    public MainMenu mainMenu;
    // Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount > 0){
            Touch touch = Input.touches[0];

             switch (touch.phase){
                case TouchPhase.Began:
                    startPos = touch.position;
                        break;
                case TouchPhase.Ended:
                 
                     // Only the y values differ, so this equals the absolute vertical travel,
                     // |end.y - start.y|.
                     float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
                    if (swipeDistVertical > minSwipeDistY){
                        float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
                        if (swipeValue > 0){   //up swipe
                        }
                        else if (swipeValue < 0){  //Down swipe
                        }
                    }
                     // The horizontal check runs whatever the vertical result, so a diagonal swipe
                     // past both thresholds still pages.
                     float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
                    if (swipeDistHorizontal > minSwipeDistX){
                        // For example, a start x of 300, an end x of 100 and a minSwipeDistX of 50
                        // give a distance of 200 and a sign of -1, which counts as a left swipe
                        // and calls MoveLevelPanel(1).
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
                        if (swipeValue > 0){   // right swipe

                            mainMenu.MoveLevelPanel(-1);

                        }
                        else if (swipeValue < 0){    // left swipe

                            mainMenu.MoveLevelPanel(1);

                        }
                    }

            break;
             }
         }
	}
}
