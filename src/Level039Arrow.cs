/*
 * Handles one of the direction arrows around the ball in the box-filling puzzle. A tap tweens the
 * controller's collider object 7 units sideways or 7.5 units vertically over 0.35 s, and 0.38 s
 * later asks the ball to move. The arrow deactivates itself when it overlaps a busy box or a
 * border. The ball later counts the arrows that are still active to tell whether any move is left.
 */
using UnityEngine;

public class Level039Arrow : MonoBehaviour
{
    Level039Controller controller;
    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>();
    }

    void OnTouchDown(Vector2 pos){
        controller.clickAudio.Play();
        // The direction comes from substrings of the arrow's name, so each arrow's name should
        // contain only one of "left", "right", "top" or "bottom".
        if(gameObject.name.Contains("left")) TweenPosition.Begin(controller.collider, 0.35f, new Vector3(-7f, 0f, 0f));
        if(gameObject.name.Contains("right")) TweenPosition.Begin(controller.collider, 0.35f, new Vector3(7f, 0f, 0f));
        if(gameObject.name.Contains("top")) TweenPosition.Begin(controller.collider, 0.35f, new Vector3(0f, 7.5f, 0f));
        if(gameObject.name.Contains("bottom")) TweenPosition.Begin(controller.collider, 0.35f, new Vector3(0f, -7.5f, 0f));
        // 0.38 s falls just after the 0.35 s sweep, so the ball has collected the boxes the
        // collider crossed before it moves.
        Invoke("moveBall", 0.38f);
    }

    void moveBall(){
        controller.ball.GetComponent<Level039Ball>().move();
    }

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.name.Contains("box")){
            // An arrow pointing at a box that already holds a ball is hidden, so that direction
            // cannot be chosen.
            if(col.gameObject.GetComponent<Level039Box>().isBusy) gameObject.SetActive(false);
        }
        if(col.gameObject.name.Contains("border")) gameObject.SetActive(false);

    }

    void OnTriggerExit2D(Collider2D other){
        if(other.gameObject.name.Contains("border")){
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
