/*
 * xUnit tests for rooms 48 to 52 and 58 to 60, built like the earlier rooms: build wires a
 * controller and its parts, load runs it, and facts drive input and time before checking state and
 * the door. Where a room listens for contacts (48, 50, 51, 52, 59), the facts raise enter and
 * leave events with Host.trigger at the moment the geometry would produce them, sometimes found by
 * distance checks on current positions. Several facts call the controller or ball methods that the
 * scene's events would call, such as clickToButton, swipeLeft or clickToScreen, instead of
 * simulating that input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Room048Tests : Play
{
    Exit door;
    Level048Controller controller;
    GameObject probe, button;
    GameObject[] circles, slots;
    /// <summary>
    /// The circle and slot pairs currently overlapping, so settle reports only changes.
    /// </summary>
    HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

    // Three circles round a button, each on a slot of another colour; the probe's children lie
    // over them, in the order they turn on.
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("board");
        controller = add<Level048Controller>(board);
        add<AudioSource>(board);
        controller.magicAudio = add<AudioSource>(board);
        controller.clickAudio = add<AudioSource>(board);
        controller.bigCollider = make("bigCollider");
        controller.bigCollider.SetActive(false);
        probe = make("colliders");
        add<Level048Collider>(probe);
        controller.colliders = probe;
        // Left, top and right of the button. The circles, slots and probe children all share these
        // spots.
        var at = new[] { new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0) };
        // Probe children colider1 to colider3, one over each circle, all off at first. press waits
        // for them in this order.
        for (int i = 0; i < 3; i++) make("colider" + (i + 1), at[i].x, at[i].y, probe).SetActive(false);
        button = touchable("button");
        add<Level048Button>(button);
        // Blue on the left, green at the top, red on the right. Each slot below holds a colour one
        // step around: red, blue, green. One turn that moves every circle left to top to right to
        // left therefore solves it.
        circles = new[] { "blue_circle", "green_circle", "red_circle" }.Select((n, i) => touchable(n, at[i].x, at[i].y, board)).ToArray();
        slots = new[] { "red", "blue", "green" }.Select((c, i) =>
        {
            var slot = touchable("slot", at[i].x, at[i].y);
            add<Level048FinishCollider>(slot).finishColor = c;
            return slot;
        }).ToArray();
        controller.arrFinishColliders = slots;
    }

    // Circles and slots report where they overlap now, as the physics would.
    void settle()
    {
        foreach (var c in circles)
            foreach (var s in slots)
            {
                // 0.1 only accepts a circle sitting exactly on a slot spot.
                bool on = Vector3.Distance(c.transform.position, s.transform.position) < 0.1f;
                // Add is true only for a new pair and Remove only for a present one, so enter and
                // leave are each raised once per change.
                if (on ? contacts.Add((c, s)) : contacts.Remove((c, s))) Host.trigger(c, s, on);
            }
    }

    void press()
    {
        controller.clickToButton(button); // the button's click event in the scene
        for (int i = 0; i < 3; i++)
        {
            var child = probe.transform.GetChild(i).gameObject;
            // Waits up to 9 frames for this child to be switched on before reporting its contact.
            for (int f = 0; f < 9 && !child.activeSelf; f++) Host.frame();
            // The probe's body is on its parent, which gets its children's contacts.
            Host.trigger(probe, circles.First(c => Vector3.Distance(c.transform.position, child.transform.position) < 0.1f));
        }
        wait(0.4f);
        // After the turn has 0.4 s to finish, the new circle and slot overlaps are reported.
        settle();
    }

    [Fact]
    public void oneTurnPutsEveryCircleOnItsSlotAndOpensTheDoor()
    {
        load("Level048", build);
        settle();
        press();
        // The blue circle must have moved from the left to the top, onto the blue slot.
        Assert.Equal(new Vector3(0, 1, 0), circles[0].transform.position);
        wait(2.9f);
        // The big collider must be up 2.9 s after the turn, with the door still shut. The door
        // opens by 3.2 s.
        Assert.True(controller.bigCollider.activeSelf);
        Assert.False(door.isOpen);
        wait(0.3f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aSlotKeepsTheCircleThatCameInWhileItsTwinLeft()
    {
        load("Level048", build);
        settle();
        // A second blue circle already sitting on the blue slot at the top.
        var twin = touchable("blue_circle2", 0, 1);
        Host.trigger(twin, slots[1]);
        press();
        Host.trigger(twin, slots[1], false); // turned out as the other came in
        wait(0.5f);
        // The blue slot must still count the circle that came in, so the room is solved.
        Assert.True(controller.bigCollider.activeSelf);
    }
}

public class Room049Tests : Play
{
    Exit door;
    Level049Controller controller;
    Dictionary<string, GameObject> hexes = new Dictionary<string, GameObject>();

    /// <summary>
    /// Builds a hex with its collider and animator off and a label under a Canvas child, and
    /// records it under its label for next and path.
    /// </summary>
    GameObject hex(string name, string label, float x, float y)
    {
        var go = make(name, x, y);
        add<SpriteRenderer>(go);
        add<CircleCollider2D>(go).enabled = false;
        add<Animator>(go).enabled = false;
        add<Text>(make("Text", 0, 0, make("Canvas", 0, 0, go))).text = label;
        add<Level049Hex>(go);
        return hexes[label] = go;
    }

    // 4 is the start; + and - lie next to it, 2 next to both, = is the last hex.
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("board");
        controller = add<Level049Controller>(board);
        add<AudioSource>(board);
        controller.magicAudio = add<AudioSource>(board);
        controller.errorAudio = add<AudioSource>(board);
        controller.clickAudio = add<AudioSource>(board);
        controller.firstHex = hex("hexagon_start", "4", -2, 0);
        hex("hexagon", "+", -1, 1);
        hex("hexagon", "-", -1, -1);
        hex("hexagon", "2", 0, 0);
        controller.lastHex = hex("hexagon_last", "=", 1, 0);
        // Sets which hexes can follow a given one: from 4 to + or -, then 2, then =.
        void next(string l, params string[] n) => hexes[l].GetComponent<Level049Hex>().arrAvailableHex = n.Select(k => hexes[k]).ToArray();
        next("4", "+", "-");
        next("+", "2");
        next("-", "2");
        next("2", "=");
        next("=");
        controller.arrHexes = hexes.Values.ToArray();
    }

    void path(params string[] labels)
    {
        // Waits 0.4 s before each tap and once after the last, so every hex's reaction finishes
        // before the next.
        foreach (var l in labels)
        {
            wait(0.4f);
            tap(hexes[l]);
        }
        wait(0.4f);
    }

    [Fact]
    public void aPathSummingToSixOpensTheDoor()
    {
        load("Level049", build);
        // Taps + then 2 then =, reading 4 + 2 = 6.
        path("+", "2", "=");
        Assert.Equal(6, controller.count);
        // The door must be shut 2.9 s after the last hex and open by 3.1 s.
        wait(2.9f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWrongSumResetsThePath()
    {
        load("Level049", build);
        // 4 - 2 = 2, which is not the sum the room wants.
        path("-", "2", "=");
        Assert.Equal(2, controller.count);
        Assert.Equal(1, controller.errorAudio.playCount);
        wait(1.4f);
        // After the error, only the start hex may remain pressed, and both hexes next to it must
        // be tappable again.
        Assert.Equal(new[] { hexes["4"] }, controller.arrPressedHex);
        Assert.True(hexes["+"].GetComponent<CircleCollider2D>().enabled && hexes["-"].GetComponent<CircleCollider2D>().enabled);
        Assert.DoesNotContain(hexes.Values.Skip(1), h => h.GetComponent<Level049Hex>().isPressed);
        // The door must still be shut well after the failed path.
        wait(3);
        Assert.False(door.isOpen);
    }
}

public class Room050Tests : Play
{
    Exit door;
    Level050Controller controller;
    GameObject ball, probe;
    GameObject[] blocks;

    // The ball at (0,0) on a board of 1-unit cells; blocks at (-3,0), (-2,3) and right beside it at
    // (1,0); gems at (-1,0) and (-2,1).
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("board");
        controller = add<Level050Controller>(board);
        add<AudioSource>(board);
        controller.magicAudio = add<AudioSource>(board);
        controller.swipeAudio = add<AudioSource>(board);
        // One unit per step, matching the 1-unit cell spacing of the blocks and gems.
        controller.moveDistance = 1;
        controller.swipeCollider = make("swipeCollider");
        ball = make("ball", 0, 0, board);
        add<CircleCollider2D>(ball);
        controller.ball = ball;
        probe = make("ballCollider", 0, 0, ball);
        add<BoxCollider2D>(probe);
        add<Level050BallCollider>(probe);
        // The probe child is off until a swipe points it at the next cell.
        probe.SetActive(false);
        add<Level050Ball>(ball).ballCollider = probe;
        blocks = new[] { (-3, 0), (-2, 3), (1, 0) }.Select(at => touchable("orangeSquare", at.Item1, at.Item2, board)).ToArray();
        controller.arrDiamonds = new[] { touchable("lunka", -1, 0, board), touchable("lunka", -2, 1, board) };
    }

    // The probe, turned to the swipe, overlaps the block in that line; the ball then slides over
    // the gem on its way.
    void swipe(Action move, GameObject block, GameObject gem = null)
    {
        // Calls the controller's swipe method, as a swipe in the scene would.
        move();
        Host.frame();
        // The probe meets the given block, which tells the ball where to stop.
        Host.trigger(probe, block);
        if (gem != null)
        {
            // Steps up to 20 frames until the ball is within 0.5 of the gem, then reports the ball
            // crossing it.
            for (int f = 0; f < 20 && Vector3.Distance(ball.transform.position, gem.transform.position) > 0.5f; f++) Host.frame();
            Host.trigger(ball, gem);
        }
        wait(0.5f);
    }

    [Fact]
    public void slidesOverBothGemsOpenTheDoor()
    {
        load("Level050", build);
        // Left from (0, 0): stops next to the block at (-3, 0) and crosses the gem at (-1, 0).
        swipe(controller.swipeLeft, blocks[0], controller.arrDiamonds[0]);
        Assert.Equal(new Vector3(-2, 0, 0), ball.transform.position);
        // Up from (-2, 0): stops under the block at (-2, 3) and crosses the gem at (-2, 1), which
        // must then be hidden.
        swipe(controller.swipeTop, blocks[1], controller.arrDiamonds[1]);
        Assert.Equal(new Vector3(-2, 2, 0), ball.transform.position);
        Assert.False(controller.arrDiamonds[1].activeSelf);
        // The door must be open 3.1 s after the second gem.
        wait(3.1f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aBlockNextToTheBallStopsTheSwipe()
    {
        load("Level050", build);
        // The block at (1, 0) is the very next cell, so the ball must not move, must accept a new
        // swipe and must play no swipe sound.
        swipe(controller.swipeRight, blocks[2]);
        Assert.Equal(Vector3.zero, ball.transform.position);
        Assert.True(controller.swipeCollider.activeSelf);
        Assert.Equal(0, controller.swipeAudio.playCount);
    }
}

public class Room051Tests : Play
{
    Exit door;
    Level051Controller controller;
    Level051Ball head;
    GameObject tail, wall;

    // A chain of two orange balls, head at (0,0); targets at (-0.68,0.68) and (-0.68,0), a wall
    // below the head.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level051Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.swipeAudio = add<AudioSource>(room);
        controller.screenCollider = make("screenCollider");
        controller.screenCollider.SetActive(false);
        // The tail sits 0.68 right of the head and has no balls of its own. The head lists it as
        // the ball that follows.
        tail = touchable("orangeBall", 0.68f, 0);
        add<Level051Ball>(tail).arrOtherBall = new GameObject[0];
        head = add<Level051Ball>(touchable("orangeBall", 0, 0));
        head.arrOtherBall = new[] { tail };
        // The targets are one step left and up-left of the head, so a swipe left, then up, puts
        // the head and tail on them.
        controller.arrFinishPoints = new[] { touchable("lunka", -0.68f, 0.68f), touchable("lunka", -0.68f, 0) };
        foreach (var point in controller.arrFinishPoints) add<Level051Lunka>(point);
        wall = touchable("square", 0, -0.68f);
    }

    // The swipe shifts the head's collider; at 0.25 s the targets are switched on again and report
    // the balls resting on them.
    void step(Action swipe, GameObject blocking = null)
    {
        swipe();
        // A blocked step reports the head's collider meeting the obstacle straight after the
        // swipe.
        if (blocking != null) Host.trigger(head.gameObject, blocking);
        wait(0.3f);
        // Each ball within 0.1 of a target reports it once the targets are on again.
        foreach (var point in controller.arrFinishPoints)
            foreach (var ball in new[] { head.gameObject, tail })
                if (Vector3.Distance(ball.transform.position, point.transform.position) < 0.1f) Host.trigger(ball, point);
        wait(0.2f);
    }

    [Fact]
    public void leadingTheChainOntoBothTargetsOpensTheDoor()
    {
        load("Level051", build);
        step(head.swipeLeft);
        // After the swipe left, the tail follows into the head's old spot at the origin.
        Assert.Equal(Vector3.zero, tail.transform.position);
        step(head.swipeUp);
        // After the swipe up, the head is at (-0.68, 0.68) and the tail at (-0.68, 0), one on each
        // target. The magic sound must play once.
        Assert.Equal(new Vector3(-0.68f, 0, 0), tail.transform.position);
        Assert.Equal(1, controller.magicAudio.playCount);
        wait(2.1f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aBlockedStepMovesNothing()
    {
        load("Level051", build);
        // The wall sits at (0, -0.68), the head's next cell downward.
        step(head.swipeDown, wall);
        Assert.Equal(Vector3.zero, head.transform.position);
        Assert.Equal(new Vector3(0.68f, 0, 0), tail.transform.position);
        Assert.Equal(0, controller.swipeAudio.playCount);
        // The chain must stay put, with no swipe sound and no screen block.
        Assert.False(controller.screenCollider.activeSelf);
    }
}

public class Room052Tests : Play
{
    Exit door;
    Level052Controller controller;
    GameObject[] segments;

    // The arrow prefab: a body that flies and a coloured part; a wheel of four coloured segments.
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("board");
        controller = add<Level052Controller>(board);
        add<AudioSource>(board);
        controller.magicAudio = add<AudioSource>(board);
        controller.errorAudio = add<AudioSource>(board);
        controller.clickAudio = add<AudioSource>(board);
        controller.arrowAudio = add<AudioSource>(board);
        // One green and one red arrow, so a full round is two shots.
        controller.greenBallCount = 1;
        controller.redBallCount = 1;
        var arrow = touchable("arrowGrey");
        add<Animator>(arrow);
        add<Level052Knife>(arrow);
        touchable("arrow_part", 0, 0, arrow);
        // Registered as an asset, so the controller can create the arrows from it.
        Host.asset(arrow);
        controller.arrowGrey = arrow;
        controller.screenCollider = make("screenCollider");
        controller.colorCircle = make("colorCircle", 0, 2);
        add<Animator>(controller.colorCircle);
        // All four segments share one spot on the wheel, so the fact decides which one the arrow
        // meets.
        segments = new[] { "green", "red", "pink", "yellow" }.Select(c => touchable(c, 0, 1.5f, controller.colorCircle)).ToArray();
        controller.ballContainer = make("ballContainer");
        controller.blackPoint = touchable("blackPoint");
    }

    // A tap on the screen fires the arrow; it meets the segment facing it at the end of its flight.
    GameObject fire(Func<GameObject, GameObject> segmentFor)
    {
        // Taken before the tap, since the contact to report belongs to the arrow being fired.
        var arrow = controller.currentBall;
        controller.clickToScreen();
        wait(0.3f);
        // Reports the arrow meeting the segment chosen by segmentFor after its 0.3 s flight.
        Host.trigger(arrow, segmentFor(arrow));
        wait(0.3f);
        return arrow;
    }

    [Fact]
    public void everyArrowInItsColourOpensTheDoor()
    {
        load("Level052", build);
        // The player fires when the arrow's colour faces it on the turning wheel.
        for (int i = 0; i < 2; i++)
        {
            // Picks the segment whose name appears in the arrow's name.
            var arrow = fire(a => segments.First(s => a.name.Contains(s.name)));
            // A hit arrow must be parented to the segment of its colour.
            Assert.Contains(arrow.transform.parent.name, arrow.name);
        }
        Assert.True(controller.isFinish);
        wait(2.4f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWrongColourRestarts()
    {
        load("Level052", build);
        var arrow = fire(a => segments.First(s => !a.name.Contains(s.name)));
        // A wrong hit must play the error sound once.
        Assert.Equal(1, controller.errorAudio.playCount);
        wait(2);
        // After 2 s the round restarts: the first arrow is current again and the wrong arrow is
        // back in the container at its starting local position, ready to fire.
        Assert.Equal(1, controller.ballIndex);
        Assert.Same(controller.arrAllBalls[0], controller.currentBall);
        Assert.Equal(controller.ballContainer.transform, arrow.transform.parent);
        Assert.Equal(arrow.GetComponent<Level052Knife>().startPos, arrow.transform.localPosition);
        Assert.True(controller.screenCollider.activeSelf);
        Assert.False(controller.isFinish);
    }

    [Fact]
    public void aWrongColourOnTheLastArrowRestarts()
    {
        load("Level052", build);
        fire(a => segments.First(s => a.name.Contains(s.name)));
        // The second arrow hits a wrong colour, which must restart the round rather than finish
        // it.
        fire(a => segments.First(s => !a.name.Contains(s.name)));
        wait(2.4f);
        Assert.False(door.isOpen);
        Assert.Equal(1, controller.ballIndex);
    }

    [Fact]
    public void theLastArrowOnAStuckArrowRestartsWithThatArrowHittableAgain()
    {
        load("Level052", build);
        // The coloured part of the first arrow, now stuck on the wheel.
        var part = fire(a => segments.First(s => a.name.Contains(s.name))).transform.Find("arrow_part").gameObject;
        // The second arrow hits that stuck part instead of a segment.
        fire(a => part);
        wait(2.4f);
        Assert.False(door.isOpen);
        // After the restart, the stuck part's collider must be on again so it can be hit once
        // more.
        Assert.True(part.GetComponent<BoxCollider2D>().enabled);
    }
}

public class Room058Tests : Play
{
    Exit door;
    Level058Controller controller;

    // Five pairs of hidden tiles; both tiles of pair k end in k.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level058Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.swipeAudio = add<AudioSource>(room);
        controller.text = add<TextMeshPro>(make("text"));
        controller.img1 = make("img1");
        controller.img2 = make("img2");
        controller.blackPoint = make("blackPoint");
        controller.arrSelection = Enumerable.Range(0, 10).Select(i =>
        {
            // Tiles tilea1, tileb1 up to tilea5, tileb5, in two rows of five 1.1 apart. Even
            // indices are the a tile of each pair.
            var tile = touchable("tile" + "ab"[i % 2] + (i / 2 + 1), i % 5 * 1.1f - 2, i / 5 * 1.1f - 2);
            add<AudioSource>(tile);
            add<Level058Selection>(tile);
            return tile;
        }).ToArray();
    }

    [Fact]
    public void openingAllFivePairsOpensTheDoorHalfASecondLater()
    {
        load("Level058", build);
        // Taps only the a tile of each pair, yet the counter must read 5/5.
        for (int i = 0; i < 10; i += 2) tap(controller.arrSelection[i]);
        Assert.Equal("5/5", controller.text.text);
        wait(0.5f);
        // After 0.5 s every tile must be fully opaque.
        Assert.All(controller.arrSelection, t => Assert.Equal(1f, t.GetComponent<SpriteRenderer>().color.a));
        wait(2.6f);
        Assert.Equal(1, controller.GetComponent<AudioSource>().playCount); // the door is asked to open
        wait(0.3f);
        // The door must be shut 3.4 s after the last tap and open by 3.6 s.
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }
}

public class Room059Tests : Play
{
    Exit door;
    Level059Controller controller;

    // A 3x3 magic square with its first two circles swapped: 7 2 6 / 9 5 1 / 4 3 8.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level059Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        // The top row comes first, left to right. Here the first column sums to 7 + 9 + 4 = 20.
        // With 7 and 2 swapped, every row, column and diagonal sums to 15, for example 2 + 9 + 4
        // and 2 + 5 + 8.
        controller.arrObj = new[] { 7, 2, 6, 9, 5, 1, 4, 3, 8 }.Select((n, i) =>
        {
            var go = make("circle" + n, i % 3 * 1.2f - 1.2f, 1.2f - i / 3 * 1.2f, room);
            add<SpriteRenderer>(go);
            add<CircleCollider2D>(go);
            add<AudioSource>(go);
            var circle = add<Level059Circle>(go);
            circle.number = n;
            return circle;
        }).ToArray();
    }

    [Fact]
    public void swappingIntoAMagicSquareOpensTheDoorHalfASecondLater()
    {
        load("Level059", build);
        GameObject seven = controller.arrObj[0].gameObject, two = controller.arrObj[1].gameObject;
        Vector3 at7 = seven.transform.position, at2 = two.transform.position;
        // Drags 7 onto 2 with the button held, reporting the contact once the finger is over 2.
        press(screen(seven));
        Host.setMouse(screen(two), true);
        Host.frame();
        Host.trigger(seven, two); // dragged over the 2
        release(screen(two));
        wait(0.3f);
        // The two circles must have traded places.
        Assert.Equal(at2, seven.transform.position);
        Assert.Equal(at7, two.transform.position);
        wait(1.3f);
        Assert.NotEqual(0, controller.GetComponent<AudioSource>().playCount); // the door is asked to open
        wait(0.3f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aCircleDroppedOnAnEmptySpotGoesHomeThoughAnotherCrossedIt()
    {
        load("Level059", build);
        GameObject seven = controller.arrObj[0].gameObject, two = controller.arrObj[1].gameObject, six = controller.arrObj[2].gameObject;
        Vector3 at2 = two.transform.position;
        press(screen(seven));
        // The 7 reaches the 2 before the finger has moved, then ends on the 6.
        Host.trigger(seven, two); // dragged over the 2 on its way to the 6
        Host.setMouse(screen(six), true);
        Host.frame();
        Host.trigger(seven, six);
        release(screen(six));
        wait(0.6f);
        // Drags the 2 to (0, 3), which no circle occupies.
        drag(screen(two), screen(new Vector3(0, 3)));
        wait(0.3f);
        // The 2 must return to its own spot even though the 7 crossed it earlier.
        Assert.Equal(at2, two.transform.position);
    }
}

public class Room060Tests : Play
{
    Exit door;
    Level060Point[] points;

    // Three pieces, each started by the room at a random sixth of a turn.
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("board");
        var controller = add<Level060Controller>(board);
        add<AudioSource>(board);
        add<Animator>(board);
        controller.circle = touchable("circle", 0, -3);
        points = new[] { -1.5f, 0, 1.5f }.Select(x =>
        {
            var go = make("point", x, 0);
            add<SpriteRenderer>(go);
            add<CircleCollider2D>(go);
            add<AudioSource>(go);
            var point = add<Level060Point>(go);
            point.controller = controller;
            return point;
        }).ToArray();
        controller.arrPoint = points;
    }

    /// <summary>
    /// Rounds the z angle and takes it modulo 360, so 359.7 rounds to 360 and counts as upright,
    /// just as 0 does.
    /// </summary>
    static bool upright(Level060Point p) => (int)Math.Round(p.transform.eulerAngles.z) % 360 == 0;

    void turnUpright(Level060Point p)
    {
        // Stops at six taps, one full turn if each tap turns a piece a sixth.
        for (int n = 0; n < 6 && !upright(p); n++) tap(p.gameObject);
    }

    // The last piece is turned off zero first, so the room is solved by the last tap.
    void startOffLast()
    {
        load("Level060", build);
        // If the random start left the last piece upright, one tap turns it away so the solve
        // still comes from the last tap.
        if (upright(points[2])) tap(points[2].gameObject);
    }

    [Fact]
    public void everyPieceTurnedToZeroOpensTheDoorTwoSecondsLater()
    {
        startOffLast();
        foreach (var p in points) turnUpright(p);
        wait(1.9f);
        // The door must still be shut 1.9 s after the last tap and open by 2.1 s.
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
        // Once solved, no piece may still be tappable.
        Assert.All(points, p => Assert.False(p.GetComponent<CircleCollider2D>().enabled));
    }

    [Fact]
    public void turningAwayClearsThePiece()
    {
        startOffLast();
        turnUpright(points[0]);
        turnUpright(points[1]);
        // Turns the first piece off upright again after it was solved.
        tap(points[0].gameObject);
        Assert.False(points[0].isFinish);
        turnUpright(points[2]);
        wait(2.5f);
        // With the first piece turned away, solving the others must leave the door shut.
        Assert.False(door.isOpen);
    }
}
