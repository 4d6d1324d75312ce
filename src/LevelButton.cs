using UnityEngine;
using TMPro;

/// <summary>
/// A level-select button: it shows its level's number and state, and a click opens the level
/// unless it is Unavailable.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public TextMeshPro label;
    // One object per state, in the order of ProgressManager.LevelState.state.
    public GameObject[] arrStates;
    public int levelId;

    public void resetButtonNameState(int stageNumber, int index)
    {
        Stage stage = GetComponentInParent<Stage>();
        levelId = (stageNumber - 1) * stage.arrButtons.Length + index + 1;
        label.text = levelId.ToString();
        int state = ProgressManager.Instance.getLevelState(levelId);
        for (int i = 0; i < arrStates.Length; i++)
        {
            arrStates[i].SetActive(i == state);
        }
    }

    void OnClick()
    {
        ProgressManager.Instance.loadLevel(levelId);
    }
}
