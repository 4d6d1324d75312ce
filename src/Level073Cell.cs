using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A brick of room 73: each ball hit counts it down; at zero it says so and goes.
/// </summary>
public class Level073Cell : MonoBehaviour, IHitableByBall
{
    public event Action<IHitableByBall> OnDestroyedByBall;

    public int _count;
    [SerializeField]
    private Text countText;
    private Color[] colors;
    private int colorStep;

    public void SetCount(int count)
    {
        _count = count;
        countText.text = count.ToString();
    }

    /// <summary>
    /// Tints the brick by its count: one colour for every colorStep hits, the last for the rest.
    /// </summary>
    public void SetColors(Color[] cellColors, int step)
    {
        colors = cellColors;
        colorStep = step;
        GetComponent<SpriteRenderer>().color = colors[Mathf.Min(_count / colorStep, colors.Length - 1)];
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<Level073Ball>() == null)
        {
            return;
        }
        SetCount(_count - 1);
        if (_count > 0)
        {
            SetColors(colors, colorStep);
            return;
        }
        if (OnDestroyedByBall != null)
        {
            OnDestroyedByBall(this);
        }
        Destroy(gameObject);
    }
}
