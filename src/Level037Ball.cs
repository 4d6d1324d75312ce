/*
 * Moves one ball of a grid puzzle one step in the direction Level037Controller applies to all
 * balls at once. A move first shifts the ball's BoxCollider2D by moveColliderDistance toward the
 * target and shows its centerCollider child. After 0.15 s, move reads what that probe touched: a
 * border or another ball's centre sets isCollised and cancels the step; otherwise the ball tweens
 * moveDistance over 0.2 s. A ball whose probe reaches another ball's centre is blocked and becomes
 * that ball's partner. When the ball in front moves, it copies its direction into the partner and
 * moves it without a check, so a blocked chain follows. Reaching a hole whose name holds the
 * ball's suffix marks it placed; any other hole calls game over after 0.5 s.
 */
using UnityEngine;

public class Level037Ball : MonoBehaviour
{
    public bool isSwipeLeft, isSwipeRight, isSwipeTop, isSwipeBottom, isCollised, isCollisedWithRed, isTruePos, isCollisedWithBorder;
    public GameObject partner;

    Level037Controller controller;

    public Vector3 startPos, startScale;
    // Start is called before the first frame update
    void Start()
    {
        // The starting transform is kept so that toStartPos can undo every move and any shrink
        // when the controller calls gameOver.
        startPos = transform.localPosition;
        startScale = transform.localScale;
        controller = FindObjectOfType<Level037Controller>().GetComponent<Level037Controller>();
    }

    public void toStartPos(){
        transform.localPosition = startPos;
        transform.localScale = startScale;
        // Clearing isTruePos lets a ball that had already been placed respond to swipes again
        // after a reset.
        isTruePos = false;
    }

    public void moveLeft(){
        // A placed ball ignores every swipe, so it stays in its hole.
        if(isTruePos) return;
        isSwipeLeft = true;
        // Shifting the collider by moveColliderDistance makes its triggers fire for whatever sits
        // at the target cell before the ball itself moves. Example: with a distance of 1, a left
        // swipe sets the offset to (-1, 0).
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-controller.moveColliderDistance, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        Invoke("move", 0.15f);
        // Swipes stay off during the 0.15 s probe and the 0.2 s tween; enableSwipeCollider turns
        // them back on.
        controller.swipeCollider.SetActive(false);
    }

    public void moveRight(){
        if(isTruePos) return;
        isSwipeRight = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(controller.moveColliderDistance, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        Invoke("move", 0.15f);
        controller.swipeCollider.SetActive(false);
    }

    public void moveTop(){
        if(isTruePos) return;
        isSwipeTop = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, controller.moveColliderDistance);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        Invoke("move", 0.15f);
        controller.swipeCollider.SetActive(false);
    }

