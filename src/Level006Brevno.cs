/*
 * Handles one draggable log in a grate puzzle. A log released over the active slot trigger snaps
 * into that slot and locks itself. It also raises the floor height the grate settles at, and the
 * rope drops the grate there. A log released anywhere else slides back to its start. Several logs
 * share the three slot colliders, and the active one decides the stage, so slots fill one, two,
 * three in order. Filling the third opens the exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level006Brevno : MonoBehaviour
{
    public GameObject brevnoCollider1;
    public GameObject brevnoCollider2;
    public GameObject brevnoCollider3;
    public GameObject toolbox;
    private Vector3 startPos;
    private bool isCollision;
    public AudioSource clickAudio;
    private Level006Rope ropeController;
    private Level006Reshetka reshetkaController;
    // Start is called before the first frame update
    void Start()
    {
        startPos = gameObject.transform.position;
        ropeController = FindObjectOfType<Level006Rope>().GetComponent<Level006Rope>();
        reshetkaController = FindObjectOfType<Level006Reshetka>().GetComponent<Level006Reshetka>();

    }
    void OnTouchDown(Vector2 pos)
    {
        // A zero-length tween to the current position retargets any return tween under way, so
        // that tween stops pulling the log back.
        TweenPosition.Begin(gameObject, 0f, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
        clickAudio.Play();
        // Cancels a pending sorting-order reset, so the log cannot drop behind others mid-drag.
        CancelInvoke();
    }
    void OnTouchUp()
    {
        if (!isCollision)
        {
            TweenPosition.Begin(gameObject, .4f, startPos);
        }
        else
        {
           // Stages: slot one active and two not means the first slot, two active without three
           // means the second, and anything else means the third. Grate floor heights are 1.25,
           // 2.2 and 2.82. The z values step 0, -0.1, -0.2, so each later log sits nearer the
           // camera.
           if (!brevnoCollider2.activeSelf && brevnoCollider1.activeSelf)
            {
                ropeController.reshotkaY = 1.25f;
                brevnoCollider1.SetActive(false);
                brevnoCollider2.SetActive(true);
                gameObject.GetComponent<DragListener>().isTouch = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            TweenPosition.Begin(gameObject, .5f, new Vector3(brevnoCollider1.transform.position.x, brevnoCollider1.transform.position.y, 0f));
            }
            else if (brevnoCollider2.activeSelf && !brevnoCollider3.activeSelf)
            {
                ropeController.reshotkaY = 2.2f;
                brevnoCollider3.SetActive(true);
                gameObject.GetComponent<DragListener>().isTouch = false;
                brevnoCollider2.SetActive(false);
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

                TweenPosition.Begin(gameObject, .5f, new Vector3(brevnoCollider2.transform.position.x, brevnoCollider2.transform.position.y, -0.1f));

            }
            else
            { 
                brevnoCollider3.SetActive(false);

                TweenPosition.Begin(gameObject, .5f, new Vector3(brevnoCollider3.transform.position.x, brevnoCollider3.transform.position.y, -0.2f));
                ropeController.reshotkaY = 2.82f;
                gameObject.GetComponent<DragListener>().isTouch = false;
                Invoke("openDoor", 1.2f);

                // The rope's collider goes off too, so the grate can no longer be pulled once the
                // last log is in.
                ropeController.GetComponent<BoxCollider2D>().enabled = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

            }
            ropeController.reshetkaToPos();

        }

        Invoke("setOrderInLayer", .4f);

    }
    void setOrderInLayer()
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
       if(col.gameObject.name.Contains("brevno_collider"))
        {

            // Slot contact is ignored while the grate itself overlaps a slot collider. The log
            // named koren only counts once the third slot is active, so it can only go in last.
            if (!reshetkaController.isCollision)
            {
                if (!brevnoCollider3.activeSelf && gameObject.name == "koren")
                {
                    return;
                }
                else
                {
                    isCollision = true;
                }
            }
        }
    }  
    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("brevno_collider"))
        {
            isCollision = false;
        }
    }
    public void openDoor()
    {
        toolbox.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
    // Update is called once per frame
    void Update()
    {
        
    }   
}
