using UnityEngine;

/// <summary>
/// Room 32: solved when a piece rests on every finish point; then the board slides away and the
/// exit opens.
/// </summary>
public class Level032Controller : MonoBehaviour
{
    public GameObject shupalca;
    public GameObject collider;
    public GameObject[] arrFinishPoints;
    public AudioSource swipeAudio;
    public AudioSource magicAudio;

    public void checkFinish()
    {
        for (int i = 0; i < arrFinishPoints.Length; i++)
        {
            if (!arrFinishPoints[i].GetComponent<Level032Point>().isCollised)
            {
                return;
            }
        }
        magicAudio.Play();
        Invoke("hideMinigame", 0.5f);
    }

    void hideMinigame()
    {
        TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(5, 0, 0));
        Invoke("openDoor", 0.5f);
    }

    public void openDoor()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
}
