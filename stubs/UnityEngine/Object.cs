// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and transforms.
// Objects live in one scene list; Host runs their messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => alive(o);
        public static bool operator ==(Object a, Object b) => alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once here, so the object reads as null and OnDestroy runs before
        /// Destroy returns, unlike Unity, which defers destruction to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.destroy();
            else if (obj is Component c && alive(c)) { c.gameObject.components.Remove(c); gone(c); }
        }

        internal static void gone(Component c)
        {
            c.destroyed = true;
            Engine.dropCalls(c);
            if (c is MonoBehaviour mb && mb.awoken) Engine.call(mb, "OnDestroy", null);
        }

        /// <summary>
        /// The root of the tree is marked even when a child or its component is passed, unlike
        /// Unity, where DontDestroyOnLoad works only on root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root().gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(go.transform, null, map);
            foreach (var pair in map) if (pair.Key is Component src) remap(src, (Component)pair.Value, map);
            copy.name = go.name + "(Clone)";
            copy.enter();
            return (T)map[original];
        }

        static GameObject cloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.gameObject.name, false) { tag = t.gameObject.tag, layer = t.gameObject.layer };
            go.activeSelfField = t.gameObject.activeSelf;
            map[t.gameObject] = go;
            map[t] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            foreach (var c in t.gameObject.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones too, unlike
                // Unity, which copies only serialized fields and leaves the rest at their
                // defaults.
                var n = (Component)c.MemberwiseClone();
                n.gameObject = go;
                if (n is MonoBehaviour mb) mb.awoken = mb.started = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in t.children.ToArray()) cloneTree(child, go.transform, map);
            return go;
        }

        static void remap(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            for (var type = src.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, null);
                    else if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(dst, m);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) if (n.GetValue(i) is Object e && map.TryGetValue(e, out var me)) n.SetValue(me, i);
                        f.SetValue(dst, n);
                    }
                    else if (v is IList l && f.FieldType.IsGenericType)
                    {
                        var n = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in l) n.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
                        f.SetValue(dst, n);
                    }
                }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects
            .Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public override string ToString() => name;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, keep, inScene;
        public Transform transform { get; }
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) enter();
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// No OnEnable or OnDisable is sent here when activity changes, unlike Unity, which calls
        /// them on the behaviours of the affected tree.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            if (value) awakeTree();
            else foreach (var t in transform.tree()) foreach (var c in t.gameObject.components) Engine.dropCoroutines(c);
        }

        internal void awakeTree()
        {
            if (!activeInHierarchy || !inScene) return;
            foreach (var t in transform.tree())
                if (t.gameObject.activeInHierarchy)
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) mb.awake();
        }

        // Puts a tree made outside the scene (a clone) into it, or takes it out (a prefab).
        internal void enter(bool value = true)
        {
            foreach (var t in transform.tree())
            {
                t.gameObject.inScene = value;
                Engine.objects.Remove(t.gameObject);
                if (value) Engine.objects.Add(t.gameObject);
            }
            awakeTree();
        }

        internal void destroy()
        {
            if (destroyed) return;
            foreach (var t in transform.tree().ToArray())
            {
                t.gameObject.destroyed = true;
                t.gameObject.inScene = false;
                Engine.objects.Remove(t.gameObject);
                foreach (var c in t.gameObject.components) gone(c);
            }
            transform.SetParent(null, false);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !r.type.IsInstanceOfType(c))) AddComponent(r.type);
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = this;
            components.Add(comp);
            if (comp is MonoBehaviour mb && activeInHierarchy && inScene) mb.awake();
            return comp;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        /// <summary>
        /// Only the object's own name is matched, unlike Unity, which also accepts a
        /// slash-separated path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Engine.call(mb, methodName, value);
            // A missing receiver is only printed as plain text, unlike Unity, which reports it as
            // an error.
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain flag here, unlike Unity, where changing it calls OnEnable or
        /// OnDisable on the behaviour.
        /// </summary>
        public bool enabled { get; set; } = true;
        internal bool isActiveAndEnabled => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void awake()
        {
            if (awoken) return;
            awoken = true;
            Engine.call(this, "Awake", null);
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Time.time + time });
        public void CancelInvoke() => Engine.invokes.RemoveAll(c => c.owner == this);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.start(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.transformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.inverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        internal Vector3 transformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 inverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == parentT) return;
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(scl.x / ps.x, scl.y / ps.y, scl.z / ps.z);
            }
            if (gameObject.activeInHierarchy) gameObject.awakeTree();
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        internal Transform root() => parentT == null ? this : parentT.root();
        internal IEnumerable<Transform> tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.tree()));
    }

    /// <summary>
    /// RectTransform adds nothing to Transform here, unlike Unity, where it carries the rectangle,
    /// anchors and pivot used by UI layout.
    /// </summary>
    public class RectTransform : Transform { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool waitFixed;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
