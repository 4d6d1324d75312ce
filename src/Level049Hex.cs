/*
 * Handles one hexagon of the path puzzle. Start reads its symbol into number. A release marks the
 * hex pressed, dims the other open hexes and, 0.3 s later, lights its unpressed neighbours and
 * appends the hex to the controller's path. The hex named "hexagon_start" presses itself in
 * setFirst, and releasing "hexagon_last" asks the controller to score the path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level049Hex : MonoBehaviour {
    private Level049Controller controller;
    public GameObject[] arrAvailableHex;
    private Color startColor;
    public bool isPressed;
    private Text text;
    public int number;
    public string previousZnak = "";

	// Use this for initialization
	void Start () {
        controller = FindObjectOfType<Level049Controller>().GetComponent<Level049Controller>();
        startColor = GetComponent<SpriteRenderer>().color;
        // The text must be found before setFirst, which reads it.
        text = transform.Find("Canvas").gameObject.transform.Find("Text").gameObject.GetComponent<Text>();
        setFirst();
	}

    public void setFirst()
    {
        // Symbols map to -1 for "-", -2 for "+" and -3 for "="; any other text goes through
        // int.Parse, which throws on non-numeric text.
        if(text.text == "-")
        {
            number = -1;
        }
        else if(text.text == "+")
        {
            number = -2;
        }
        else if(text.text == "=")
        {
            number = -3;
        }
        else
        {
            number = int.Parse(text.text);
        }
        if(name == "hexagon_start")
        {
            TweenColor.Begin(gameObject, 0.2f, new Color32(87, 140, 238, 255));
            isPressed = true;
            Invoke("enableAvailableHex", 0.3f);
        }
    }

    private void enableAvailableHex()
    {
        for(int i = 0; i < arrAvailableHex.Length; i++)
        {
            if(!arrAvailableHex[i].GetComponent<Level049Hex>().isPressed)
            {
                arrAvailableHex[i].GetComponent<Level049Hex>().lightAvailable();
                arrAvailableHex[i].GetComponent<CircleCollider2D>().enabled = true;
            }
            // Every neighbour is added, pressed or not, so arrAvailables can hold the same hex
            // more than once.
            controller.arrAvailables.Add(arrAvailableHex[i]);
        }
        // The hex joins the path here, 0.3 s after its press, which sets the order checkFinish
        // reads.
        controller.arrPressedHex.Add(gameObject);
    }

    private void disableAvaiableHex()
    {
        controller.disableAvaleblesHes();
    }

    private void OnTouchDown(Vector2 pos)
    {
        
    }

    public void disableAvailable()
    {
        TweenColor.Begin(gameObject, 0.2f, startColor);
    }

    public void lightAvailable()
    {
        TweenColor.Begin(gameObject, 0.2f, Color.cyan);
    }

    private void OnTouchUp()
    {
        controller.clickAudio.Play();
        TweenColor.Begin(gameObject, 0.2f, new Color32(87, 140, 238, 255));
        Invoke("enableAvailableHex", 0.3f);
        GetComponent<CircleCollider2D>().enabled = false;
        isPressed = true;
        // Runs at once, before the delayed enableAvailableHex, so the old options are dimmed
        // before this hex's neighbours light up.
        disableAvaiableHex();
        if(gameObject.name == "hexagon_last")
        {
            // The 0.35 s delay falls after the 0.3 s enableAvailableHex, so the last hex is
            // already in arrPressedHex when scoring starts.
            Invoke("checkFinish", 0.35f);
        }
    }

    private void checkFinish()
    {
        controller.checkFinish();
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
