/*
 * Handles paintings and a two-part door circle. Clicking Kartina1 swaps it for its back and brings
 * circlePart2 forward, while other paintings rotate. Placing each circle part uses up the active
 * inventory item.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level010Controller : MonoBehaviour
{
    public GameObject kartinaBack;
    public GameObject circlePart2;
    public GameObject doorCirclePart1;
    public GameObject doorCirclePart2;
    void Start()
    {
        
    }
    public void clickToKartina(GameObject go)
    {
        if(go.name == "Kartina1")
        {
            go.SetActive(false);
            kartinaBack.SetActive(true);
            // z -0.1 moves circlePart2 nearer the camera than before.
            circlePart2.transform.position = new Vector3(circlePart2.transform.position.x, circlePart2.transform.position.y, -0.1f);
            return;
        }
        go.GetComponent<Animator>().SetTrigger("rotate");
    }
    public void showCircle()
    {
        doorCirclePart1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        GameObject.Find("Inventory").GetComponent<Inventory>().removeActiveEntity();
        // The door opens when the other part's blue channel is already 1, and only these two
        // methods set it. Whichever part is placed second opens the door, provided both start with
        // blue below 1.
        if (doorCirclePart2.GetComponent<SpriteRenderer>().color.b == 1)
        {
            openDoor();
        } 
    }
    public void showCircle2()
    {
        doorCirclePart2.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        GameObject.Find("Inventory").GetComponent<Inventory>().removeActiveEntity();
        if (doorCirclePart1.GetComponent<SpriteRenderer>().color.b == 1)
        {
            openDoor();
        }
    }
    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
    void Update()
    {
        
    }
}
