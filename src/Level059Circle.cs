/*
 * Drag-and-swap piece for a number grid. Touch down lifts the piece and remembers its return spot,
 * and dragging follows the pointer. The last other circle it entered becomes the swap target. On
 * release the two pieces tween into each other's places and the controller swaps their array
 * slots; with no target the piece snaps back.
 */
using UnityEngine;

public class Level059Circle : MonoBehaviour
{
    private GameObject lastColideObj;
    private Vector3 startPos;
    private Vector3 posCurrentObj;

    /// <summary>
    /// Value that the controller adds up in its row and column sums.
    /// </summary>
    public int number; 
    
    private Level059Controller controller;
    
    void Start()
    {
        startPos = gameObject.transform.position;
        controller = GameObject.Find("Items").GetComponent<Level059Controller>();
        // This global Unity setting reports only one touch, so a second finger can't drag another
        // piece at the same time.
        Input.multiTouchEnabled = false;
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col){
        if (col.gameObject.name.Contains("circle")){
            lastColideObj = col.gameObject;
        }
    }
    
    void OnTouchDown(Vector2 pos){
        nullLastColide();
        // Lowering z by 1 moves the piece one unit nearer a camera looking down +z, so it draws
        // over the others while dragged.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.localPosition.z-1);
        // The return spot keeps the current local x and y with the original z, so a released piece
        // drops back to its resting depth.
        posCurrentObj = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y, startPos.z);
        this.GetComponent<AudioSource>().Play();
    }

    void OnTouchDrag(Vector2 pos){
        // The controller disables all colliders while a swap settles, which freezes dragging until
        // the sums are checked.
        if (GetComponent<Collider2D>().enabled){
        Vector3 posWorld  = Camera.main.ScreenToWorldPoint(pos);
        transform.position =  new Vector3(posWorld.x, posWorld.y, gameObject.transform.position.z);
        }
    }

    void OnTouchUp(){
        if (lastColideObj != null){
            Vector3 posStart = lastColideObj.transform.localPosition;
            // posStart is read before the nudge, so this piece takes the partner's original
            // position while the partner is moved 0.5 nearer during its tween.
            lastColideObj.transform.localPosition = new Vector3(lastColideObj.transform.localPosition.x,lastColideObj.transform.localPosition.y, lastColideObj.transform.localPosition.z-0.5f);
            
            TweenPosition.Begin(gameObject, 0.2f, posStart);
            TweenPosition.Begin(lastColideObj, 0.2f, posCurrentObj);
            controller.chancheArrPos(gameObject, lastColideObj);
            // Both pieces forget the pairing, so a stale target can't set off a second swap.
            lastColideObj.GetComponent<Level059Circle>().lastColideObj = null;
            lastColideObj = null;
        }
        else {
            // Zero duration snaps the piece straight back without animation.
            TweenPosition.Begin(gameObject, 0.0f, posCurrentObj);
        }
        this.GetComponent<AudioSource>().Play(); 
    }

    void nullLastColide() {
        lastColideObj = null;
    }
}
