/*
 * Runs a pair-reveal board. Each tile touch reports a pair number, which makes both tiles of that
 * pair opaque, selected and untouchable, then updates the counter. When every tile is selected,
 * Invoke calls one second apart play out in order: the tiles vanish and the two images rise, then
 * the images slide left, then the exit opens.
 */
using UnityEngine;
using TMPro;
public class Level058Controller : MonoBehaviour {
    public GameObject[] arrSelection;
    public GameObject img1;
    public GameObject img2;
    public GameObject blackPoint;
    public TextMeshPro text;
    public AudioSource magicAudio;
    public AudioSource swipeAudio;

    void Start () {
        for (int i=0; i < arrSelection.Length; i++){
            // Duration 0 makes every tile transparent from the first frame; a tile's alpha only
            // returns to 1 when openSelection fades its pair in.
            TweenColor.Begin(arrSelection[i], 0.0f, new Color(1,1,1,0));
        }
    }
	void Update () {
	}

    public void checkFinish038 () {
        int count = 0;
        for (int i=0; i < arrSelection.Length; i++){
            if (arrSelection[i].GetComponent<Level058Selection>().isSelected){
                count++;
            }
        }
        // Two tiles make one pair and integer division drops the half, so 6 selected tiles show
        // "3/5"; the fixed 5 matches a ten-tile board.
        text.text = count/2+"/5";
        
        // The win needs every tile selected, that is, all pairs opened.
        if (count == arrSelection.Length){
            Invoke("hideDesk",1);
            magicAudio.Play();
        }
    }

    void hideDesk() {
        for (int i=0; i < arrSelection.Length; i++){
            arrSelection[i].SetActive(false);
        }
        TweenPosition.Begin(img1, 0.5f, new Vector3(img1.transform.position.x,1,img1.transform.position.z));
        TweenPosition.Begin(img2, 0.5f, new Vector3(img2.transform.position.x,1,-1));
        Invoke("minigameToLeft",1);
        swipeAudio.Play();
    }

    void minigameToLeft() {
        text.text = "";
        blackPoint.SetActive(false);
        TweenPosition.Begin(img1, 0.5f, new Vector3(-5,1,img1.transform.position.z));
        TweenPosition.Begin(img2, 0.5f, new Vector3(-5,1,-1));
        Invoke("openDoor",1);
        swipeAudio.Play();
    }

    void openDoor(){
        this.GetComponent<AudioSource>().Play(); 
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_05();
    }

    public void openSelection (int i) {
        // Pair numbers start at 1 and map to adjacent indices 2i-1 and 2i-2: pair 1 gives tiles 1
        // and 0, and pair 5 gives 9 and 8. Valid input runs from 1 to arrSelection.Length/2.
        i = i*2-1;
        arrSelection[i].GetComponent<Level058Selection>().isSelected = true;
        arrSelection[i-1].GetComponent<Level058Selection>().isSelected = true;
        // Turning the colliders off stops further touches on a pair that is already open.
        arrSelection[i].GetComponent<BoxCollider2D>().enabled = false;
        arrSelection[i-1].GetComponent<BoxCollider2D>().enabled = false;
        TweenColor.Begin(arrSelection[i-1], 0.5f, new Color(1,1,1,1));
        TweenColor.Begin(arrSelection[i], 0.5f, new Color(1,1,1,1));
        checkFinish038();
    }

	
}
