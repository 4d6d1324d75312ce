// Replacement for the few NGUI members the scripts call (not NGUI's code): tweens that really
// move, turn, scale and tint over game time, a label, and event delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener<T> : MonoBehaviour
{
    public float duration;
    public T from, to;
    float elapsed;

    protected abstract T value { get; set; }
    protected abstract T lerp(float factor);

    // One tween of a kind per object; a new Begin restarts it, and duration 0 lands at once.
    protected static W begin<W>(GameObject go, float duration, T to) where W : UITweener<T>
    {
        W tween = go.GetComponent<W>() ?? go.AddComponent<W>();
        tween.duration = duration;
        tween.elapsed = 0;
        tween.from = tween.value;
        tween.to = to;
        tween.enabled = duration > 0;
        if (duration <= 0) tween.value = to;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        value = elapsed >= duration ? to : lerp(elapsed / duration);
        if (elapsed >= duration) enabled = false;
    }
}

public class TweenPosition : UITweener<Vector3>
{
    protected override Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override Vector3 lerp(float f) => Vector3.Lerp(from, to, f);
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => begin<TweenPosition>(go, duration, pos);
}

public class TweenRotation : UITweener<Quaternion>
{
    protected override Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override Quaternion lerp(float f) => Quaternion.Slerp(from, to, f);
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) => begin<TweenRotation>(go, duration, rot);
}

public class TweenScale : UITweener<Vector3>
{
    protected override Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override Vector3 lerp(float f) => Vector3.Lerp(from, to, f);
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) => begin<TweenScale>(go, duration, scale);
}

public class TweenColor : UITweener<Color>
{
    protected override Color value
    {
        // Only a SpriteRenderer is read or tinted in this stub; NGUI's TweenColor also drives its
        // widgets, materials and lights. Without a SpriteRenderer, nothing changes.
        get => GetComponent<SpriteRenderer>()?.color ?? to;
        set { var sprite = GetComponent<SpriteRenderer>(); if (sprite != null) sprite.color = value; }
    }
    protected override Color lerp(float f) => Color.Lerp(from, to, f);
    public static TweenColor Begin(GameObject go, float duration, Color color) => begin<TweenColor>(go, duration, color);
}

public class UILabel : MonoBehaviour
{
    /// <summary>
    /// This is a plain field here, and setting it draws nothing, unlike NGUI's UILabel, which
    /// renders its text.
    /// </summary>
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
