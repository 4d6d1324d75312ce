/*
 * Moves the ball to the free box found by its sweeping collider and fills the path with new balls.
 * While the ball is not moving, a trigger entry adds a free box to both arrEmptyBox and arrAllBox.
 * A trigger exit removes it from arrEmptyBox only, so arrAllBox keeps every free box crossed. move
 * tweens the ball to arrEmptyBox[0], hides the arrows, places newBall on every other collected box
 * and marks those boxes busy, then re-enables the arrows. If no arrow stays active and the
 * controller is not finished, the menu is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level039Ball : MonoBehaviour
{
    public List<GameObject> arrAllBox = new List<GameObject>();
    public List<GameObject> arrEmptyBox;
    public GameObject ballCollider;
    public GameObject newBall;
    public GameObject[] arrArrows;
    Level039Controller controller;
    bool isMove;
    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>();
    }

    public void enableArrows(){
        // The list is cleared on each new position, so only the boxes crossed by the next sweep
        // receive new balls.
        arrAllBox.Clear();
        for(int i = 0; i < arrArrows.Length; i++){
           arrArrows[i].SetActive(true);
           
        }
        // The arrows become active first, and their renderers appear 0.1 s later. That delay gives
        // arrows over busy boxes or borders time to deactivate through their triggers.
        Invoke("enableArrowRenderer", 0.1f);
        ballCollider.SetActive(true);
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        isMove = false;
    }

    void enableArrowRenderer(){
        int count = 0;
        for(int i = 0; i < arrArrows.Length; i++){
            arrArrows[i].GetComponent<SpriteRenderer>().enabled = true;
            if(arrArrows[i].activeSelf) count++;
        }
        print(count);
        // Example: if all four arrows deactivated themselves, count is 0, and the menu appears
        // unless the controller reports that the puzzle is finished.
        if(count == 0 && !controller.isFinish()){
             controller.showMenu();
        }
    }

    public void disableArrows(){
        
        for(int i = 0; i < arrArrows.Length; i++){
            arrArrows[i].GetComponent<SpriteRenderer>().enabled = false;
            arrArrows[i].SetActive(false);
        }
    }

    void newBalls(){
        controller.breakAudio.Play();
        // The destination box gets no spawned ball, because the moving ball itself ends up there.
        if(arrAllBox.Contains(arrEmptyBox[0])){
        arrAllBox.Remove(arrEmptyBox[0]);
        }
        for(int i = 0; i < arrAllBox.Count; i++){
            GameObject ball = Instantiate(newBall);
            ball.transform.parent = controller.transform;
            // The copy takes the box's x and y but keeps the z of the newBall prefab instance.
            ball.transform.position = new Vector3(arrAllBox[i].transform.position.x, arrAllBox[i].transform.position.y, ball.transform.position.z);
            arrAllBox[i].GetComponent<Level039Box>().isBusy = true;
        }
        arrEmptyBox.Clear();
    }

    public void move(){
       // With no free box recorded, nothing moves and only the collider is reset below.
       if(arrEmptyBox.Count > 0){
            controller.swipeAudio.Play();
            TweenPosition.Begin(gameObject, 0.2f, new Vector3(arrEmptyBox[0].transform.position.x, arrEmptyBox[0].transform.position.y, transform.position.z));
            disableArrows();
            // newBalls runs at 0.21 s, just after the 0.2 s tween, and enableArrows runs at 0.25
            // s, after the boxes have been marked busy.
            Invoke("newBalls", 0.21f);
            Invoke("enableArrows", 0.25f);
            isMove = true;
            ballCollider.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        // A zero-length tween returns the sweeping collider to the ball's centre whether or not
        // the ball moved.
        TweenPosition.Begin(ballCollider, 0f, Vector3.zero);
    }

    void OnTriggerEnter2D(Collider2D col){
        // isMove blocks recording while the ball is moving, so boxes crossed during the move are
        // not added; enableArrows clears it.
        if(isMove) return;

        if(col.gameObject.name.Contains("box")){
            if(!col.gameObject.GetComponent<Level039Box>().isBusy) {
                if(!arrEmptyBox.Contains(col.gameObject)) arrEmptyBox.Add(col.gameObject);
                if(!arrAllBox.Contains(col.gameObject)) arrAllBox.Add(col.gameObject);
            }
            else TweenPosition.Begin(ballCollider, 0f, ballCollider.transform.localPosition);
        }
        if(col.gameObject.name.Contains("border")){
            // A border stops the sweep in the same way as a busy box.
            TweenPosition.Begin(ballCollider, 0f, ballCollider.transform.localPosition);
        }
    }

    void OnTriggerExit2D(Collider2D col){
        if(isMove) return;
        if(col.gameObject.name.Contains("box") || col.gameObject.name.Contains("border")){
            if(arrEmptyBox.Contains(col.gameObject)) arrEmptyBox.Remove(col.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
