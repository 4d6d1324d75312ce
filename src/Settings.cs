using UnityEngine;

/// <summary>
/// The in-game menu behind "ButtonMenu": shown, it pauses the game; hidden, it resumes it.
/// </summary>
public class Settings : MonoBehaviour
{
    public GameObject menu;

    public void OnClick()
    {
        menu.SetActive(true);
        Time.timeScale = 0;
    }

    public void hideMenu()
    {
        menu.SetActive(false);
        Time.timeScale = 1;
    }
}
