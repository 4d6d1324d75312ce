/*
 * Grid cell of a colour-linking puzzle. Cells with a non-grey startColor are endpoints; touching
 * one moves the shared currentPoint onto it, gives the point that colour and records the start
 * cell. Dragging then moves the point, whose trigger paints the cells it crosses. On release the
 * point goes home, and if the cell's colour isn't completed the controller wipes that colour from
 * the painted cells.
 */
using UnityEngine;

public class Level061Cell : MonoBehaviour
{
    /// <summary>
    /// grey means empty; each of the other seven colours has a completion flag on the controller.
    /// </summary>
    public enum pointColr {grey, red, green, yellow, blue, pink, orange, magenta}

    /// <summary>
    /// Child sprite whose tint shows the cell's colour.
    /// </summary>
    private GameObject whiteList;

    private Level061CurrentPoint currentPoint;
    public pointColr startColor;
    public pointColr currentColor;

    public Vector2 dragAreaFrom;
    public Vector2 dragAreaTo;

    private Vector2 objectStartPos;
    private Vector3 touchDragStartPos;
    private Vector3 dragStartPos;

    // Start is called before the first frame update
    void Start()
    {
        whiteList = transform.Find("white_list").gameObject;
        currentPoint = GameObject.Find("currentPoint").GetComponent<Level061CurrentPoint>();

        // Endpoints show their own colour from the start; other cells start grey.
        setColor(startColor);
    }

    /// <summary>
    /// Tints the sprite and records the colour together, so currentColor matches what is shown;
    /// each of the eight enum values has its own branch.
    /// </summary>
    public void setColor (pointColr color) {
        if (color == pointColr.grey){
            whiteList.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            currentColor = pointColr.grey;
        } else if (color == pointColr.red) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(1f,0.345f,0.345f,1);
            currentColor = pointColr.red;
        } else if (color == pointColr.green) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(0.352f,1f,0.352f,1);
            currentColor = pointColr.green;
        } else if (color == pointColr.yellow) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(1f,1f,0.5f,1);
            currentColor = pointColr.yellow;
        } else if (color == pointColr.blue) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(0f,0.5f,1f,1);
            currentColor = pointColr.blue;
        } else if (color == pointColr.pink) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(1f,0.6f,1f,1);
            currentColor = pointColr.pink;
        } else if (color == pointColr.orange) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(1f,0.68f,0.25f,1);
            currentColor = pointColr.orange;
        } else if (color == pointColr.magenta) {
            whiteList.GetComponent<SpriteRenderer>().color = new Color(0.5f,1f,1f,1);
            currentColor = pointColr.magenta;
        }
    }

    void OnTouchDown(Vector2 pos) {
        dragStartPos = gameObject.transform.position;
        currentPoint.transform.position = dragStartPos;
        // Offset from the touch to the cell. ScreenToWorldPoint of a 2D screen point returns the
        // camera's z, so the offset's z is cell z minus camera z. Adding it in OnTouchDrag keeps
        // the grab offset and puts the point back at the cell's depth.
        touchDragStartPos = dragStartPos - Camera.main.ScreenToWorldPoint(pos);
        // Touching a grey cell moves the point but leaves it grey, so dragging from there paints
        // cells grey, which shows no change.
        if (startColor != pointColr.grey){
            // The point refuses a colour that is already completed and keeps its previous colour.
            currentPoint.setColor(startColor);
            currentPoint.setTouchedCell(this);
        }
    }

    void OnTouchUp() {
        // Release first sends the point home, forgets the start cell and greys it, and only then
        // decides on cleanup.
        currentPoint.resetPoint();
        currentPoint.setTouchedCell(null);
        currentPoint.setColor(pointColr.grey);

        // These are separate ifs, but currentColor holds one value, so at most one runs. A grey
        // cell or a completed colour causes no reset, so finished paths stay painted.
        if (currentColor == pointColr.green && !currentPoint.getLevelController().completeGreen) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.green);
        } if (currentColor == pointColr.red && !currentPoint.getLevelController().completeRed) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.red);
        } if (currentColor == pointColr.yellow && !currentPoint.getLevelController().completeYellow) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.yellow);
        } if (currentColor == pointColr.pink && !currentPoint.getLevelController().completePink) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.pink);
        } if (currentColor == pointColr.blue && !currentPoint.getLevelController().completeBlue) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.blue);
        } if (currentColor == pointColr.orange && !currentPoint.getLevelController().completeOrange) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.orange);
        } if (currentColor == pointColr.magenta && !currentPoint.getLevelController().completeMagenta) {
            currentPoint.getLevelController().resetPointWithColor(pointColr.magenta);
        }
    }

    public pointColr getStartColor() {
        return startColor;
    }

    public pointColr getCurrentColor () {
        return currentColor;
    }

    void OnTouchDrag(Vector2 pos) {
        Vector3 p = Camera.main.ScreenToWorldPoint(pos) ;
        Vector3 new_p = p + touchDragStartPos;
        currentPoint.transform.position = new_p;
    }


}
