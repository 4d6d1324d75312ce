using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance for the whole run: opens scenes by name. Level k's scene is "Level" + k in three
/// digits.
/// </summary>
public class Application : MonoBehaviour
{
    public static Application Instance;
    private const int levelsCount = 76;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // Only this component goes: the scene's other managers on the object stay.
            Destroy(this);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void changeScene(string sceneName)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }

    public static int getLevelsCount()
    {
        return levelsCount;
    }

    public string getLevelById(int id)
    {
        return "Level" + id.ToString("000");
    }
}
