/*
 * Ends a rotate-the-pieces minigame. After each turn a piece calls checkFinish, which succeeds
 * only when every piece is back at zero rotation. It then shrinks the panel back to its starting
 * pose and opens the exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level008Listener : MonoBehaviour
{
    public Level008Obj[] arrObj;
    public AudioSource magicAudio;
    public GameObject blackBack;
    private Vector3 startPos;
    private Vector3 startScale;
    void Start()
    {
        startPos = transform.position;
        startScale = transform.localScale;
    }
    public void pressMinigameButton()
    {
        Invoke("showBlackBack", 0.5f);
    }
    public void showBlackBack()
    {
        blackBack.SetActive(true);
    }
    public void checkFinish()
    {
        for (int i = 0; i < arrObj.Length; i++)
        {
            // Reads the rotation quaternion's z component, which is zero for a piece with no
            // rotation about z. An empty array finishes at once.
            if(arrObj[i].transform.rotation.z != 0f)
            {
                return;
            }
        }
        
        magicAudio.Play();   
        Invoke("hideMinigame", 0.5f);
        for (int i = 0; i < arrObj.Length; i++)
        {
            // Colliders go off so solved pieces can no longer be turned.
            arrObj[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }
   
    void hideMinigame()
    {
        TweenScale.Begin(gameObject, 0.3f, startScale);
        TweenPosition.Begin(gameObject, 0.3f, startPos);
        Invoke("Finish", 0.5f);
    }

    public void Finish()
    {
        GameObject.Find("Items").GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
}
