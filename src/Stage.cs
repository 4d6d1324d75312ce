/*
 * Relabels every level button with the stage number and the button's index.
 */
using UnityEngine;
using TMPro;

public class Stage : MonoBehaviour
{
    public LevelButton[] arrButtons;

    public void setStageNumber(int stageNumber) {
        for (int i = 0; i < arrButtons.Length; ++i) {
            arrButtons[i].resetButtonNameState(stageNumber, i);
        }
    }
}
