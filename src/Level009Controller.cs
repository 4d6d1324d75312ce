/*
 * Runs a bow puzzle. Once two items sit in the inventory, addToInventory moves both onto this
 * object, clears the inventory and shows the bow and arrow. Pressing a ball starts a power gauge
 * swinging. Releasing stops the gauge, flies the arrow toward that ball at a height set by the
 * gauge, then resets the arrow. CancelInvoke is used throughout, so starting a shot or adding an
 * item drops every pending timed call on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level009Controller : MonoBehaviour
{
    public GameObject arrow;
    public GameObject luk;
    public GameObject arrow2;
    public GameObject luk2;
    public GameObject power;
    public GameObject hp_power;
    public GameObject doorlock;
    public GameObject[] arrBalls;
    public AudioSource magicAudio;
    public AudioSource lukAudio;
    private Vector3 startPos;
    void Start()
    {
        // Arrow's ready position, restored by toStartPos after each shot.
        startPos = arrow.transform.position;
    }
    public void clickToBall(GameObject go)
    {
        if (arrow.activeSelf)
        {
            hp_power.SetActive(true);
            animPowerArrowUp();
        }
    }
    public void ballTouchUp(GameObject go)
    {
        if (!arrow.activeSelf)
        {
            return;
        }  
        // Ball colliders stay off until 0.6 seconds later, so a second shot cannot start
        // mid-flight.
        lukAudio.Play();
        disableBallCollider();
        // Stopping pending calls ends the gauge's up-down loop. The zero-length tween then freezes
        // the gauge at its current height, which the shot reads below.
        CancelInvoke();
        TweenPosition.Begin(power, 0f, new Vector3(power.transform.localPosition.x, power.transform.localPosition.y, power.transform.localPosition.z));
        Invoke("disablePower", 0.5f);
        if (go.transform.position.x < 0)
        {
            // The z angle is Quaternion.Angle between rotations built from the ball's and arrow's
            // positions as Euler angles. It is positive for balls left of x 0 and negated on the
            // right.
            arrow.transform.rotation = Quaternion.Euler(new Vector3(arrow.transform.eulerAngles.x, arrow.transform.eulerAngles.y, Quaternion.Angle(Quaternion.Euler(go.transform.position), Quaternion.Euler(arrow.transform.position))));
            if (power.transform.localPosition.y > 0)
            {
                // With gauge height p above 0, the arrow ends at ball y - 0.6 - (1.4 - 2p): p 0.7
                // lands at ball y - 0.6, and p 0.35 at ball y - 1.3.
                TweenPosition.Begin(arrow, 0.6f, new Vector3(go.transform.position.x + 0.1f, go.transform.position.y - 0.6f + (1.4f - power.transform.localPosition.y * 2f) * -1, arrow.transform.position.z));
                Invoke("enableBallCollider", 0.6f);
                Invoke("toStartPos", 0.8f);
            }
            else
            {
                // With p at or below 0, it ends at ball y - 0.6 + 5p over a shorter 0.4 seconds: p
                // 0 lands at ball y - 0.6, and p -0.7 at ball y - 4.1.
                TweenPosition.Begin(arrow, 0.4f, new Vector3(go.transform.position.x, go.transform.position.y - 0.6f - power.transform.localPosition.y * 5f * -1, arrow.transform.position.z));
                Invoke("enableBallCollider", 0.6f);
                Invoke("toStartPos", 0.6f);
            }
        }
        else
        {
            arrow.transform.rotation = Quaternion.Euler(new Vector3(arrow.transform.eulerAngles.x, arrow.transform.eulerAngles.y, -Quaternion.Angle(Quaternion.Euler(go.transform.position), Quaternion.Euler(arrow.transform.position))));

            if (power.transform.localPosition.y > 0)
            {
                TweenPosition.Begin(arrow, 0.6f, new Vector3(go.transform.position.x - 0.1f, go.transform.position.y - 0.6f + (1.4f - power.transform.localPosition.y * 2f) * -1, arrow.transform.position.z));
                Invoke("enableBallCollider", 0.6f);
                Invoke("toStartPos", 0.8f);
            }
            else
            {
                TweenPosition.Begin(arrow, 0.4f, new Vector3(go.transform.position.x - 0.1f, go.transform.position.y - 0.6f - power.transform.localPosition.y * 5f * -1 , arrow.transform.position.z));
                Invoke("enableBallCollider", 0.6f);
                Invoke("toStartPos", 0.6f);
            }
        }
    }
    void disablePower()
    {
        hp_power.SetActive(false);
        TweenPosition.Begin(power, 0f, new Vector3(power.transform.localPosition.x, -0.7f, power.transform.localPosition.z));

    }
    /// <summary>
    /// animPowerArrowUp and animPowerArrowBottom invoke each other every 0.5 seconds, swinging the
    /// gauge between 0.7 and -0.7 until CancelInvoke stops them.
    /// </summary>
    void animPowerArrowUp()
    {
        TweenPosition.Begin(power, 0.5f, new Vector3(power.transform.localPosition.x, 0.7f, power.transform.localPosition.z));
        Invoke("animPowerArrowBottom", 0.5f);
    }
    void animPowerArrowBottom()
    {
        TweenPosition.Begin(power, 0.5f, new Vector3(power.transform.localPosition.x, -0.7f, power.transform.localPosition.z));
        Invoke("animPowerArrowUp", 0.5f);
    }
    void toStartPos()
    {
        TweenPosition.Begin(arrow, 0f, startPos);
        TweenRotation.Begin(arrow, 0f, Quaternion.Euler(new Vector3(arrow.transform.eulerAngles.x, arrow.transform.eulerAngles.y, 0)));
    }
    public bool checkFinish()
    {
        // True only when every ball is inactive, and also true for an empty array.
        for (int i = 0; i < arrBalls.Length; i++)
        {
            if (arrBalls[i].activeSelf)
            {
                return false;
            }
        }
        return true;
    }
    public void disableBallCollider()
    {
        for (int i = 0; i < arrBalls.Length; i++)
        {
            arrBalls[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void enableBallCollider()
    {
        for (int i = 0; i < arrBalls.Length; i++)
        {
            arrBalls[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    public void openDoor()
    {
        doorlock.SetActive(false);
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    public void addToInventory()
    {
        // Each call restarts the one-second wait, so items added in quick succession are counted
        // once.
        CancelInvoke();
        Invoke("checkEntity", 1f);
    }
    void checkEntity()
    {
        int k = 0;
        for (int i = 0; i < GameObject.Find("Inventory").GetComponent<Inventory>().getEntity.Length; i++)
        {
            if(GameObject.Find("Inventory").GetComponent<Inventory>().getEntity[(i)].get() != null)
            {
                k++;
                
            }
            
        }
        // Exactly two held items trigger the combine; fewer or more leave the inventory untouched.
        if(k == 2)
        {
           

            for (int i = 0; i < GameObject.Find("Inventory").GetComponent<Inventory>().getEntity.Length; i++)
            {
                if (GameObject.Find("Inventory").GetComponent<Inventory>().getEntity[(i)].get() != null)
                {
                    FindObjectOfType<Inventory>().GetComponent<Inventory>().getEntity[i].GetComponent<InventorySlot>().get().gameObject.transform.parent = gameObject.transform;
                    TweenScale.Begin(FindObjectOfType<Inventory>().GetComponent<Inventory>().getEntity[i].GetComponent<InventorySlot>().get().gameObject, 0.2f, new Vector3(1, 1, 1));
                    TweenPosition.Begin(FindObjectOfType<Inventory>().GetComponent<Inventory>().getEntity[i].GetComponent<InventorySlot>().get().gameObject, 0.4f, new Vector3(0, 0.7f, 0));
                }

            }
            Invoke("disableIventory", 1f);

        }
    }
    void disableIventory()
    {
        for (int i = 0; i < GameObject.Find("Inventory").GetComponent<Inventory>().getEntity.Length; i++)
        {
            if (GameObject.Find("Inventory").GetComponent<Inventory>().getEntity[(i)].get() != null)
            {
               
                GameObject.Find("Inventory").GetComponent<Inventory>().getEntity[i].GetComponent<InventorySlot>().remove();
                // Stepping i back rechecks the same slot after removal, and the loop moves on only
                // once that slot's get() returns null.
                i--;
            }

        }
        magicAudio.Play();
        // Showing the bow and arrow is what lets clickToBall and ballTouchUp act.
        luk.SetActive(true);
        arrow.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
