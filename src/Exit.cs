using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The room's door. Once open, touching it passes the level: this level is saved as passed, the
/// next one as available and last, then the next level opens, or the main menu after the last.
/// </summary>
public class Exit : MonoBehaviour
{
    public bool isOpen;

    public void open()
    {
        isOpen = true;
        touchableEnable();
    }

    public void openDelayed_05()
    {
        Invoke("open", 0.5f);
    }

    public void openDelayed_1()
    {
        Invoke("open", 1f);
    }

    public void openDelayed_2()
    {
        Invoke("open", 2f);
    }

    public void touchableEnable()
    {
        GetComponent<Collider2D>().enabled = true;
    }

    public void touchableDisable()
    {
        GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// The level number from this scene's name, "Level" + three digits; 0 elsewhere.
    /// </summary>
    public int getLevelId()
    {
        int id;
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName != null && sceneName.StartsWith("Level") && int.TryParse(sceneName.Substring(5), out id))
        {
            return id;
        }
        return 0;
    }

    void OnClick()
    {
        if (!isOpen)
        {
            return;
        }
        int id = getLevelId();
        ProgressManager.Instance.setLevelState(id, ProgressManager.LevelState.state.Passed);
        ProgressManager.Instance.setLastLevel(id + 1);
        if (id < Application.getLevelsCount())
        {
            if (ProgressManager.Instance.getLevelState(id + 1) == (int)ProgressManager.LevelState.state.Unavailable)
            {
                ProgressManager.Instance.setLevelState(id + 1, ProgressManager.LevelState.state.Available);
            }
            ProgressManager.Instance.loadLevel(id + 1);
        }
        else
        {
            Application.Instance.changeScene("MainMenu");
        }
    }
}
