// Stand-in for the Unity engine (not Unity's code): the player loop, time, input, scenes and the
// small host API (Host) that plays the engine's part: running frames, input, contacts and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Call { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Calls the named method, private ones too, with the value where it takes one.
        internal static bool call(MonoBehaviour mb, string name, object value)
        {
            for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                if (m == null) continue;
                try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return true;
            }
            return false;
        }

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            step(co);
            return co;
        }

        static void step(Coroutine co)
        {
            co.resumeAt = Time.time;
            co.waitFixed = false;
            co.frame = Time.frameCount;
            if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            if (co.routine.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            co.waitFixed = co.routine.Current is WaitForFixedUpdate;
        }

        internal static void dropCoroutines(Component c) => coroutines.RemoveAll(co => co.owner == c);
        internal static void dropCalls(Component c) { dropCoroutines(c); invokes.RemoveAll(i => i.owner == c); }

        static IEnumerable<MonoBehaviour> live() => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        internal static void frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in live().Where(m => !m.started).ToArray())
                if (mb.isActiveAndEnabled) { mb.started = true; call(mb, "Start", null); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, whatever dt is, unlike Unity,
                // which runs it on its own fixed timestep, so zero, one or several times in a
                // frame.
                foreach (var mb in live()) if (mb.isActiveAndEnabled && mb.started) call(mb, "FixedUpdate", null);
                foreach (var co in coroutines.Where(c => c.waitFixed && c.frame < Time.frameCount).ToArray()) if (coroutines.Contains(co)) step(co);
            }
            foreach (var mb in live()) if (mb.isActiveAndEnabled && mb.started) call(mb, "Update", null);
            foreach (var inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
                if (invokes.Remove(inv) && !inv.owner.destroyed) call(inv.owner, inv.method, null);
            foreach (var co in coroutines.Where(c => !c.waitFixed && c.resumeAt <= Time.time && c.frame < Time.frameCount).ToArray())
                if (coroutines.Contains(co)) step(co);
            Input.endFrame();
            if (SceneManager.pending != null) SceneManager.load();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only these keys exist in this stub, unlike Unity, whose KeyCode also covers the rest of the
    /// keyboard, the mouse buttons and joysticks.
    /// </summary>
    public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        internal static bool mouse, mouseBefore;
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
        /// <summary>
        /// Only button 0 is tracked in this stub, so any other button always reads false, unlike
        /// Unity, which also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseBefore;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && mouseBefore;

        internal static void endFrame()
        {
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
            mouseBefore = mouse;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 600 by 1000 in this stub, unlike Unity, which reports the
        /// real window or display size.
        /// </summary>
        public static int width { get; internal set; } = 600;
        public static int height { get; internal set; } = 1000;
    }

    public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;
        public static bool isMobilePlatform => platform != RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Quit only raises Host.quit and OpenURL only records the address in Host.urls, unlike
        /// Unity, which ends the player and opens the link.
        /// </summary>
        public static void Quit() => Host.quit = true;
        public static void OpenURL(string url) => Host.urls.Add(url);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Save does nothing and the values live only in memory until Host.reset clears them,
        /// unlike Unity, which writes them to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>The engine's part, played by the example or a test: frames, input, contacts, scenes.</summary>
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        public static readonly List<string> urls = new List<string>();

        /// <summary>Says what building the scene of that name means (scenes are not written).</summary>
        public static void registerScene(string name, Action build) => scenes[name] = build;
        internal static void build(string name) { if (scenes.TryGetValue(name, out var b)) b(); }

        /// <summary>Runs one frame of dt seconds: Start, FixedUpdate, Update, Invoke, coroutines, a scene load.</summary>
        public static void frame(float dt = 0.02f) => Engine.frame(dt);

        public static void run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.frame(dt);
        }

        public static void setKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key); else Input.keys.Remove(key);
        }

        public static void setMouse(Vector2 screenPosition, bool held)
        {
            Input.mousePosition = screenPosition;
            Input.mouse = held;
        }

        public static void setAcceleration(Vector3 value) => Input.acceleration = value;
        public static void setPlatform(RuntimePlatform value) => Application.platform = value;

        /// <summary>Takes a tree out of the scene, as a prefab asset: Instantiate puts copies in.</summary>
        public static void asset(GameObject go) => go.enter(false);

        /// <summary>Delivers a trigger contact to both objects, as the physics would.</summary>
        public static void trigger(GameObject a, GameObject b, bool enter = true)
        {
            a.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
            b.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Delivers a collision to both objects, as the physics would.</summary>
        public static void collide(GameObject a, GameObject b, bool enter = true)
        {
            a.SendMessage(enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D(b), SendMessageOptions.DontRequireReceiver);
            b.SendMessage(enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D(a), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Ends the run: every object, call, save, key and setting back to a fresh start.</summary>
        public static void reset()
        {
            foreach (var go in Engine.objects.ToArray()) go.destroy();
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            scenes.Clear();
            PlayerPrefs.values.Clear();
            Input.keys.Clear();
            Input.keysBefore.Clear();
            Input.mouse = Input.mouseBefore = false;
            Input.acceleration = Vector3.zero;
            Time.timeScale = 1;
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.frameCount = 0;
            Application.platform = RuntimePlatform.WindowsPlayer;
            SceneManager.pending = null;
            SceneManager.active = new SceneManagement.Scene();
            quit = false;
            urls.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string pending;
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of the frame: the scene's objects go, then the host builds the new one.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void load()
        {
            string name = pending;
            pending = null;
            foreach (var go in Engine.objects.ToArray()) if (!go.transform.root().gameObject.keep) go.destroy();
            active = new Scene { name = name };
            Host.build(name);
        }
    }
}
