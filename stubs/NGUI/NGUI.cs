// Replacement for the few NGUI members the scripts call (not NGUI's code): tweens that really
// move, turn, scale and tint over game time, a label, and event delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    float elapsed;

    protected abstract void apply(float factor);

    protected static T begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0;
        tween.enabled = duration > 0;
        return tween;
    }

    // Called by Begin once the tween knows its ends: duration 0 lands at once.
    protected void play()
    {
        if (duration <= 0) apply(1);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        apply(Mathf.Min(1, elapsed / duration));
        if (elapsed >= duration) enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void apply(float f) => transform.localPosition = f >= 1 ? to : Vector3.Lerp(from, to, f);

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var t = begin<TweenPosition>(go, duration);
        t.from = go.transform.localPosition;
        t.to = pos;
        t.play();
        return t;
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from, to;
    protected override void apply(float f) => transform.localRotation = f >= 1 ? to : Quaternion.Slerp(from, to, f);

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var t = begin<TweenRotation>(go, duration);
        t.from = go.transform.localRotation;
        t.to = rot;
        t.play();
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void apply(float f) => transform.localScale = f >= 1 ? to : Vector3.Lerp(from, to, f);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var t = begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        t.play();
        return t;
    }
}

public class TweenColor : UITweener
{
    public Color from, to;

    protected override void apply(float f)
    {
        var sprite = GetComponent<SpriteRenderer>();
        if (sprite != null) sprite.color = Color.Lerp(from, to, f);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var t = begin<TweenColor>(go, duration);
        var sprite = go.GetComponent<SpriteRenderer>();
        t.from = sprite != null ? sprite.color : color;
        t.to = color;
        t.play();
        return t;
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public object argument;

    public EventDelegate(MonoBehaviour target, string methodName, object argument = null)
    {
        this.target = target;
        this.methodName = methodName;
        this.argument = argument;
    }

    public void Execute()
    {
        if (target) Engine.call(target, methodName, argument);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d.Execute();
    }
}
