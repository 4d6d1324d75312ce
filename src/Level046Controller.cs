/*
 * Runs a word-finding minigame: texts of dragged-over buttons collect into currentWord, and
 * checkWord compares it with each target text. A match shows the matching stick, plays a sound and
 * locks the buttons that spelled the word. A miss plays the error sound and whitens those buttons.
 * currentWord is emptied after every check. Once both sticks are shown, the panel slides up to y =
 * 8 and openDoor runs 1 s later; other methods tween the paper, the statue and the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level046Controller : MonoBehaviour {
    public GameObject wordCollider;
    public GameObject text1stick;
    public GameObject text2stick;
    public GameObject minigame;
    public GameObject statue;
    public GameObject paper;
    public GameObject minigameButton;
    public GameObject closeButton;
    public GameObject[] arrButtons;
    public Text[] arrTexts;
    public AudioSource magicAudio;
    public AudioSource errorAudio;
    public string currentWord;
    private ArrayList colors = new ArrayList();
    private bool isPaperShowing;
    private Vector3 paperStartPos;
    private Vector3 paperStartScale;
    private Vector3 minigameStartPos;
    private Vector3 minigameStartScale;

	// Use this for initialization
	void Start () {
        // Records the starting poses that closeMinigame and showPaper return to, so those methods
        // rely on Start having run first.
        paperStartPos = paper.transform.position;
        minigameStartPos = minigame.transform.position;
        paperStartScale = paper.transform.localScale;
        minigameStartScale = minigame.transform.localScale;
	}

    public void closeMinigame()
    {
        TweenPosition.Begin(minigame, 0.2f, minigameStartPos);
        TweenScale.Begin(minigame, 0.2f, minigameStartScale);
        minigameButton.GetComponent<BoxCollider2D>().enabled = true;
        closeButton.SetActive(false);
    }

    public void showMinigame()
    {
        closeButton.SetActive(true);
    }

    public void showPaper()
    {
        if(!isPaperShowing)
        {
            // The first call brings the paper to (0, 1) at scale 1.2. The next call sends it back
            // to its start position at its start scale plus 0.2 in x and y.
            TweenPosition.Begin(paper, 0.2f, new Vector3(0, 1, paper.transform.position.z));
            TweenScale.Begin(paper, 0.2f, new Vector3(1.2f, 1.2f, paper.transform.position.z));
        }
        else
        {
            TweenPosition.Begin(paper, 0.2f, paperStartPos);
            TweenScale.Begin(paper, 0.2f, paperStartScale + new Vector3(0.2f, 0.2f, 0));
        }
        paper.GetComponent<AudioSource>().Play();
        isPaperShowing = !isPaperShowing;
    }

    public void moveStatue()
    {
        // Each call moves the statue one more unit left from wherever it is now.
        TweenPosition.Begin(statue, 0.5f, statue.transform.position + new Vector3(-1, 0, 0));
        statue.GetComponent<AudioSource>().Play();
    }

    public void checkWord()
    {
        bool isWord = false;
        for (int i = 0; i < arrTexts.Length; i++) 
        {
            // The comparison ignores case, so currentWord "cat" matches a text "CAT"; the first
            // matching entry wins.
            if(arrTexts[i].text.ToUpper() == currentWord.ToUpper())
            {
                // Only indexes 0 and 1 have a stick. A match at any other index still counts as a
                // word but shows nothing.
                switch(i)
                {
                    case 0:
                        text1stick.SetActive(true);
                        break;
                    case 1:
                        text2stick.SetActive(true);
                        break;
                }
                isWord = true;
                magicAudio.Play();
                // Turning off the colliders of the buttons that spelled this word stops the word
                // collider from picking them up again.
                disableColliders();
                break;
            }
        }
        if(!isWord)
        {
            restart();
        }
        // Cleared in both cases so the next drag starts a new word.
        currentWord = "";
        if(text1stick.activeSelf && text2stick.activeSelf)
        {
            // Checked after every word, so the panel leaves only once both sticks are shown; its
            // own BoxCollider2D is switched on at the same time.
            Invoke("hideMinigame", 1f);
            minigame.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void hideMinigame()
    {
        TweenPosition.Begin(minigame, 1, new Vector3(minigame.transform.position.x, 8, minigame.transform.position.z));
        Invoke("openDoor", 1f);
    }

    private void disableColliders()
    {
        for (int i = 0; i < arrButtons.Length; i++) 
        {
            // isWordWriting marks the buttons crossed during the current drag. Clearing it here
            // keeps later checks from acting on these buttons, which keep their blue tint.
            if(arrButtons[i].GetComponent<Level046Button>().isWordWriting)
            {
                arrButtons[i].GetComponent<Level046Button>().isWordWriting = false;
                arrButtons[i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    private void restart()
    {
        // Avoids restarting the error sound while it is still playing from an earlier miss.
        if(!errorAudio.isPlaying)
        {
            errorAudio.Play();
        }
        for(int i = 0; i < arrButtons.Length; i++)
        {
            if(arrButtons[i].GetComponent<Level046Button>().isWordWriting)
            {
                arrButtons[i].GetComponent<Level046Button>().isWordWriting = false;
                // Only buttons marked in this drag go back to white; locked buttons from earlier
                // words keep their tint.
                TweenColor.Begin(arrButtons[i], 0.1f, Color.white);
            }
        }
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

	// Update is called once per frame
	void Update () {
        
	}
}
