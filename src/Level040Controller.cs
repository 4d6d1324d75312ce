/*
 * Runs a grid-sum puzzle. checkFinish adds each enabled button's chislo into per-column totals
 * (buttons matched by exact x against arrPosX) and per-row totals (exact y against arrPosY).
 * getHorisontal and getVertical then compare each total with the target held by a pair of markers
 * and set both markers finished or unfinished. When every line matches, the controller plays a
 * sound, enables deskCollider, slides itself away after two seconds and opens the exit one second
 * later. Start must run before checkFinish so that both total lists hold five entries.
 */
using System.Collections;
using UnityEngine;

public class Level040Controller : MonoBehaviour
{
    public GameObject[] arrButtons;

    public GameObject[] arrPassesVer;
    public GameObject[] arrPassesHor;

    public GameObject deskCollider;

    public GameObject closeBtn;


    /// <summary>
    /// Boxed int totals, one per grid line, indexed like arrPosX and arrPosY.
    /// </summary>
    private ArrayList arrChislosX = new ArrayList();
    private ArrayList arrChislosY = new ArrayList();

    /// <summary>
    /// Positions are compared with exact float equality, so a button counts only when it sits
    /// exactly on one of these values. For example, a button at x 0.65 adds its chislo to
    /// arrChislosX[1].
    /// </summary>
    private float[] arrPosX = new float[] { -1.3f, -0.65f, 0f, 0.65f, 1.3f };
    private float[] arrPosY = new float[] { -0.5f, 0.25f, 1f, 1.75f, 2.5f };

    private int horisontalCount;
    private int verticalCount;

    public AudioSource magicAudio;
    public AudioSource clickAudio;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            arrChislosX.Add(0);
            arrChislosY.Add(0);
        }
    }

    public void checkFinish()
    {

        // Totals are reset on every check so they reflect only the current button positions.
        for (int i = 0; i < arrChislosX.Count; i++)
        {
            arrChislosX[i] = 0;
            arrChislosY[i] = 0;
        }

        for (int i = 0; i < arrButtons.Length; i++)
        {
            for (int j = 0; j < arrPosX.Length; j++)
            {   
                if (arrButtons[i].transform.position.x == arrPosX[j] && arrButtons[i].GetComponent<Level040Button>().isEnable)
                {

                    arrChislosX[j] = (int)arrChislosX[j] + arrButtons[i].GetComponent<Level040Button>().chislo;               
                }
            }
            for (int j = 0; j < arrPosY.Length; j++)
            {
                if (arrButtons[i].transform.position.y == arrPosY[j] && arrButtons[i].GetComponent<Level040Button>().isEnable)
                {
                    arrChislosY[j] = (int)arrChislosY[j] + arrButtons[i].GetComponent<Level040Button>().chislo;
                }
            }
        }



        getHorisontal();
        getVertical();

        // Integer division, because each line has two markers: with 10 horizontal markers, all 5
        // lines must match.
        if (horisontalCount == arrPassesHor.Length / 2 && verticalCount == arrPassesVer.Length / 2)
        {
            Invoke("hideDesk", 2);
            magicAudio.Play();
            deskCollider.SetActive(true);
        }


    }

    void getHorisontal()
    {
        horisontalCount = 0;
        for (int i = 0; i < arrChislosX.Count; i++)
        { 
            // The marker at the even index i*2 holds the target, and its partner at i*2+1 only
            // mirrors the state. arrPassesHor needs at least 2 * arrChislosX.Count entries.
            if (arrPassesHor[i * 2].GetComponent<Level040Button>().chislo == (int)arrChislosX[i])
            {
                arrPassesHor[i * 2].GetComponent<Level040Button>().setFinished();
                arrPassesHor[i * 2 + 1].GetComponent<Level040Button>().setFinished();
                horisontalCount++;
            }
            else
            {
                arrPassesHor[i * 2 + 1].GetComponent<Level040Button>().unFinished();
                arrPassesHor[i * 2].GetComponent<Level040Button>().unFinished();
            }
        }
    }

    void getVertical()
    {
        verticalCount = 0;
        for (int i = 0; i < arrChislosY.Count; i++)
        {
            // Vertical markers run opposite to arrPosY. Marker pair 0 is compared with
            // arrChislosY[4], the row at y 2.5, and pair 4 with the row at y -0.5.
            if (arrPassesVer[i * 2].GetComponent<Level040Button>().chislo == (int)arrChislosY[4 - i])
            {
                arrPassesVer[i * 2].GetComponent<Level040Button>().setFinished();
                arrPassesVer[i * 2 + 1].GetComponent<Level040Button>().setFinished();
                verticalCount++;
            }
            else
            {
                arrPassesVer[i * 2 + 1].GetComponent<Level040Button>().unFinished();
                arrPassesVer[i * 2].GetComponent<Level040Button>().unFinished();
            }
        }
    }

    void hideDesk()
    {
        // Slides to x 5.4 over one second and keeps y. openDoor is scheduled to fire as the slide
        // ends.
        TweenPosition.Begin(gameObject, 1, new Vector3(5.4f, gameObject.transform.position.y));
        Invoke("openDoor", 1);
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Needs an active object named Exit in the scene.
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
