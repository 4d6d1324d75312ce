/*
 * Judges a memory tile game. Level044Znak tiles call setObject after they turn face up. The first
 * call is stored, and the second is compared with it by tipe. Equal types on two different tiles
 * remove both, lower chipCoupleCount and drop the tiles from arrChips; when the count reaches
 * zero, the exit opens and the desk fades. Different types flip both tiles back, and
 * screenCollider is turned off after a short delay in both cases.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level044Controller : MonoBehaviour
{
    public GameObject screenCollider;
    public GameObject desk;


    [HideInInspector] public GameObject firstObj;
    [HideInInspector] public GameObject secondObj;

    public List<GameObject> arrChips = new List<GameObject>();

    public AudioSource audioSucces;
    public AudioSource errorAudio;
    public int openCount;
    /// <summary>
    /// Pairs left to find. With the default 1, the first match finishes the level.
    /// </summary>
    public int chipCoupleCount = 1;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setObject(GameObject obj)
    {
        if(firstObj == null)
        {
            firstObj = obj;
        }
        else
        {
            secondObj = obj;
            // The firstObj != obj test stops a tile from matching itself.
            if (firstObj.GetComponent<Level044Znak>().tipe == obj.GetComponent<Level044Znak>().tipe && firstObj != obj)
            {
                audioSucces.Play();
                firstObj.GetComponent<Level044Znak>().removeObj();
                // The second tile is removed 0.1 seconds later, and that step also hides
                // screenCollider and zeroes openCount.
                Invoke("removeSecomdObj", 0.1f);
                chipCoupleCount -= 1;

                if(chipCoupleCount <= 0)
                {
                    GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
                    TweenColor.Begin(desk, 0.1f, Color.clear);
                }
                arrChips.Remove(firstObj);
                arrChips.Remove(secondObj);
                // secondObj is kept so that the delayed removeSecomdObj can still reach it.
                firstObj = null;
                
            }
            else
            {
                // Both tiles flip back after 0.1 seconds through hideChips.
                firstObj.GetComponent<Level044Znak>().hideChips();
                obj.GetComponent<Level044Znak>().hideChips();
                errorAudio.Play();
                firstObj = null;
                // screenCollider is hidden after 0.3 seconds.
                Invoke("disableScreenCollider", 0.3f);
            }
        }
    }

    void disableScreenCollider()
    {
        screenCollider.SetActive(false);
    }

    void moveChips()
    {
        Vector3 pos1 = secondObj.transform.position;
        GameObject objChip = arrChips[Random.Range(0, arrChips.Count)];

        if (objChip == secondObj || objChip == secondObj)
        {
            moveChips();
        }
        else
        {
            TweenPosition.Begin(secondObj, 0.2f, objChip.transform.position);
            TweenPosition.Begin(objChip, 0.2f, pos1);
        }
        screenCollider.SetActive(false);
    }

    void removeSecomdObj()
    {
        secondObj.GetComponent<Level044Znak>().removeObj();
        screenCollider.SetActive(false);

        // Resets the open-tile count for the next pair.
        openCount = 0;
    }
}
