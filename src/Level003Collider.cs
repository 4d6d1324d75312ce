/*
 * Cuts falling fruit when one of them enters this trigger and keeps the per-fruit hit counters on
 * the shared controller. A hit frees the fruit's second half to fall under physics, flashes a
 * juice spray and adds one to the count. Update watches both second halves: once one drops below y
 * -2.3, it snaps the half back onto its fruit. If that fruit fell without being cut, it takes one
 * off the count. The controller's isArbuz and isOrange flags make this reset run once per fall,
 * and the controller clears them again when it drops that fruit.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level003Collider : MonoBehaviour
{
    Level003Controller controller;

    Vector3 arbuz2StartPos;
    Vector3 orange2StartPos;
    /// <summary>
    /// Cap for each counter and the denominator shown in the labels; set from outside this code.
    /// </summary>
    public int countFruits;

    Quaternion arbuz2StartRot;
    Quaternion arbuzStartRot;
    Quaternion orange2StartRot;
    Quaternion orangeStartRot;
    /// <summary>
    /// Set on a cut and cleared on the reset in Update, so a fall can tell whether it was a hit or
    /// a miss.
    /// </summary>
    bool isSwipedOrange;
    bool isSwipedArbuz;
    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level003Controller>().GetComponent<Level003Controller>();
        // Second halves are stored in local space because Update puts them back under their fruit
        // before restoring these values.
        arbuz2StartPos = controller.arbuz_part2.transform.localPosition;
        arbuz2StartRot = controller.arbuz_part2.transform.localRotation;
        arbuzStartRot = controller.arbuz.transform.rotation;
        orange2StartPos = controller.orange_part2.transform.localPosition;
        orange2StartRot = controller.orange_part2.transform.localRotation;
        orangeStartRot = controller.orange.transform.rotation;
        // Both sprays start fully transparent; the watermelon spray keeps its own RGB and only its
        // alpha changes.
        TweenColor.Begin(controller.orange_spray, 0, new Color(1, 1, 1, 0));
        TweenColor.Begin(controller.arbuz_spray, 0, new Color(controller.arbuz_spray.GetComponent<SpriteRenderer>().color.r, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.g, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.b, 0));
    }

   

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name == "orange" || col.gameObject.name == "arbuz")
        {
            // The check stops overlapping cuts from restarting the splash sound.
            if(!controller.swipeSplashAudio.GetComponent<AudioSource>().isPlaying)
            {
                controller.swipeSplashAudio.GetComponent<AudioSource>().Play();
            }

            if (col.gameObject.name == "arbuz")
            {
                // Detaching from the fruit lets the half fall on its own instead of following the
                // fruit's tween.
                controller.arbuz_part2.transform.parent = GameObject.Find("Items").transform;

                TweenRotation.Begin(col.gameObject, 1.7f, Quaternion.Euler(new Vector3(0,0,349)));

                // A non-kinematic body is simulated, so gravity pulls the half down past the -2.3
                // line that Update checks.
                controller.arbuz_part2.GetComponent<Rigidbody2D>().isKinematic = false;
                TweenRotation.Begin(controller.arbuz_part2, 1.7f, Quaternion.Euler(new Vector3(0, 0, 349)));
                // The spray is placed 0.2 right of and 0.5 below the fruit and keeps its own
                // depth.
                TweenPosition.Begin(controller.arbuz_spray, 0, new Vector3(controller.arbuz.transform.position.x  + 0.2f, 
                    controller.arbuz.transform.position.y-0.5f, 
                  controller.arbuz_spray.transform.position.z));
                TweenColor.Begin(controller.arbuz_spray, 0.1f, new Color(controller.arbuz_spray.GetComponent<SpriteRenderer>().color.r, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.g, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.b, 1));
                
                // Disabling the fruit's collider makes one fall count at most once. The controller
                // turns it back on when it lifts the fruit to the top.
                controller.arbuz.GetComponent<BoxCollider2D>().enabled = false;
                // The count stops at countFruits. With countFruits 10, a counter at 10 stays at 10
                // and the label keeps reading 10/10.
                if (controller.arbuz_count < countFruits)
                {
                    controller.arbuz_count++;
                    controller.lbl_arbuz_count.GetComponent<UILabel>().text = controller.arbuz_count + "/" + countFruits;
                }

                isSwipedArbuz = true;
                
                // hideSpray fades out both sprays, not just the one that was shown.
                Invoke("hideSpray", 0.2f);

                controller.checkFinish();
            }

            if (col.gameObject.name == "orange")
            {
                controller.orange_part2.transform.parent = GameObject.Find("Items").transform;
                
                TweenRotation.Begin(col.gameObject, 1.7f, Quaternion.Euler(new Vector3(0, 0,349)));

                controller.orange_part2.GetComponent<Rigidbody2D>().isKinematic = false;
               
                TweenRotation.Begin(controller.orange_part2, 1.7f, Quaternion.Euler(new Vector3(0,0,349)));
                TweenPosition.Begin(controller.orange_spray, 0, new Vector3(controller.orange.transform.position.x + 0.2f,
                    controller.orange.transform.position.y - 0.5f,
                    controller.orange_spray.transform.position.z));
                TweenColor.Begin(controller.orange_spray, 0.1f, new Color(1,1, 1, 1));
           
               
                controller.orange.GetComponent<BoxCollider2D>().enabled = false;
                if(controller.orangeCount < countFruits)
                {
                    controller.orangeCount++;
                    controller.lbl_orange_count.GetComponent<UILabel>().text = controller.orangeCount + "/" + countFruits;
                }

                isSwipedOrange = true;
                Invoke("hideSpray", 0.2f);
                controller.checkFinish();
            }
        }
    }
    
   /// <summary>
   /// Fades both sprays to zero alpha over 0.2 seconds, preserving the watermelon spray's RGB.
   /// </summary>
   void hideSpray()
    {
        TweenColor.Begin(controller.orange_spray, 0.2f, new Color(1, 1, 1, 0));
        TweenColor.Begin(controller.arbuz_spray, 0.2f, new Color(controller.arbuz_spray.GetComponent<SpriteRenderer>().color.r, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.g, controller.arbuz_spray.GetComponent<SpriteRenderer>().color.b, 0));
    }

    // Update is called once per frame
    void Update()
    {

        // An uncut half is still parented to its fruit, so it crosses -2.3 as the whole fruit
        // drops to -2.5. That is how a miss is detected as well as a hit.
        if (controller.arbuz_part2.transform.position.y < -2.3f && !controller.isArbuz)
        {
            // Making the body static stops the physics fall so the half can be put back in place.
            controller.arbuz_part2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            controller.isArbuz = true;
            // A miss costs one point but never goes below zero. For example, a count of 3 with an
            // uncut fall becomes 2, and a count of 0 stays 0.
            if(controller.arbuz_count > 0 && !isSwipedArbuz)
            {
                controller.arbuz_count--;
                controller.lbl_arbuz_count.GetComponent<UILabel>().text = controller.arbuz_count + "/" + countFruits;
            }
            
            
            // The parent must be restored before the stored local position and rotation are
            // applied, or they would land in the wrong space.
            controller.arbuz_part2.transform.parent = controller.arbuz.transform;
            TweenRotation.Begin(controller.arbuz_part2, 0, arbuz2StartRot);
            TweenRotation.Begin(controller.arbuz, 0, arbuzStartRot);
            TweenPosition.Begin(controller.arbuz_part2, 0, arbuz2StartPos);
            isSwipedArbuz = false;
        }

        // Same reset as the watermelon branch, except isOrange is set at the end rather than the
        // start.
        if (controller.orange_part2.transform.position.y < -2.3f && !controller.isOrange)
        {
            controller.orange_part2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            if(controller.orangeCount > 0 && !isSwipedOrange)
            {
                controller.orangeCount--;
                controller.lbl_orange_count.GetComponent<UILabel>().text = controller.orangeCount + "/" + countFruits;
            }
            
            controller.orange_part2.transform.parent = controller.orange.transform;
            
            TweenRotation.Begin(controller.orange_part2, 0, orange2StartRot);
            TweenRotation.Begin(controller.orange, 0, orangeStartRot);
            TweenPosition.Begin(controller.orange_part2, 0, orange2StartPos);
            isSwipedOrange = false;
            controller.isOrange = true;
        }
        
    }
}
