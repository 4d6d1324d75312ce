// The start: it plays the engine's part (scenes, frames, input) on the stand-in and no more.
// It builds the main menu as its scene would hold it, presses Continue and prints what it sees.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        GameObject continueButton = null;
        Host.registerScene("MainMenu", () =>
        {
            var managers = new GameObject("Managers");
            managers.AddComponent<Application>();
            managers.AddComponent<ProgressManager>();
            managers.AddComponent<AdsManager>();
            managers.AddComponent<ExtraManager>();
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<TouchEngine>();
            continueButton = new GameObject("ButtonContinue");
            continueButton.AddComponent<BoxCollider2D>();
            continueButton.AddComponent<ButtonContinue>();
        });

        SceneManager.LoadScene("MainMenu");
        Host.frame();
        Host.frame();
        Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Level 1 state: " + (ProgressManager.LevelState.state)ProgressManager.Instance.getLevelState(1));

        Vector2 at = Camera.main.WorldToScreenPoint(continueButton.transform.position);
        Host.setMouse(at, true);
        Host.frame();
        Host.setMouse(at, false);
        Host.frame();
        Console.WriteLine("Continue pressed, scene now: " + SceneManager.GetActiveScene().name);
    }
}
