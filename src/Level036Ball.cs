/*
 * Moves the ball in a straight line on every frame while one of its four direction flags is set,
 * and stops it next to any object whose name contains "button". Level036Desk sets one flag for
 * each swipe and sets its isRunning flag to block further swipes; the ball clears isRunning 0.1 s
 * after it stops. Touching the object named "exit" deactivates the desk. One second later it
 * shrinks "Items" to zero and disables the ball's collider, and 1.5 s after that it plays the
 * toolbox sound and opens the exit.
 */
using UnityEngine;

public class Level036Ball : MonoBehaviour
{
    public bool isSwipeRight, isSwipeLeft, isSwipeTop, isSwipeBottom;

    public GameObject audioCol, toolboxAudio, desk;

    Level036Desk deskController;
    AudioSource colisSource;
    // Start is called before the first frame update
    void Start()
    {
        // The desk is looked up once at start, so the desk object must be active in the scene when
        // this runs.
        deskController = FindObjectOfType<Level036Desk>().GetComponent<Level036Desk>();
        colisSource = audioCol.GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.name.Contains("button")){
            // The ball tweens back 0.40 units from the button on the axis it was travelling.
            // Example: moving right into a button at x = 2.0 ends at x = 1.6 over 0.05 s and keeps
            // the ball's own y.
            if(isSwipeRight) TweenPosition.Begin(gameObject, 0.05f, new Vector3(col.gameObject.transform.localPosition.x - 0.40f, gameObject.transform.localPosition.y,
                                                                                col.gameObject.transform.localPosition.z));
            if(isSwipeLeft) TweenPosition.Begin(gameObject, 0.05f, new Vector3(col.gameObject.transform.localPosition.x + 0.40f, gameObject.transform.localPosition.y,
                                                                                col.gameObject.transform.localPosition.z));
            if(isSwipeBottom) TweenPosition.Begin(gameObject, 0.05f, new Vector3(gameObject.transform.localPosition.x, col.gameObject.transform.localPosition.y + 0.40f,
                                                                                col.gameObject.transform.localPosition.z));
            if(isSwipeTop) TweenPosition.Begin(gameObject, 0.05f, new Vector3(gameObject.transform.localPosition.x, col.gameObject.transform.localPosition.y - 0.40f,
                                                                                col.gameObject.transform.localPosition.z));
            // This runs 0.1 s later, after the 0.05 s tween has ended, so the desk only accepts a
            // new swipe once the ball has settled.
            Invoke("setIsRunning", 0.1f);
            colisSource.Play();
            // Clearing every flag stops Update from pushing the ball on each frame, which would
            // otherwise fight the tween.
            isSwipeRight = isSwipeLeft = isSwipeTop = isSwipeBottom = false;
        }  

        if(col.gameObject.name == "exit") {
            deskController.gameObject.SetActive(false);
            col.gameObject.GetComponent<AudioSource>().Play();
            // The delays chain: hideDesk runs after 1 s and then calls openDoor 1.5 s later, so
            // the door opens 2.5 s after the exit is reached.
            Invoke("hideDesk", 1f);
        }

    }

    void setIsRunning(){
        deskController.isRunning = false;
    }

    void hideDesk(){
        TweenScale.Begin(GameObject.Find("Items").gameObject, 0.5f, Vector3.zero);
        // With the collider off, no further trigger can restart movement or repeat the exit
        // sequence while the items shrink.
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        Invoke("openDoor", 1.5f);
        
    }

    /// <summary>
    /// Public, but inside this file it is reached only through the Invoke in hideDesk.
    /// </summary>
    public void openDoor(){
        toolboxAudio.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
        // The ball moves 0.08 local units per frame, so its speed follows the frame rate. The
        // else-if lets right win over left and top win over bottom, but a horizontal and a
        // vertical flag would both apply; the desk sets only one flag per swipe.
        if(isSwipeRight) {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + 0.08f, gameObject.transform.localPosition.y, 
                                                                gameObject.transform.localPosition.z);

        } else if (isSwipeLeft){
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 0.08f, gameObject.transform.localPosition.y, 
                                                                gameObject.transform.localPosition.z);
        }
        if(isSwipeTop) {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 0.08f,
                                                                 gameObject.transform.localPosition.z);
        } else if(isSwipeBottom) {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 0.08f,
                                                                 gameObject.transform.localPosition.z);
        }
    }
}
