/*
 * On click, hides the settings menu, unpauses, plays a click sound and half a second later reloads
 * the level, falling back to the main menu.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour
{
    private Exit entry;
    private GameObject btnSetting;
    // Start is called before the first frame update
    void Start()
    {
        entry = GameObject.Find("Exit").GetComponent<Exit>();
        btnSetting = GameObject.Find("ButtonMenu").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnClick()
    {
        btnSetting.GetComponent<Settings>().hideMenu();
        // Invoke runs on scaled time, so it would never fire while paused.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        GameObject.Find("clickAudio2").GetComponent<AudioSource>().Play();
        Invoke("restartLevel", 0.5f);
        
    }

    public void restartLevel()
    {
        int level_id = entry.getLevelId();
        if (ProgressManager.Instance.loadLevel(level_id) == false) {
            Application.Instance.changeScene("MainMenu");
        }
    }
}
