/*
 * Tracks which coloured object this collider overlaps and passes that object's LineObject position
 * to the controller's active line. It also records the object on the controller and flags whether
 * its colour matches tapObj.
 */
using UnityEngine;

public class Level011Collider : MonoBehaviour
{
    public string tapObj;
    public string[] arrTapName;
    public string[] arrCollisedName;
    public bool isCollisedWithTrueProvod;
    public bool isCollisedWithBadProvod;

    Level011Controller controller;
    void Start()
    {
        controller = FindObjectOfType<Level011Controller>().GetComponent<Level011Controller>();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // Overlap with the object named tapObj is ignored.
        if(col.gameObject.name == tapObj)
        {
            return;
        }
        if (col.gameObject.name.Contains("red") || col.gameObject.name.Contains("blue") || col.gameObject.name.Contains("green") || col.gameObject.name.Contains("black"))
        {
            // Requires controller.activeLine to be set and both objects to have a child named
            // LineObject.
            controller.activeLine.transform.Find("LineObject").gameObject.GetComponent<Level011LineObject>().nowPressPosition = col.gameObject.transform.Find("LineObject").gameObject.transform.position;
            arrTapName = tapObj.Split(new[] { "_" }, System.StringSplitOptions.None);
            arrCollisedName = col.gameObject.name.Split(new[] { "_" }, System.StringSplitOptions.None);

            // Only the text before the first underscore is compared: tapObj red_1 against red_2
            // sets the true flag, and against blue_2 the bad flag. A name with no underscore is
            // compared whole.
            if (arrTapName[0] == arrCollisedName[0])
            {
                print("uraaa");
                isCollisedWithTrueProvod = true;
            }
            else
            {
                isCollisedWithBadProvod = true;
            }
            controller.collisedObj = col.gameObject;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("red") || col.gameObject.name.Contains("blue") || col.gameObject.name.Contains("green") || col.gameObject.name.Contains("black"))
        {
            arrTapName = tapObj.Split(new[] { "_" }, System.StringSplitOptions.None);
            arrCollisedName = col.gameObject.name.Split(new[] { "_" }, System.StringSplitOptions.None);

            // Exit clears only the flag that the same comparison picks, matching the one set on
            // entry.
            if (arrTapName[0] == arrCollisedName[0])
            {
                isCollisedWithTrueProvod = false;
                }
            else
            {
                isCollisedWithBadProvod = false;
            }
           
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
