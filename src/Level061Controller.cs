/*
 * Tracks which of the seven colour paths are linked and ends the level when all are. The point
 * sets a completion flag when it joins two endpoints, then calls checkFinish. resetPointWithColor
 * undoes one colour by clearing its flag and greying its painted non-endpoint cells. On full
 * completion desk is hidden, and a second later desk2 shrinks away and the exit opens.
 */
using UnityEngine;

public class Level061Controller : MonoBehaviour {
    public GameObject desk;
    public GameObject desk2;
    public AudioSource audioComplete;
    public AudioSource tikAudio;
    public AudioSource magicAudio;
    public AudioSource errorAudio;
    public Level061Cell[] arrCell;
    private Level061CurrentPoint currentPoint;

    public bool completeBlue;
    public bool completeRed;
    public bool completePink;
    public bool completeGreen;
    public bool completeYellow;
    public bool completeOrange;
    public bool completeMagenta;
    public GameObject previousObj;

    void Awake(){
        // Awake runs before any Start, so the cell list is filled before the cells or the point
        // can ask for resets.
        arrCell = FindObjectsOfType<Level061Cell>();
    }
    void Start () {
        // This replaces any value set in the inspector with desk2's own AudioSource.
        audioComplete = desk2.GetComponent<AudioSource>();
        
        currentPoint = GameObject.Find("currentPoint").GetComponent<Level061CurrentPoint>();
        
        completeRed = false;
        completePink = false;
        completeGreen = false;
        completeBlue = false;
        completeYellow = false;
        completeOrange = false;
        completeMagenta = false;
    }

	void Update () {
	}

    public void checkFinish () {
        // All seven flags must be true, so every colour needs a completed link.
        if (completeBlue && completeGreen && completePink && completeRed && completeYellow && completeOrange && completeMagenta) {
            desk.SetActive(false);
            Invoke("hideDesk2",1);
            audioComplete.Play();
        }
    }

    public void hideDesk2 () {
        TweenScale.Begin(desk2, 1f, new Vector3(0,0,0)); 
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    public void resetPointWithColor (Level061Cell.pointColr color) {
        // The point is greyed and its start cell forgotten first, so dragging on after an error or
        // a border hit paints nothing more.
        currentPoint.setColor(Level061Cell.pointColr.grey);
        currentPoint.setTouchedCell(null);
        // Grey matches no flag, and the loop then leaves grey cells as they are.
        if (color == Level061Cell.pointColr.blue) {
            completeBlue = false;
        } if (color == Level061Cell.pointColr.red) {
            completeRed = false;
        } if (color == Level061Cell.pointColr.pink) {
            completePink = false;
        } if (color == Level061Cell.pointColr.yellow) {
            completeYellow = false; 
        } if (color == Level061Cell.pointColr.green) {
            completeGreen = false;
        } if (color == Level061Cell.pointColr.orange) {
            completeOrange = false;
        } if (color == Level061Cell.pointColr.magenta){
            completeMagenta = false;
        }

        for (int i=0; i < arrCell.Length; i++) {
            // Endpoints, whose startColor isn't grey, keep their colour; only painted path cells
            // go grey. Example: a blue path of three cells between two blue endpoints ends as
            // three grey cells and two blue ones.
            if ((arrCell[i].getCurrentColor() == color) && (arrCell[i].getStartColor() == Level061Cell.pointColr.grey)){
                arrCell[i].setColor(Level061Cell.pointColr.grey);
            }
        }
    }
}
