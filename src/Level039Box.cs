/*
 * Lets the player choose the ball's starting box. The first tap on any box while the controller's
 * isStart is set clears isStart, plays a click, places the ball on this box with the ball's own z,
 * and enables its arrows. isBusy marks a box that holds a ball; the ball's sweep and the arrows
 * treat such a box as blocked.
 */
using UnityEngine;

public class Level039Box : MonoBehaviour
{
    public bool isBusy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTouchDown(Vector2 pos){
        // Each line looks the controller up again with FindObjectOfType; every line reaches the
        // same first match.
        if(FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().isStart){
            // Clearing isStart first makes only one box become the start, and later taps are
            // ignored.
            FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().isStart = false;
            FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().clickAudio.Play();
            FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().ball.transform.position = new Vector3(transform.position.x, transform.position.y, 
                    FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().ball.transform.position.z);
            FindObjectOfType<Level039Controller>().GetComponent<Level039Controller>().ball.GetComponent<Level039Ball>().enableArrows();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
