/*
 * Keeps the grid order of nine numbered circles and judges it. Each swap reported by a circle
 * exchanges the two slots in arrObj and locks all colliders. Half a second later it re-enables
 * them and tests the sums. On success the board shrinks away and the exit opens.
 */
using UnityEngine;

public class Level059Controller : MonoBehaviour
{
    public Level059Circle[] arrObj;
    private CircleCollider2D[] arrColider;

    public AudioSource magicAudio;

    // Start is called before the first frame update
    void Start()
    {
        // The size is fixed at nine, so arrObj must hold at most nine circles.
        arrColider = new CircleCollider2D[9];

        for (int i = 0; i < arrObj.Length; i++){
            arrColider[i] = arrObj[i].GetComponent<CircleCollider2D>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void checkFinish() {
        activateColider();
        // arrObj is read row-major: indices 0-2, 3-5 and 6-8 are rows, and 0,3,6 / 1,4,7 / 2,5,8
        // are columns. Every row and column must sum to 15; diagonals are not tested. Example: 2 7
        // 6 / 9 5 1 / 4 3 8 passes.
        if (arrObj[0].number+arrObj[1].number+arrObj[2].number == 15 && 
            arrObj[3].number+arrObj[4].number+arrObj[5].number == 15 &&
            arrObj[6].number+arrObj[7].number+arrObj[8].number == 15 &&
            arrObj[0].number+arrObj[3].number+arrObj[6].number == 15 &&
            arrObj[1].number+arrObj[4].number+arrObj[7].number == 15 &&
            arrObj[2].number+arrObj[5].number+arrObj[8].number == 15){
            magicAudio.Play();
            Invoke("hideDesk",0.5f);
        }
    }

    public void chancheArrPos(GameObject obj1, GameObject obj2){
        deactivateColider();
        // The else-if changes each slot at most once: the slot holding obj1 gets obj2 and the slot
        // holding obj2 gets obj1, a plain swap.
        for (int i=0; i < arrObj.Length; i++){
            if (arrObj[i].gameObject.Equals(obj1)){
                arrObj[i] = obj2.GetComponent<Level059Circle>();
            } else if (arrObj[i].gameObject.Equals(obj2)){
                arrObj[i] = obj1.GetComponent<Level059Circle>();
            } 
        }
        // The 0.5 s wait outlasts the 0.2 s swap tweens before the colliders come back on.
        Invoke("checkFinish",0.5f);
    }

    public void deactivateColider(){
        for (int i=0; i < arrObj.Length; i++) {
            arrColider[i].enabled = false;
        }
    }

    public void activateColider(){
        for (int i=0; i < arrObj.Length; i++) {
            arrColider[i].enabled = true;
        }
    }

    void hideDesk() {
        TweenScale.Begin(gameObject, 0.5f, new Vector3(0,0,0)); 
        Invoke("openDoor", 0.5f);

    }

    void openDoor(){
        GameObject exit = GameObject.Find("Exit");
        this.GetComponent<AudioSource>().Play();
        exit.GetComponent<Exit>().openDelayed_05();
    }
}
