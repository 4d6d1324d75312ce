/*
 * Turns a touch drag on the desk into a single swipe of the ball. Touch down records the start
 * point, drag records the latest point, and touch up compares the two. The axis with the larger
 * difference decides the direction, and that difference must exceed 40 units. The matching ball
 * flag is then set, a sound plays, and isRunning ignores drags and releases until the ball clears
 * it.
 */
using UnityEngine;

public class Level036Desk : MonoBehaviour
{
    public GameObject ball;
    float touchDownPosX, touchDownUpX, touchDownPosY, touchDownUpY;
    public bool isDragged, isRunning;

    Level036Ball ballController;
    AudioSource descAudio;
    // Start is called before the first frame update
    void Start()
    {
        ballController = FindObjectOfType<Level036Ball>().GetComponent<Level036Ball>();
        descAudio = gameObject.GetComponent<AudioSource>();
    }

    void OnTouchDown(Vector2 pos){
        isDragged = false;
        touchDownPosX = pos.x;
        touchDownPosY = pos.y;
    }

    void OnTouchDrag(Vector2 pos){
        // While the ball is running, the end point is not updated, so a drag made during the
        // movement cannot become the next swipe.
        if(isRunning) return;

        isDragged = true;
        touchDownUpX = pos.x;
        touchDownUpY = pos.y;
    }

    void OnTouchUp(){
        if (isRunning) return;

        // This guard also refuses a release while any direction flag is still set on the ball.
        if(ballController.isSwipeRight ||ballController.isSwipeLeft ||ballController.isSwipeTop ||ballController.isSwipeBottom) return;
            if(isDragged){
            if(Mathf.Abs(touchDownPosX - touchDownUpX) > Mathf.Abs(touchDownPosY - touchDownUpY)){
                // The start minus the end is negative when the finger moved right or up. Example:
                // down at x = 100 and last drag at x = 160 gives -60, which is below -40, so the
                // swipe goes right.
                if(touchDownPosX - touchDownUpX < -40f) {ballController.isSwipeRight = true; descAudio.Play(); isRunning = true; return;}
                if(touchDownPosX - touchDownUpX > 40f) {ballController.isSwipeLeft = true; descAudio.Play(); isRunning = true; return;}
            } else {
                if(touchDownPosY - touchDownUpY < -40f) {ballController.isSwipeTop = true; descAudio.Play(); isRunning = true; return;}
                if(touchDownPosY - touchDownUpY > 40f) {ballController.isSwipeBottom = true; descAudio.Play(); isRunning = true; return;}
            }
         }
        // This is reached only when no swipe was taken, because there was no drag or the movement
        // was at most 40 units.
        isDragged = false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
