/*
 * Holds the shared distances and sounds for the ball puzzle and passes each swipe to every ball in
 * arrMoveObjects. scaleMinigame brings the puzzle to the centre at full scale and enables
 * swipeCollider, which each ball turns off while it moves. A ball that disappears into its hole
 * calls checkFinish, and when every ball is placed the puzzle slides away and the exit opens. A
 * wrong hole calls gameOver, which puts every ball back at its start.
 */
using UnityEngine;

public class Level037Controller : MonoBehaviour
{
    public GameObject[] arrMoveObjects;
    public GameObject swipeCollider, deskCol;

    public float moveDistance, moveColliderDistance;

    public AudioSource magicAudio, magicAudio2, swipeAudio, clickAudio, errorAudio;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void scaleMinigame(){
        // Swipes are accepted only after this runs, because swipeCollider is the object whose
        // activity the balls toggle.
        swipeCollider.SetActive(true);
        swipeAudio.Play();
        // The puzzle tweens to x = 0, y = 0 while keeping its current z, and to scale 1 on every
        // axis, both over 0.3 s.
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0f, 0f, gameObject.transform.position.z));
        TweenScale.Begin(gameObject, 0.3f, new Vector3(1f, 1f, 1f));
        // deskCol is turned off so that it no longer takes input once the puzzle is enlarged.
        deskCol.SetActive(false);
    }

    public void swipeLeft(){
        for(int i = 0; i < arrMoveObjects.Length; i++){
            arrMoveObjects[i].GetComponent<Level037Ball>().moveLeft();
            // Clearing partner right after moveLeft works because the move itself is delayed by
            // 0.15 s. Links from earlier swipes are dropped, and links made during this probe
            // survive until move runs.
            arrMoveObjects[i].GetComponent<Level037Ball>().partner = null;
        }
    }

    public void swipeRight(){
        for(int i = 0; i < arrMoveObjects.Length; i++){
            arrMoveObjects[i].GetComponent<Level037Ball>().moveRight();
            arrMoveObjects[i].GetComponent<Level037Ball>().partner = null;
        }
    }

    public void swipeTop(){
        for(int i = 0; i < arrMoveObjects.Length; i++){
            arrMoveObjects[i].GetComponent<Level037Ball>().moveTop();
            arrMoveObjects[i].GetComponent<Level037Ball>().partner = null;
        }
    }

    public void swipeBottom(){
        for(int i = 0; i < arrMoveObjects.Length; i++){
            arrMoveObjects[i].GetComponent<Level037Ball>().moveBottom();
            arrMoveObjects[i].GetComponent<Level037Ball>().partner = null;
        }
    }

    public void checkFinish(){
        // The level finishes only when the number of placed balls equals the array length, so a
        // single ball out of its hole blocks the finish.
        int count = 0;
        for(int i = 0; i < arrMoveObjects.Length; i++){
            if(arrMoveObjects[i].GetComponent<Level037Ball>().isTruePos) count++;
        }
        if(count == arrMoveObjects.Length) {
            magicAudio.Play();
            // The steps chain: hideDesk after 0.8 s, the slide lasts 1 s, and openDoor follows 1.2
            // s after the slide starts.
            Invoke("hideDesk", 0.8f);
        }
    }

    public void gameOver(){
        errorAudio.Play();
        for(int i = 0; i < arrMoveObjects.Length; i++){
            // Each ball is made kinematic and its box collider is re-enabled before it is put back
            // at its start position and scale.
            arrMoveObjects[i].GetComponent<Rigidbody2D>().isKinematic = true;
            arrMoveObjects[i].GetComponent<BoxCollider2D>().enabled = true;
            arrMoveObjects[i].GetComponent<Level037Ball>().toStartPos();
        }
    }

    /// <summary>
    /// Every ball is made kinematic before the Settings object handles the click.
    /// </summary>
    void showMenu(){
       for(int i = 0; i < arrMoveObjects.Length; i++){
            arrMoveObjects[i].GetComponent<Rigidbody2D>().isKinematic = true;
        }
        FindObjectOfType<Settings>().GetComponent<Settings>().OnClick();
    }

    void hideDesk(){
        // The puzzle slides to x = 5 over 1 s, and the door sound and opening follow 1.2 s later,
        // once the slide is over.
        TweenPosition.Begin(gameObject, 1f, new Vector3(5f, 0, 0f));
        Invoke("openDoor", 1.2f);

    }

    public void openDoor(){
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