    public void moveBottom(){
        if(isTruePos) return;
        isSwipeBottom = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -controller.moveColliderDistance);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        Invoke("move", 0.15f);
        controller.swipeCollider.SetActive(false);
    }

    public void move(){
        // If the probe registered the matching hole, hideBall runs 0.2 s later, when the step's
        // tween ends.
        if(isTruePos) Invoke("hideBall", 0.2f);
        // Resetting the offset and hiding centerCollider ends the probe, so later triggers again
        // describe the ball's own cell.
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(false);
        // In the blocked case, the flags are cleared and swipes come back at once, with no tween,
        // no sound and no partner movement.
        if(isCollised){
            isCollisedWithBorder = false;
            isSwipeLeft = isSwipeRight = isSwipeTop = isSwipeBottom = isCollised = false;
            enableSwipeCollider();
            return;
        }
        // Example: at x = 1.0 with moveDistance 1.2, a left step tweens to x = -0.2 over 0.2 s.
        if(isSwipeLeft) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x - controller.moveDistance,
                                                                transform.localPosition.y, transform.localPosition.z));
        else if(isSwipeRight) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x + controller.moveDistance,
                                                                transform.localPosition.y, transform.localPosition.z));
        else if(isSwipeTop) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x, transform.localPosition.y + controller.moveDistance,
                                                                transform.localPosition.z));  
        else if(isSwipeBottom) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x, transform.localPosition.y - controller.moveDistance,
                                                                transform.localPosition.z));  
        // The partner has to be moved before the flags are cleared below, because it copies them.
        idiNeSmotryaNeNaChto();

        controller.swipeAudio.Play();
        // Swipes return after 0.2 s, which matches the tween length.
        Invoke("enableSwipeCollider", 0.2f);
        isSwipeLeft = isSwipeRight = isSwipeTop = isCollised = isCollisedWithBorder = isSwipeBottom = false;
    }

    /// <summary>
    /// This is the same step as move, but without the collision check or the placed check. A
    /// partner therefore moves even if its own probe was blocked by the ball that has just left.
    /// </summary>
    void moveWithoutElse(){
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
        if(isSwipeLeft) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x - controller.moveDistance,
                                                                transform.localPosition.y, transform.localPosition.z));
        else if(isSwipeRight) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x + controller.moveDistance,
                                                                transform.localPosition.y, transform.localPosition.z));
        else if(isSwipeTop) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x, transform.localPosition.y + controller.moveDistance,
                                                                transform.localPosition.z));  
        else if(isSwipeBottom) TweenPosition.Begin(gameObject, 0.2f, new Vector3 (transform.localPosition.x, transform.localPosition.y - controller.moveDistance,
                                                                transform.localPosition.z));  
        // Calling the partner from here lets a whole line of partners move one after another.
        idiNeSmotryaNeNaChto();

        controller.swipeAudio.Play();
        Invoke("enableSwipeCollider", 0.2f);
        isSwipeLeft = isSwipeRight = isCollised = isSwipeTop = isCollisedWithBorder = isSwipeBottom = false;
    }

    public void idiNeSmotryaNeNaChto(){
        // The controller sets partner to null on every swipe, so only partners linked during the
        // current probe are moved.
        if(partner != null){
            partner.GetComponent<Level037Ball>().isSwipeBottom = isSwipeBottom;
            partner.GetComponent<Level037Ball>().isSwipeTop = isSwipeTop;
            partner.GetComponent<Level037Ball>().isSwipeLeft = isSwipeLeft;
            partner.GetComponent<Level037Ball>().isSwipeRight = isSwipeRight;
            partner.GetComponent<Level037Ball>().moveWithoutElse();
        }
    }

    void enableSwipeCollider(){
        controller.swipeCollider.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.name.Contains("border")) {
            isCollisedWithBorder = true;
            isCollised = true;
        }
        if(col.gameObject.name.Contains("lunka")) {
            // The hole must contain the ball's name with "ball_" removed. Example: "ball_2" counts
            // as placed in a hole named "lunka_2" and loses in any hole whose name does not
            // contain "2".
            if(col.gameObject.name.Contains(gameObject.name.Replace("ball_", ""))) isTruePos = true;
            else Invoke("gameOver", 0.5f);
        }

        if(col.gameObject.name.Contains("red_cell")) {
            isCollisedWithRed = true;
        }

        // The parent check keeps the ball's own centerCollider from blocking it. The other ball
        // records this one as its partner so that it can pull this one along.
        if(col.gameObject.name.Contains("centerCollider") && col.gameObject.transform.parent.gameObject != gameObject){
            col.gameObject.transform.parent.gameObject.GetComponent<Level037Ball>().partner = gameObject;
            isCollised = true;
        }
    }

    void hideBall(){
        controller.magicAudio2.Play();
        TweenScale.Begin(gameObject, 0.3f, Vector3.zero);
        controller.checkFinish();
    }

    void gameOver(){
        controller.gameOver();
    }

    void OnTriggerExit2D(Collider2D col){
        // Leaving an object named "blueSquare" clears the border flag set on entering a border.
        if(col.gameObject.name.Contains("blueSquare")) isCollisedWithBorder = false;
        // Leaving a hole removes the placed state, so checkFinish no longer counts that ball.
        if(col.gameObject.name.Contains("lunka")) isTruePos = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
