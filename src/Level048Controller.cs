/*
 * Moves the circles around a clicked button. The colliders group is placed on the button, and its
 * numbered child triggers switch on one per 0.02 s so Level048Collider records what they reach.
 * checkCircles then shifts each recorded object into the next one's place. After each turn
 * checkFinish tests every finish collider; when all are filled, the board shrinks to zero and the
 * exit opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level048Controller : MonoBehaviour {
    public GameObject colliders;
    public GameObject bigCollider;
    public GameObject[] arrFinishColliders;
    public AudioSource magicAudio;
    public AudioSource clickAudio;
    /// <summary>
    /// Number of the next child to enable, whose name is "colider" plus this value. It starts at 1,
    /// and checkCircles resets it.
    /// </summary>
    private int collidersChildIndex = 1;
    /// <summary>
    /// Holds six positions, so each sweep is expected to collect at most six objects.
    /// </summary>
    private Vector3[] arrPositions = new Vector3[6];

	// Use this for initialization
	void Start () {
	    
	}

    public void clickToButton(GameObject button)
    {
        clickAudio.Play();
        colliders.transform.position = button.transform.position;
        colliders.GetComponent<Level048Collider>().arrCircles.Clear();
        enableColiders();
    }

    private void enableColiders()
    {
        for(int i = 0; i < colliders.transform.childCount; i++)
        {
            // Example with four children: colider1 to colider4 switch on at 0, 0.02, 0.04 and 0.06
            // s. At colider4 the index equals childCount, so the re-call just scheduled is
            // cancelled and checkCircles runs 0.2 s later. If no child name matches, the chain
            // stops without a check.
            if(colliders.transform.GetChild(i).gameObject.name == "colider" + collidersChildIndex)
            {
                colliders.transform.GetChild(i).gameObject.SetActive(true);
                Invoke("enableColiders", 0.02f);
                if(collidersChildIndex == colliders.transform.childCount)
                {
                    CancelInvoke();
                    Invoke("checkCircles", 0.2f);
                }
                collidersChildIndex++;
                return;
            }
        }
    }

    private void checkCircles()
    {
        collidersChildIndex = 1;
        // Parks the group at (4, 0, 0) and switches all its children off, ready for the next
        // click.
        colliders.transform.position = new Vector3(4, 0, 0);
        for(int i = 0; i < colliders.transform.childCount; i++)
        {
            colliders.transform.GetChild(i).gameObject.SetActive(false);
        }

        // With one object or none there is nothing to swap, so no finish check follows.
        if(colliders.GetComponent<Level048Collider>().arrCircles.Count > 1)
        {
            for (int i = 0; i < colliders.GetComponent<Level048Collider>().arrCircles.Count; i++) 
            {
                    arrPositions[i] = colliders.GetComponent<Level048Collider>().arrCircles[i].transform.position;
            }
            // A cyclic shift in entry order: with A, B, C collected, A goes to B's place, B to C's
            // and C to A's.
            for (int i = 0; i < colliders.GetComponent<Level048Collider>().arrCircles.Count; i++) 
            {
                if(i == colliders.GetComponent<Level048Collider>().arrCircles.Count - 1)
                {
                    TweenPosition.Begin(colliders.GetComponent<Level048Collider>().arrCircles[i], 0.1f, arrPositions[0]);
                }
                else
                {
                    TweenPosition.Begin(colliders.GetComponent<Level048Collider>().arrCircles[i], 0.1f, arrPositions[i + 1]);
                }
            }
            Invoke("checkFinish", 0.5f);
        }
    }

    public void checkFinish()
    {
        int count = 0;
        for(int i = 0; i < arrFinishColliders.Length; i++)
        {
            if(arrFinishColliders[i].GetComponent<Level048FinishCollider>().isCollised)
            {
                count++;
            }
        }
        // With an empty arrFinishColliders, 0 equals 0 and the level finishes.
        if(count == arrFinishColliders.Length)
        {
            magicAudio.Play();
            bigCollider.SetActive(true);
            Invoke("hideDesk", 0.5f);
        }
    }

    private void hideDesk()
    {
        // Scales the board to zero over 1 s; the door opens 1.3 s later.
        TweenScale.Begin(gameObject, 1, Vector3.zero);
        Invoke("openDoor", 1.3f);
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
