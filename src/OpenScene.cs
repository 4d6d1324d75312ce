/*
 * On click, asks the application to switch to scene_name.
 */
using UnityEngine;

public class OpenScene : MonoBehaviour
{
    public string scene_name;

    private void OnClick() {
        Application.Instance.changeScene(scene_name);
    }
}
