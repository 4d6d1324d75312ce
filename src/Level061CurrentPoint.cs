/*
 * Dragged pointer that draws colour paths. Cells set its colour and start cell on touch. As it
 * moves, its trigger paints empty cells, marks a colour complete on reaching the matching endpoint
 * other than the start, and asks the controller to wipe colours on a wrong coloured cell or a
 * border. setColor refuses completed colours, and resetPoint returns it to its scene position.
 */
using UnityEngine;

public class Level061CurrentPoint : MonoBehaviour
{
    /// <summary>
    /// grey means nothing is being drawn.
    /// </summary>
    public Level061Cell.pointColr currentColor;
    private Level061Controller controller;
    private Level061Cell touchedCell;

    private Vector3 startPos;

    // Start is called before the first frame update
    void Start()
    {
        currentColor = Level061Cell.pointColr.grey;
        controller = GameObject.Find("Items").GetComponent<Level061Controller>();
        startPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D (Collider2D col) {
        if (col.gameObject.name.Contains("cell")) {
            Level061Cell cell = col.gameObject.GetComponent<Level061Cell>();
            // Every cell entered plays a tick, whatever follows.
            controller.tikAudio.GetComponent<AudioSource>().Play();
            // An empty cell takes the current colour, grey included, and the return skips the
            // border check below.
            if (cell.getCurrentColor() == Level061Cell.pointColr.grey) {
                col.gameObject.GetComponent<Level061Cell>().setColor(currentColor);
                return;
            } else if (cell.getCurrentColor() != Level061Cell.pointColr.grey) {
                // A matching start colour means an endpoint of the colour being drawn; painted
                // path cells have a grey start colour and fall to the else branch.
                if (cell.getStartColor() == currentColor){
                    // The start endpoint itself, or a missing start cell, does nothing, so leaving
                    // and re-entering the start cell has no effect.
                    if (touchedCell != null && !touchedCell.Equals(cell)) {
                        // Only the branch for currentColor runs; it sets that colour's flag and
                        // asks the controller to test for a full board.
                        if (currentColor == Level061Cell.pointColr.blue) {
                            controller.completeBlue = true;
                            controller.checkFinish();
                        } if (currentColor == Level061Cell.pointColr.green) {
                            controller.completeGreen = true;
                            controller.checkFinish();
                        } if (currentColor == Level061Cell.pointColr.red) {
                            controller.completeRed = true;
                            controller.checkFinish();
                        } if (currentColor == Level061Cell.pointColr.pink) {
                            controller.completePink = true;
                            controller.checkFinish();
                        } if (currentColor == Level061Cell.pointColr.yellow) {
                            controller.completeYellow = true;
                            controller.checkFinish();
                        } if (currentColor == Level061Cell.pointColr.orange)
                        {
                            controller.completeOrange = true;
                            controller.checkFinish ();
                        } if (currentColor == Level061Cell.pointColr.magenta)
                        {
                            controller.completeMagenta = true;
                            controller.checkFinish ();
                        }
                        controller.previousObj = col.gameObject;
                        // Going grey ends drawing, so later crossings paint cells grey, which
                        // shows no change.
                        currentColor = Level061Cell.pointColr.grey;
                        controller.magicAudio.Play();
                    }
                } else if (currentColor != Level061Cell.pointColr.grey) {
                    getLevelController().resetPointWithColor(currentColor);
                    getLevelController().resetPointWithColor(cell.getCurrentColor());
                    controller.errorAudio.Play();
                }
            }
        }
        // A border wipes the colour being drawn; with a grey point the reset is for grey, which
        // changes nothing.
        if (col.gameObject.name.Contains("border")){
            getLevelController().resetPointWithColor(currentColor);
        }
        
    }

    public void setTouchedCell(Level061Cell cell) {
        if (cell != null) {
            // previousObj records the start endpoint; a null argument keeps the last record.
            controller.previousObj = cell.gameObject;
        }
        touchedCell = cell;
    }

    void OnTriggerExit2D (Collider2D other) {
    }

    public void setColor (Level061Cell.pointColr color) {
        // A completed colour is refused and the previous colour kept, so a finished path can't be
        // redrawn from its endpoints; grey is always accepted.
        if ((color == Level061Cell.pointColr.blue) && getLevelController().completeBlue) {
            return;
        } else if ((color == Level061Cell.pointColr.red) && getLevelController().completeRed) {
            return;
        } else if ((color == Level061Cell.pointColr.yellow) && getLevelController().completeYellow) {
            return;
        } else if ((color == Level061Cell.pointColr.pink) && getLevelController().completePink) {
            return;
        } else if ((color == Level061Cell.pointColr.green) && getLevelController().completeGreen) {
            return;
        } else if ((color == Level061Cell.pointColr.orange) && getLevelController().completeOrange) {
            return;
        } else if ((color == Level061Cell.pointColr.magenta) && getLevelController().completeMagenta) {
            return;
        }
        currentColor = color;
    }
    public Level061Controller getLevelController() { 
        return controller;
    }

    public void resetPoint() {
        // startPos is the position captured in Start.
        gameObject.transform.position = startPos;
    }
}
