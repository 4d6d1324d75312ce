/*
 * SetUpTrajectoryDots and SetUpBalls build the aim dots and a one-ball set, and StartTurn opens a
 * turn. Swipes from Level073InputManager's static events move the dots and, on release, fire the
 * balls through a coroutine. Each ball calls ballReturned when it lands. That count of landings is
 * checked against balls.Count to raise TurnEnded, and only StartTurn clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Room 73's launcher. During a turn it aims with Level073InputManager's swipes, shows the aim with
/// dots, and shoots its balls one every SpawnFrequency seconds at Speed. The turn ends once every
/// ball is back on the floor, where the first ball back sets the next launch point.
/// </summary>
public class Player : MonoBehaviour
{
    public float Speed;
    public float SpawnFrequency;
    public float BallScale;
    public Rect ScreenRect;
    public event Action TurnEnded;

    [SerializeField]
    private Level073Ball ballPrefab;
    [SerializeField]
    private GameObject dotPrefab;
    [SerializeField]
    private int dotsCount = 10;

    private List<Level073Ball> balls = new List<Level073Ball>();
    private List<GameObject> dots = new List<GameObject>();
    private bool isTurn;
    private int ballsReturned;

    private void Awake()
    {
        // The events are static, so the handlers are removed in OnDestroy; otherwise a destroyed
        // launcher would still be called.
        Level073InputManager.OnSwipe += OnSwipe;
        Level073InputManager.OnSwipeEnded += OnSwipeEnded;
    }

    private void OnDestroy()
    {
        Level073InputManager.OnSwipe -= OnSwipe;
        Level073InputManager.OnSwipeEnded -= OnSwipeEnded;
    }

    public void SetUpTrajectoryDots()
    {
        for (int i = 0; i < dotsCount; i++)
        {
            var dot = Instantiate(dotPrefab);
            dot.transform.SetParent(transform);
            dot.SetActive(false);
            dots.Add(dot);
        }
    }

    public void SetUpBalls()
    {
        foreach (var ball in balls)
        {
            Destroy(ball.gameObject);
        }
        balls.Clear();
        // After this the launcher holds exactly one ball, and AddBall grows the set from there.
        AddBall();
    }

    public void AddBall()
    {
        var ball = Instantiate(ballPrefab);
        ball.player = this;
        ball.transform.position = transform.position;
        ball.transform.localScale = Vector3.one * BallScale;
        balls.Add(ball);
    }

    public void StartTurn()
    {
        ballsReturned = 0;
        isTurn = true;
    }

    private void OnSwipe(Vector3 direction)
    {
        for (int i = 0; i < dots.Count; i++)
        {
            // Dots are spaced one ball apart along the aim, shown only for an upward aim.
            dots[i].SetActive(isTurn && direction.y > 0);
            // E.g. direction (3, 4) and BallScale 0.5 give the unit vector (0.6, 0.8), so dot 0
            // sits at +(0.3, 0.4) and dot 2 at +(0.9, 1.2).
            dots[i].transform.position = transform.position + direction.normalized * BallScale * (i + 1);
        }
    }

    private void OnSwipeEnded(Vector3 direction)
    {
        foreach (var dot in dots)
        {
            dot.SetActive(false);
        }
        if (!isTurn || direction.y <= 0)
        {
            return;
        }
        // Cleared before firing, so a later swipe that ends mid-volley cannot shoot again.
        isTurn = false;
        StartCoroutine(Shoot(direction.normalized * Speed));
    }

    private IEnumerator Shoot(Vector2 velocity)
    {
        // A copy is walked, so an AddBall during the volley cannot break the loop; a ball added
        // then waits for the next turn.
        foreach (var ball in balls.ToArray())
        {
            ball.transform.position = transform.position;
            ball.shoot(velocity);
            yield return new WaitForSeconds(SpawnFrequency);
        }
    }

    public void ballReturned(Level073Ball ball)
    {
        ballsReturned++;
        if (ballsReturned == 1)
        {
            float halfBall = BallScale / 2f;
            // Clamped so the launcher stays a half ball inside the screen: with xMin -3, xMax 3,
            // BallScale 0.4 and a ball at 3.1, x becomes 2.8.
            float x = Mathf.Min(Mathf.Max(ball.transform.position.x, ScreenRect.xMin + halfBall), ScreenRect.xMax - halfBall);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
        TweenPosition.Begin(ball.gameObject, 0.2f, transform.position);
        if (ballsReturned == balls.Count && TurnEnded != null)
        {
            TurnEnded();
        }
    }
}
