/*
 * Finishes the rotation puzzle once every point reports itself aligned. The points are locked, the
 * exit opens and the circle turns opaque white. Three seconds later the animator gets its "hide"
 * trigger.
 */
using UnityEngine;

public class Level060Controller : MonoBehaviour
{
    public Level060Point[] arrPoint;
    public GameObject circle;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void checkFinish() {
        // Any unaligned point ends the check early. Points call this after each alignment, so only
        // the last alignment completes the level; an empty array completes at once.
        for (int i=0; i < arrPoint.Length; i++) {
            if (!arrPoint[i].isFinish){
                return;
            }
        }
        for (int i=0; i < arrPoint.Length; i++) {
            arrPoint[i].GetComponent<CircleCollider2D>().enabled = false;
        }
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_2();
        circle.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        Invoke("hideDesk",3);
        this.GetComponent<AudioSource>().Play();
    }

    public void hideDesk() {
        this.gameObject.GetComponent<Animator>().SetTrigger("hide");
    }
}
