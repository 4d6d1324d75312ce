/*
 * Runs the fruit-cutting level by dropping the watermelon and the orange in turn and turning
 * swipes into a slash effect. moveFruits runs in a timed loop: each drop schedules the next pick
 * after 1.5 seconds and a reset to the top after 2 seconds. Touch input is ignored until
 * onKatanaClick sets isHasKata. During a touch, the empty object follows the finger.
 * Level003Collider raises the counters and calls checkFinish, which stops the loop and opens the
 * exit once both counters reach 10.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level003Controller : MonoBehaviour
{

    public GameObject empty;
    public GameObject swipeAudio;
    public GameObject swipeSplashAudio;
    public GameObject arbuz;
    public GameObject arbuz_part2;
    public GameObject orange;
    public GameObject orange_part2;
    public GameObject attack;
    public GameObject orange_spray;
    public GameObject arbuz_spray;
    public GameObject lbl_arbuz_count;
    public GameObject lbl_orange_count;

    /// <summary>
    /// True from the start of a drop until the fruit is lifted back up 2 seconds later.
    /// </summary>
    bool isArbuzFlying;
    bool isOrangeFlying;
    bool isDrag;
    bool isHasKata;
    
    public int arbuz_count;
    public int orangeCount;
    /// <summary>
    /// Cleared at each drop so Level003Collider runs its landing reset once for that fall.
    /// </summary>
    public bool isOrange;
    public bool isArbuz;
    
    // Start is called before the first frame update
    void Start()
    {
        Invoke("moveFruits", 1f);
        TweenColor.Begin(attack, 0, new Color(1, 1, 1, 0));
    }
    public void onKatanaClick()
    {
        isHasKata = true;
    }
    void moveFruits()
    {
        // A coin flip picks the watermelon only when it is not already falling. Otherwise the
        // orange goes if it is free.
        if(UnityEngine.Random.Range(0,2) == 1 && !isArbuzFlying)
        {
            moveArbuz();
        }else if(!isOrangeFlying)
        {
            moveOrange();
        }else
        {
            // Because picks come every 1.5 seconds and falls last 2 seconds, the last fruit is
            // usually still falling. In that case this re-rolls until the coin lands on the free
            // fruit.
            moveFruits();
        }
    }

    void moveArbuz()
    {
        // Only y changes: the fruit tweens from its current height down to -2.5 over 2 seconds.
        TweenPosition.Begin(arbuz, 2f, new Vector3(arbuz.transform.position.x, -2.5f, arbuz.transform.position.z));
        isArbuzFlying = true;
        isArbuz = false;
        Invoke("moveFruits", 1.5f);
        Invoke("stopArbuzFlying", 2f);
    }

    void moveOrange()
    {
        TweenPosition.Begin(orange, 2f, new Vector3(orange.transform.position.x, -2.5f, orange.transform.position.z));
        isOrangeFlying = true;
        isOrange = false;
        Invoke("moveFruits", 1.5f);
        Invoke("stopOrangeFlying", 2f);
    }

    void stopArbuzFlying()
    {
        // The snap back to y 5 is instant, ready for the next drop.
        TweenPosition.Begin(arbuz, 0, new Vector3(arbuz.transform.position.x, 5f, arbuz.transform.position.z));
        // Re-enables the collider that a cut switched off.
        arbuz.GetComponent<BoxCollider2D>().enabled = true;
        isArbuzFlying = false;
    }

    void stopOrangeFlying()
    {
        isOrangeFlying = false;
        TweenPosition.Begin(orange, 0, new Vector3(orange.transform.position.x, 5f, orange.transform.position.z));
        orange.GetComponent<BoxCollider2D>().enabled = true;
    }
  
    float touchDownX;
    float touchDownY;
    float touchDragX;
    float touchDragY;

    void OnTouchDown(Vector2 pos)
    {
        // All three touch handlers return early until the katana has been picked.
        if(!isHasKata) { return; }
        touchDownX = pos.x;
        touchDownY = pos.y;
        touchDragX = pos.x;
        touchDragY = pos.y;
        Vector3 v =  Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
        // The finger's screen position is converted to world space and z is flattened to 0 so
        // empty stays on the play plane.
        empty.transform.position = new Vector3(v.x, v.y, 0);
    }

    void OnTouchDrag(Vector2 pos)
    {
        if (!isHasKata) { return; }
        touchDragX = pos.x;
        touchDragY = pos.y;
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
        empty.transform.position = new Vector3(v.x, v.y, 0);
    }

    void OnTouchUp()
    {
        if (!isHasKata) { return; }
        // On release, empty is moved to x 5, keeping its y.
        empty.transform.position = new Vector3(5, empty.transform.position.y, 0);
        Vector3 v = Vector3.zero;
        // A swipe needs more than 10 of horizontal travel in either direction; vertical travel
        // alone never shows the slash.
        if (touchDownX - touchDragX < -10 || touchDownX - touchDragX > 10)
        {
            swipeAudio.GetComponent<AudioSource>().Play();
            TweenColor.Begin(attack, 0, new Color(1, 1, 1, 1));
            // The slash angle depends on the swipe direction. Down at (100,200) and dragged to
            // (150,180) gives dx -50 and dy 20, so the angle is 7 degrees. If dy is exactly 0, no
            // branch matches and the previous rotation is kept.
            if (touchDownX - touchDragX < -10 && touchDownY - touchDragY < 0)
            {
                attack.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 50));
                
            }
            else if (touchDownX - touchDragX < -10 && touchDownY - touchDragY > 0)
            {
                attack.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
            }

            if (touchDownX - touchDragX > 10 && touchDownY - touchDragY > 0)
            {
                attack.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 50));
            }
            else if (touchDownX - touchDragX > 10 && touchDownY - touchDragY < 0)
            {
                attack.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
            }



            // The slash is placed at the midpoint of the swipe. For example, (100,200) to
            // (150,180) puts it at screen (125,190), which is then converted to world space.
            v = Camera.main.ScreenToWorldPoint(new Vector3((touchDownX + touchDragX)/2, (touchDownY + touchDragY) / 2, -1.1f));
            attack.transform.position = new Vector3(v.x, v.y, attack.transform.position.z);

            // The slash stays fully visible for 0.2 seconds, and then hideAttack fades it over 0.3
            // seconds.
            Invoke("hideAttack", 0.2f);
        }

    }

    void hideAttack()
    {
        TweenColor.Begin(attack, 0.3f, new Color(1, 1, 1, 0));
    }

    public void checkFinish()
    {
        // The target is a fixed 10 for each fruit.
        if(arbuz_count == 10 && orangeCount == 10)
        {
            // Cancels every pending Invoke on this component, including the next moveFruits and
            // any pending reset to the top. It runs before openDoor is scheduled so that call
            // survives.
            CancelInvoke();
            arbuz.SetActive(false);
            orange.SetActive(false);
            empty.GetComponent<AudioSource>().Play();
            Invoke("openDoor", 0.6f);
        }
    }

    public void openDoor()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<AudioSource>().Play();
        // Needs a GameObject named Exit that has an Exit component in the scene.
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
