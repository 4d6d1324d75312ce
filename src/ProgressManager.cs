using UnityEngine;

/// <summary>
/// Keeps each level's state and the last level in PlayerPrefs, and the rate banner of the scene.
/// </summary>
public class ProgressManager : MonoBehaviour
{
    public static ProgressManager Instance;
    public GameObject rateBanner;

    public class LevelState
    {
        public enum state
        {
            Unavailable,
            Available,
            Passed
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Once the player chose to rate, the banner is not shown again.
        if (PlayerPrefs.GetInt("rate") == 1)
        {
            hideRateBanner();
        }
    }

    public int getLevelState(int id)
    {
        return PlayerPrefs.GetInt("level" + id, (int)LevelState.state.Unavailable);
    }

    public void setLevelState(int id, LevelState.state state)
    {
        PlayerPrefs.SetInt("level" + id, (int)state);
        PlayerPrefs.Save();
    }

    public int getLastLevel()
    {
        return PlayerPrefs.GetInt("lastLevel", 1);
    }

    public void setLastLevel(int id)
    {
        PlayerPrefs.SetInt("lastLevel", id);
        PlayerPrefs.Save();
    }

    public bool loadLevel(int id)
    {
        if (id < 1 || id > Application.getLevelsCount() || getLevelState(id) == (int)LevelState.state.Unavailable)
        {
            return false;
        }
        Application.Instance.changeScene(Application.Instance.getLevelById(id));
        return true;
    }

    public void hideRateBanner()
    {
        if (rateBanner != null)
        {
            rateBanner.SetActive(false);
        }
    }
}
