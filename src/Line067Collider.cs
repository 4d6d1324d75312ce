using UnityEngine;

/// <summary>
/// Reports isTrueLine while its line holds exactly the buttons named in arrTrueButtons, in any
/// order.
/// </summary>
public class Line067Collider : MonoBehaviour
{
    public Level067Line line;
    public string[] arrTrueButtons;
    public bool isTrueLine;

    void Update()
    {
        isTrueLine = line.arrButtons.Count == arrTrueButtons.Length;
        for (int i = 0; i < line.arrButtons.Count; i++)
        {
            if (System.Array.IndexOf(arrTrueButtons, line.arrButtons[i].name) < 0)
            {
                isTrueLine = false;
            }
        }
    }
}
