/*
 * Sets up and judges the board. On start it clones a piece onto each cell not named "pointCenter".
 * Later it resets or reopens all cell colliders when a piece asks, and ends the level once pieces
 * are removed down to one. disableColliders also clears every cell's occupied flag, so once
 * enableColliders reopens them, triggers rebuild occupancy.
 */
using UnityEngine;

public class Level025Controller : MonoBehaviour
{
    public GameObject circle;
    public GameObject desk;

    public GameObject[] arrEmptyCells;
    public GameObject[] arrCircles;
    public GameObject bigCollider;
    public AudioSource magicAudio;
    public AudioSource clickAudio;

    private void Start()
    {
        Input.multiTouchEnabled = false;
        var length = 0;
        for (var i = 0; i < arrEmptyCells.Length; i++)
        {
            // This first pass only sizes arrCircles.
            if (!arrEmptyCells[i].name.Contains("pointCenter"))
            {
                length++;
            }
        }
        arrCircles = new GameObject[length];
        for (var i = 0; i < arrEmptyCells.Length; i++)
        {
            if (!arrEmptyCells[i].name.Contains("pointCenter"))
            {
                var Cloned = Instantiate(circle) as GameObject;
                arrCircles[i] = Cloned;
                // Each clone sits 0.1 in front of its cell in z and is named after this object
                // plus the cell index.
                Cloned.transform.position = arrEmptyCells[i].transform.position + new Vector3(0f, 0f, -0.1f);
                Cloned.transform.parent = desk.transform;
                Cloned.name = this.name + i;
            }
        }
    }

    public void disableColliders()
    {
        for (var i = 0; i < arrEmptyCells.Length; i++)
        {
            arrEmptyCells[i].GetComponent<Level025Point>().isCollised = false;
            arrEmptyCells[i].GetComponent<CircleCollider2D>().enabled = false;
        }
    }

    public void enableColliders()
    {
        for (var i = 0; i < arrEmptyCells.Length; i++)
        {
            arrEmptyCells[i].GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    public void checkFinish()
    {
        var count = 0;
        for (var i = 0; i < arrCircles.Length; i++)
        {
            if (!arrCircles[i].activeSelf)
            {
                count++;
            }
        }
        // The level is won when all pieces but one are inactive: with 5 pieces, 4 removed gives
        // count 4 == 5 - 1.
        if (count == arrCircles.Length - 1)
        {
            bigCollider.SetActive(true);
            magicAudio.Play();
            // hideDesk runs 1 s later and slides this object to (5,0,0) over 1 s; the door opens
            // 1.3 s after that.
            Invoke("hideDesk", 1f);
        }
    }

    private void hideDesk()
    {
        TweenPosition.Begin(this.gameObject, 1, new Vector3(5f, 0f, 0f));
        Invoke("openDoor", 1.3f);
    }
    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();

    }

    private void Update()
    {
        
    }
}
