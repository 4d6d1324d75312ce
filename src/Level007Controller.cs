/*
 * Cuts down a three-part net, one part per call to katanaToNet, taking part three, then two, then
 * one. The last cut removes the active inventory item and opens the exit after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level007Controller : MonoBehaviour
{
    public GameObject netPart1;
    public GameObject netPart2;
    public GameObject netPart3;
    public GameObject katana;
    public AudioSource magicAudio;

    void Start()
    {
        
    }
    public void katanaToNet()
    {
        netPart1.GetComponent<AudioSource>().Play();
        
        // A part counts as still hanging while it is above y -2. The fall takes a second, so a
        // call made before a part has passed -2 targets that same part again.
        if (netPart3.transform.position.y > -2)
        {
            TweenPosition.Begin(netPart3, 1f, new Vector3(netPart3.transform.position.x, -4, netPart3.transform.position.z))
            ;return;
        }
        if (netPart2.transform.position.y > -2)
        {
            TweenPosition.Begin(netPart2, 1f, new Vector3(netPart2.transform.position.x, -4, netPart2.transform.position.z));
            return;
        }
        if (netPart1.transform.position.y > -2)
        {
            TweenPosition.Begin(netPart1, 1f, new Vector3(netPart1.transform.position.x, -4, netPart1.transform.position.z));
            GameObject.Find("Inventory").GetComponent<Inventory>().removeActiveEntity();
            Invoke("openDoor", 1.5f);
            magicAudio.Play();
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
