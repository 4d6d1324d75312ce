using UnityEngine;

public class ButtonContinue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Level 1 is opened on start, so a fresh save always has a level to continue.
        if (ProgressManager.Instance.getLevelState(1) == (int)ProgressManager.LevelState.state.Unavailable)  {
            ProgressManager.Instance.setLevelState(1, ProgressManager.LevelState.state.Available);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnClick() {
        int lastLevel = ProgressManager.Instance.getLastLevel();
        if (lastLevel <= Application.getLevelsCount()) {
            Application.Instance.changeScene(Application.Instance.getLevelById(lastLevel));
        } else {
            // дошли до конца игры за первый раз, возвращаемся к доступным уровням
            for (int i = 1; i <= Application.getLevelsCount(); i++) {
                if (ProgressManager.Instance.getLevelState(i) == (int)ProgressManager.LevelState.state.Available) {
                    Application.Instance.changeScene(Application.Instance.getLevelById(i));
                    return;
                }
            }
            // Reached only when no level is Available; opens lastLevel minus one.
            Application.Instance.changeScene(Application.Instance.getLevelById(lastLevel-1)); // крайний вариант
        }

    }

}
