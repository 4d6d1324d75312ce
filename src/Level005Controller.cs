/*
 * Runs a two-paper puzzle. Clicking a picture plays its rotate animation. The first click on each
 * picture also drops the paper behind it into view with a sound. Clicking a dropped paper toggles
 * it between a centred close-up and its dropped pose, and hidePaper puts any visible paper back
 * into that pose. The drop position recorded in clickToPicture is the pose the toggle returns to,
 * so a paper should drop before it is toggled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level005Controller : MonoBehaviour
{
    public GameObject paper1;
    public GameObject paper2;
    public GameObject digitalLock;
    public GameObject door;

    private bool isPaper1Scaled;
    private bool isPaper2Scaled;
    private bool isPaper1Visible;
    private bool isPaper2Visible;
    private Vector3 paper1StartScale;
    private Vector3 paper2StartScale;
    private Vector3 paper1StartPos;
    private Vector3 paper2StartPos;
    public AudioSource boomAudio;
    public AudioSource swipeAudio;
    void Start()
    {
        // World scale at start, used as the scale a paper returns to when its close-up is closed.
        paper1StartScale = paper1.transform.lossyScale;
        paper2StartScale = paper2.transform.lossyScale;
    }

    void onOpenDoor()
    {
        // Half a second later the lock is parented to the door, so it moves with the door from
        // then on.
        Invoke("setLockParent", 0.5f);
    }
    void setLockParent()
    {
        digitalLock.transform.parent = door.transform;
    }

    public void clickToPicture(GameObject go)
    {
        go.GetComponent<Animator>().SetTrigger("rotate");
        // The right-hand picture drives paper2 and any other picture drives paper1. The animator
        // trigger fires on every click, even after the paper has dropped.
        if (go.name == "kartina_right")
        {
           if (isPaper2Visible)
            {
                return;
            }

            paper2StartPos = new Vector3(paper2.transform.position.x, -0.9f, -1);

            TweenPosition.Begin(paper2, 2f, paper2StartPos);
            TweenRotation.Begin(paper2, 2f, Quaternion.Euler(new Vector3(0, 0, 300)));
            isPaper2Visible = true;
        }
        else
        {
            if (isPaper1Visible)
            {
                return;
            }
            paper1StartPos = new Vector3(paper1.transform.position.x, -0.9f, -1);
            TweenPosition.Begin(paper1, 2f, paper1StartPos);
            TweenRotation.Begin(paper1, 2f, Quaternion.Euler(new Vector3(0, 0, 160)));
            isPaper1Visible = true;
        }
        boomAudio.Play();
    }
    public void clickToPaper1()
    {
        if (!isPaper1Scaled)
        {
            TweenScale.Begin(paper1, .5f, new Vector3(1, 1, 1));
            TweenPosition.Begin(paper1, .5f, new Vector3(0, 0, 0));
            TweenRotation.Begin(paper1, .5f, Quaternion.Euler(Vector3.zero));
        }
        else
        {
            // Closing restores scale and position only, so the paper keeps the zero rotation set
            // when the close-up opened.
            TweenScale.Begin(paper1, .5f, paper1StartScale);
            TweenPosition.Begin(paper1, .5f, paper1StartPos);
        }
        swipeAudio.Play();
        isPaper1Scaled = !isPaper1Scaled;
    }

    public void clickToPaper2()
    {
        if (!isPaper2Scaled)
        {
            // Negative x and y scale flips the paper along both axes for its close-up.
            TweenScale.Begin(paper2, .5f, new Vector3(-1, -1, 1));
            TweenPosition.Begin(paper2, .5f, new Vector3(0.27f, -0.86f, 0f));
            TweenRotation.Begin(paper2, .5f, Quaternion.Euler(Vector3.zero));
        }
        else
        {
            TweenScale.Begin(paper2, .5f, paper2StartScale);
            TweenPosition.Begin(paper2, .5f, paper2StartPos);
        }
        isPaper2Scaled = !isPaper2Scaled;
        swipeAudio.Play();
    }
    public void hidePaper() {
        if (isPaper1Visible)
        {
            // Forcing the flag true makes the click method take its closing branch, and its toggle
            // then leaves the flag false.
            isPaper1Scaled = true;
            clickToPaper1();
        }
        if (isPaper2Visible)
        {
            isPaper2Scaled = true;
            clickToPaper2();
        }
    
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
