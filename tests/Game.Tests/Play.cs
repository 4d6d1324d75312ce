using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds objects as a scene would hold them and plays them on the engine stand-in: frames,
/// touches through Input and TouchEngine, contacts. Every test starts a fresh run.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Host.reset();
    }

    protected static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, go.transform.position.z);
        return go;
    }

    /// <summary>An object with a sprite and a collider, that a finger can touch.</summary>
    protected static GameObject touchable(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = make(name, x, y, parent);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    protected static T add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>What every scene holds: the managers, and the main camera with TouchEngine.</summary>
    protected static void frameObjects()
    {
        var managers = make("Managers");
        add<Application>(managers);
        add<ProgressManager>(managers);
        add<AdsManager>(managers);
        add<ExtraManager>(managers);
        var camera = make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        add<Camera>(camera);
        add<TouchEngine>(camera);
    }

    /// <summary>The room's door: "Exit", shut and not touchable.</summary>
    protected static Exit exit(float x = 0, float y = 4)
    {
        var go = touchable("Exit", x, y);
        go.GetComponent<BoxCollider2D>().enabled = false;
        return add<Exit>(go);
    }

    /// <summary>Registers the scene, loads it and runs the frame that starts it.</summary>
    protected static void load(string scene, Action build)
    {
        Host.registerScene(scene, build);
        SceneManager.LoadScene(scene);
        Host.frame();
        Host.frame();
    }

    protected static Vector2 screen(GameObject go) => screen(go.transform.position);

    protected static Vector2 screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    protected static void press(Vector2 at)
    {
        Host.setMouse(at, true);
        Host.frame();
    }

    protected static void release(Vector2 at)
    {
        Host.setMouse(at, false);
        Host.frame();
    }

    protected static void tap(GameObject go)
    {
        press(screen(go));
        release(screen(go));
    }

    /// <summary>Presses at from, moves the held finger to to over a few frames, releases there.</summary>
    protected static void drag(Vector2 from, Vector2 to, int steps = 4)
    {
        press(from);
        for (int i = 1; i <= steps; i++)
        {
            Host.setMouse(from + (to - from) * (i / (float)steps), true);
            Host.frame();
        }
        release(to);
    }

    protected static void wait(float seconds) => Host.run(seconds);

    protected static void set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static T get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
}
