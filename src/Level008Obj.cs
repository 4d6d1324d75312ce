/*
 * One piece of the rotation minigame. It starts in one of four random orientations, turns on each
 * tap and asks the listener to check for a solved board half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level008Obj : MonoBehaviour

{
    int currentRiotation;

    public Level008Listener controller;

    // Start is called before the first frame update
    void Start()
    {
        // The piece named 005 keeps its starting pose.
        if(name == "005")
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so the roll is 1 to 4, picking trigger
        // go, go2, go3 or go4. Each branch stores a smaller value, so no later test matches and
        // only one trigger fires.
        currentRiotation = Random.Range(1, 5);

        if (currentRiotation != 2 && currentRiotation != 3 && currentRiotation != 4)
        {
            GetComponent<Animator>().SetTrigger("go");
            currentRiotation = 0;
        }
        if (currentRiotation == 2)
        {
            GetComponent<Animator>().SetTrigger("go2");
            currentRiotation = 1;
        }
        if (currentRiotation == 3)
        {
            GetComponent<Animator>().SetTrigger("go3");
            currentRiotation = 2;
        }
        if (currentRiotation == 4)
        {
            GetComponent<Animator>().SetTrigger("go4");
            currentRiotation = 3;
        }

    }
    void OnTouchDown(Vector2 pos)
    {
        GetComponent<Animator>().SetTrigger("go");
        controller.GetComponent<AudioSource>().Play();
        Invoke("checkFinis", 0.5f);
    }
    void checkFinis()
    {
        controller.checkFinish();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
