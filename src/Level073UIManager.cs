/*
 * Drives the level HUD, hiding it on start and showing the line count out of 20. When the count
 * reaches 20 it plays a sound, shrinks "Items", removes the level's input manager and enables
 * TouchEngine on the camera. A second later it plays the Items audio and opens the exit. The
 * button handlers only forward clicks to whichever delegates callers assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Level073UIManager : MonoBehaviour {
#pragma warning disable 0649
    [SerializeField] private RectTransform hud;
    [SerializeField] private Text hudCurrentScore;
#pragma warning restore 0649
    [SerializeField] private AudioSource magicAudio;

    public Action PlayButtonClicked;
    public Action WatchAdButtonClicked;
    public Action ShopButtonClicked;
    public Action RateButtonClicked;
    public Action ReplayButtonClicked;
    public Action MainMenuButtonClicked;
    public GameObject camera;

    private void Start() {
        DisplayHUD(false);
    }

    public void DisplayHUD(bool isShown) {
        hud.gameObject.SetActive(isShown);
    }

    public void SetGameOverCurrentScore(int score) {
    }

    public void SetHUDCurrentScore(int score) {
        hudCurrentScore.text = "Line " + score + "/20";
        // Only an exact 20 triggers the finish, so a score that jumps past 20 never does.
        if (score == 20) {
            magicAudio.Play();
            TweenScale.Begin(GameObject.Find("Items").gameObject, 0.5f, new Vector3(0f,0f,0f));
            // openDoor runs one second later, after the half-second shrink has finished.
            Invoke("openDoor", 1);
            // Removing the input component stops further line input once the level is solved.
            Destroy(FindObjectOfType<Level073InputManager>());
            camera.GetComponent<TouchEngine>().enabled = true;
        }
    }

    private void openDoor() {
        GameObject.Find("Items").gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
  
    public void OnPlayButton() {
        if (PlayButtonClicked != null) {
            PlayButtonClicked();
        }
    }

    public void OnWatchAdButton() {
        if (WatchAdButtonClicked != null) {
            WatchAdButtonClicked();
        }
    }

    public void OnShopButton() {
        if (ShopButtonClicked != null) {
            ShopButtonClicked();
        }
    }

    public void OnRateButton() {
        if (RateButtonClicked != null) {
            RateButtonClicked();
        }
    }

    public void OnReplayButton() {
        if (ReplayButtonClicked != null) {
            ReplayButtonClicked();
        }
    }
    public void OnMainMenuButton() {
        if (MainMenuButtonClicked != null) {
            MainMenuButtonClicked();
        }
    }
}
