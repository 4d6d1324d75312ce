/*
 * Toggles a numbered button on each touch: it flips the enabled state, tints it, shows or hides a
 * close marker, plays the click sound and asks the shared Level040Controller to recheck
 * completion, which may recolor it through setFinished or unFinished.
 */
using UnityEngine;

public class Level040Button:MonoBehaviour
{
    Level040Controller controller;
    public bool isEnable = true;
    public int chislo;
    GameObject closed;
    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level040Controller>().GetComponent<Level040Controller>();
        // The number comes from the child Canvas/TextMeshPro label, so a non-numeric label makes
        // int.Parse throw.
        chislo = int.Parse(transform.Find("Canvas").gameObject.transform.Find("TextMeshPro").GetComponent<TMPro.TextMeshPro>().text);
    }

    public void setEnable()
    {
        if(isEnable)
        {
            TweenColor.Begin(gameObject, 0.2f , new Color32(84, 74, 51, 255));
            if(closed == null)
            {
                // The marker is created on the first disable and reused afterwards, taking the
                // button's x and y but keeping its own z.
                closed = Instantiate(controller.closeBtn);
                closed.transform.position = new Vector3(gameObject.transform.position.x,
                                                                gameObject.transform.position.y,
                                                                closed.transform.position.z);
                closed.transform.parent = gameObject.transform;
            }
            closed.SetActive(true);
        }
        else
        {
            TweenColor.Begin(gameObject, 0.2f , new Color32(255, 255, 255, 255));
            closed.SetActive(false);
        }
        // The flip comes after the visual change, so checkFinish sees the new state.
        isEnable = !isEnable;
        controller.checkFinish();
    }

    void OnTouchUp()
    {
        setEnable();
        controller.clickAudio.Play();
    }

    public void setFinished()
    {
        TweenColor.Begin(gameObject, 0.2f , Color.green);
    }

    public void unFinished()
    {
        TweenColor.Begin(gameObject, 0.2f , new Color32(255, 54, 54, 255));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
