/*
 * Tests for rooms 025 to 039, each building its scene by hand inside load and then driving it with
 * simulated presses, drags, taps, tilts and waited time, asserting on object state and on whether
 * the exit door opened. The contacts that physics would report are fed in by Host.trigger, placed
 * between input steps in the order the room's scripts are expected to see them. Door checks
 * bracket each expected delay, shut just before it ends and open just after. BallRoom holds the
 * swipe-and-probe sequence that rooms 029 and 037 share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Room025Tests : Play
{
    Exit door;
    Level025Controller controller;
    GameObject[] points;
    GameObject probe;
    /// <summary>
    /// Read by build when load runs it, so a test can assign a longer array first and get more
    /// points; the centre name must stay last.
    /// </summary>
    string[] names = { "point0", "point1", "pointCenter" };

    // A row of points on the desk, the empty centre last as the controller needs. The pieces
    // are copies of a prefab that a DragListener moves; the probe waits off the desk.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level025Controller>(room);
        controller.magicAudio = controller.clickAudio = add<AudioSource>(room);
        controller.desk = make("desk", 0, 0, room);
        // Points sit 0.5 apart from x = -0.5: point0 at -0.5, point1 at 0 and pointCenter at 0.5,
        // with a fourth name landing at 1.0.
        controller.arrEmptyCells = points = names.Select((n, i) =>
        {
            var point = make(n, i * 0.5f - 0.5f, 0, controller.desk);
            add<CircleCollider2D>(point).radius = 0.1f;
            add<Level025Point>(point);
            return point;
        }).ToArray();
        (controller.bigCollider = make("bigCollider", 0, 0, room)).SetActive(false);
        // Placed at (5, 5), away from every point, until a test reports it touching one.
        probe = make("probe", 5, 5, controller.desk);
        add<CircleCollider2D>(probe).radius = 0.1f;
        add<Level025Collider>(probe);
        var piece = touchable("circle");
        add<DragListener>(piece);
        add<Level025Circle>(piece).collider = probe;
        make("colliders", 0, 0, piece).SetActive(false);
        // Passed to Host.asset to serve as the template the controller copies into arrCircles;
        // tests only move the copies.
        Host.asset(piece);
        controller.circle = piece;
    }

    // Each copy lies on its point; pressed, its "colliders" reach the free point one jump away.
    GameObject lift()
    {
        // Pieces rest on point0 and point1 here, so the only free point is pointCenter, one jump
        // from point0 over point1.
        var piece = controller.arrCircles[0];
        Host.trigger(piece, points[0]);
        Host.trigger(controller.arrCircles[1], points[1]);
        press(screen(piece));
        Host.trigger(piece, points[2]);
        return piece;
    }

    [Fact]
    public void aJumpThatLeavesOnePieceOpensTheDoor()
    {
        load("Level025", build);
        var piece = lift();
        // Moving the held mouse to x = 0.2 and running a frame puts a drag between the press and
        // the drop.
        Host.setMouse(screen(new Vector3(0.2f, 0)), true);
        Host.frame();
        Host.trigger(piece, points[2]);
        Host.setMouse(screen(points[2]), true);
        Host.frame();
        release(screen(points[2]));
        // The probe touching point1 reports the jumped-over point; after it, the middle piece is
        // expected to be gone.
        Host.trigger(probe, points[1]);
        wait(0.4f);
        Assert.False(controller.arrCircles[1].activeSelf);
        // The jumper lands on pointCenter at x = 0.5, with z at -0.1.
        Assert.True(piece.transform.localPosition == new Vector3(0.5f, 0, -0.1f));
        Assert.False(points[0].GetComponent<Level025Point>().isCollised);
        // Counted from the release, the door is still shut at 0.4 + 3.1 = 3.5 s and open by 3.7 s.
        wait(3.1f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aDropThatIsNoJumpReturns()
    {
        load("Level025", build);
        var piece = lift();
        // Dropping on point1, which the other piece holds, jumps over nothing.
        Host.setMouse(screen(points[1]), true);
        Host.frame();
        release(screen(points[1]));
        wait(0.3f);
        // After 0.3 s the piece is back on point0 at x = -0.5.
        Assert.True(piece.transform.localPosition == new Vector3(-0.5f, 0, -0.1f));
        Assert.True(controller.arrCircles[1].activeSelf);
        Assert.True(points[2].GetComponent<CircleCollider2D>().enabled);
    }

    // Two empty points right of the pieces. A point is touched by a piece within 0.2 of it,
    // and only while its collider is on.
    [Fact]
    public void aPieceSentBackOverAnEmptyPointLeavesItFree()
    {
        names = new[] { "point0", "point1", "pointCenter", "pointCenter2" };
        load("Level025", build);
        // jumper starts on point0 at -0.5 and piece on point1 at 0; pointCenter (0.5) and
        // pointCenter2 (1.0) are empty.
        var (jumper, piece) = (controller.arrCircles[0], controller.arrCircles[1]);
        var marks = points.Select(p => p.GetComponent<Level025Point>()).ToArray();
        void rest() { Host.trigger(jumper, points[0]); Host.trigger(piece, points[1]); }
        rest();
        press(screen(new Vector3(0.3f, 0))); // clear of the other piece
        // From point1 the press reaches pointCenter2, two places right, across the empty
        // pointCenter.
        Host.trigger(piece, points[3]);
        Host.setMouse(screen(new Vector3(1.3f, 0)), true);
        Host.frame();
        release(screen(new Vector3(1.3f, 0)));
        // The probe reports pointCenter as the jumped point, which holds no piece.
        Host.trigger(probe, points[2]);
        // Twenty steps of 0.02 s cover 0.4 s; each step reports the contact physics would give,
        // piece touching pointCenter only while within 0.2 of x = 0.5 and only while that point's
        // collider is enabled.
        for (int i = 0; i < 20; i++)
        {
            wait(0.02f);
            if (points[2].GetComponent<CircleCollider2D>().enabled && Mathf.Abs(piece.transform.localPosition.x - 0.5f) < 0.2f)
                Host.trigger(piece, points[2]);
        }
        // Both resting contacts are reported again before the marks are read.
        rest();
        // Only point0 and point1 are marked, so pointCenter is free for the jump below.
        Assert.Equal(new[] { true, true, false, false }, marks.Select(m => m.isCollised));
        // The jump below is from point0 over point1 onto pointCenter, which works only if the
        // earlier pass left pointCenter unmarked.
        press(screen(jumper));
        Host.trigger(jumper, points[2]);
        Host.setMouse(screen(points[2]), true);
        Host.frame();
        release(screen(points[2]));
        Host.trigger(probe, points[1]);
        wait(0.4f);
        Assert.False(piece.activeSelf);
        Assert.True(jumper.transform.localPosition == new Vector3(0.5f, 0, -0.1f));
    }
}

public class Room027Tests : Play
{
    Exit door;
    GameObject[] rings, rocks;

    // Three rings of three colours, each next to the other two: rockRed lies on the blue ring,
    // rockBlue on the green one.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        var controller = add<Level027Controller>(room);
        controller.magicAudio = controller.clickAudio = add<AudioSource>(room);
        (controller.bigCollider = make("bigCollider", 0, 0, room)).SetActive(false);
        rings = new[] { "Red", "Blue", "Green" }.Select((c, i) =>
        {
            // Rings sit at x = -2, 0 and 2 for Red, Blue and Green, so rockRed at 0 starts on Blue
            // and rockBlue at 2 starts on Green.
            var ring = make("Ring" + c, i * 2 - 2, 0, room);
            add<CircleCollider2D>(ring);
            add<Level027Cell>(ring).ringColor = c;
            return ring;
        }).ToArray();
        // Each ring may pass a rock to either of the other two.
        foreach (var ring in rings) ring.GetComponent<Level027Cell>().arrAvailableCells = rings.Where(r => r != ring).ToArray();
        controller.arrRocks = rocks = new[] { touchable("rockRed", 0, 0, room), touchable("rockBlue", 2, 0, room) };
        foreach (var rock in rocks)
        {
            add<Level027Rock>(rock);
            rock.transform.position += new Vector3(0, 0, -1);
        }
    }

    // Tapped, the rock slides off its ring onto the free one.
    void step(GameObject rock, GameObject from, GameObject to)
    {
        tap(rock);
        wait(0.3f);
        // The leave is reported before the entry, so the rock is off its old ring before it is on
        // the new one.
        Host.trigger(rock, from, false);
        Host.trigger(rock, to);
        wait(0.3f);
    }

    [Fact]
    public void rocksTappedOntoRingsOfTheirColourOpenTheDoor()
    {
        load("Level027", build);
        // Initial contacts: rockRed on Blue, rockBlue on Green, Red empty.
        Host.trigger(rocks[0], rings[1]);
        Host.trigger(rocks[1], rings[2]);
        // Order matters: rockRed must leave Blue before Blue is free to take rockBlue.
        step(rocks[0], rings[1], rings[0]);
        step(rocks[1], rings[2], rings[1]);
        // After the second step the door is shut at 2.5 s and open by 2.8 s.
        wait(2.5f);
        Assert.False(door.isOpen);
        wait(0.3f);
        Assert.True(door.isOpen);
    }
}

// Rooms 029 and 037: a swipe as the scene's swipe collider sends it: each ball's probe reaches
// its next cell, goes back after 0.15 s, then the ball steps onto that cell.
public abstract class BallRoom : Play
{
    protected GameObject[] balls;

    /// <summary>
    /// The swipe argument is a controller method such as swipeLeft; next gives the cell each ball's
    /// probe reaches.
    /// </summary>
    protected void swipe(System.Action swipe, params GameObject[] next)
    {
        // Pairs by index, balls[i] with next[i]; if next is shorter than balls, the remaining
        // balls get no contact.
        void touch(bool enter) { for (int i = 0; i < next.Length; i++) Host.trigger(balls[i], next[i], enter); }
        swipe();
        Host.frame();
        touch(true);
        // 0.16 s outlasts the 0.15 s after which the probe goes back, so the exit is reported once
        // it has returned.
        wait(0.16f);
        touch(false);
        wait(0.1f);
        touch(true);
    }
}

public class Room029Tests : BallRoom
{
    Exit door;
    Level029Controller controller;
    GameObject[] cells;
    GameObject menu;

    // Two balls side by side, each with a hole to its left; right of the lower one is a red cell.
    void build()
    {
        frameObjects();
        door = exit();
        var button = make("ButtonMenu");
        add<BoxCollider>(button);
        (add<Settings>(button).menu = menu = make("menu")).SetActive(false);
        var room = make("Items");
        controller = add<Level029Controller>(room);
        controller.magicAudio = controller.swipeAudio = controller.clickAudio = controller.dropAudio = add<AudioSource>(room);
        // A distance of 1 matches the one-unit spacing of balls and cells, so each move reaches
        // the neighbouring cell.
        controller.moveDistance = controller.moveColliderDistance = 1;
        controller.swipeCollider = make("swipeCollider", 0, 0, room);
        // Balls at (0, 0) and (0, 1); holes at (-1, 0) and (-1, 1), one unit left of each, and the
        // red cell at (1, 0).
        controller.arrMoveObjects = balls = new[] { 0, 1 }.Select(y =>
        {
            var ball = make("ball", 0, y, room);
            add<BoxCollider2D>(ball);
            add<Level029Ball>(ball);
            add<BoxCollider2D>(make("centerCollider", 0, y, ball)).gameObject.SetActive(false);
            return ball;
        }).ToArray();
        cells = new[] { make("lunka", -1, 0, room), make("lunka", -1, 1, room), make("red_cell", 1, 0, room) };
        foreach (var cell in cells) add<BoxCollider2D>(cell);
    }

    [Fact]
    public void aSwipeThatBringsEveryBallOntoAHoleOpensTheDoor()
    {
        load("Level029", build);
        // Swiping left, ball 0 reaches the hole at (-1, 0) and ball 1 the hole at (-1, 1).
        swipe(controller.swipeLeft, cells[0], cells[1]);
        wait(3.0f);
        Assert.True(balls[1].transform.localPosition == new Vector3(-1, 1));
        Assert.False(door.isOpen);
        wait(0.4f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aRedCellShrinksTheBallAndOpensTheMenu()
    {
        load("Level029", build);
        // Swiping right, only ball 0 gets a contact, the red cell at (1, 0).
        swipe(controller.swipeRight, cells[2]);
        wait(0.7f);
        Assert.True(balls[0].transform.localScale.x < 0.01f);
        Assert.True(menu.activeSelf);
        // A timeScale of 0 is asserted alongside the open menu.
        Assert.Equal(0, Time.timeScale);
    }
}

public class Room031Tests : Play
{
    Exit door;
    GameObject ball, plane;
    Rigidbody2D body;

    // The ball rolls on the plane, which holds the "End" circle and a hole.
    void build()
    {
        frameObjects();
        door = exit();
        plane = make("plane");
        // The ball starts at (0, 2); the hole test expects it back there after a restart.
        ball = make("ball", 0, 2, plane);
        add<CircleCollider2D>(ball);
        body = add<Rigidbody2D>(ball);
        add<AudioSource>(ball);
        var script = add<Level031Ball>(ball);
        // One AudioSource fills all three audio fields.
        script.restartAudio = script.magicAudio = script.woterAudio = add<AudioSource>(plane);
        add<CircleCollider2D>(make("End", 2, -2, plane));
        add<CircleCollider2D>(make("hole1", -2, 0, plane));
    }

    // The phone tilts; the physics rolls the ball onto the object (set here) and reports it.
    void roll(float x, string to)
    {
        Host.setAcceleration(new Vector3(x, -1, 0));
        wait(0.1f);
        // The product is positive only when the force's x points the same way as the tilt; a zero
        // force fails as well.
        Assert.True(body.force.x * x > 0);
        Assert.Equal(1, body.gravityScale);
        // The roll is not simulated: the ball is placed on the target by name and the contact
        // reported.
        ball.transform.position = GameObject.Find(to).transform.position;
        Host.trigger(ball, GameObject.Find(to));
    }

    [Fact]
    public void theBallTiltedIntoEndOpensTheDoorAfterTwoSeconds()
    {
        load("Level031", build);
        roll(0.5f, "End");
        // The ball is expected to be Static as soon as it reaches End.
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
        // Shut at 0.1 + 1.9 = 2.0 s with the plane already scaled to zero, open by 2.2 s.
        wait(1.9f);
        Assert.False(door.isOpen);
        Assert.True(plane.transform.localScale == Vector3.zero);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aHoleRestartsTheBall()
    {
        load("Level031", build);
        roll(-0.5f, "hole1");
        // 1.1 s later the ball is expected at its start, full size and Dynamic again.
        wait(1.1f);
        Assert.True(ball.transform.position == new Vector3(0, 2));
        Assert.True(ball.transform.localScale == Vector3.one);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.False(door.isOpen);
    }
}

public class Room032Tests : Play
{
    Exit door;
    Level032Controller controller;
    GameObject[] points, pieces;

    // Three points in a row, each turning the guide to 0 degrees; pieces on the first two, and the
    // last two must be covered. The guide's collider is at its tip, 2 ahead.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level032Controller>(room);
        controller.swipeAudio = controller.magicAudio = add<AudioSource>(room);
        // Starts at (5, 5), clear of the points, until pull reports it touching the guide.
        controller.collider = make("finger", 5, 5);
        add<BoxCollider2D>(controller.collider);
        add<Level032Collider>(controller.collider);
        controller.shupalca = make("shupalca");
        // The offset puts the guide's collider 2 ahead, one point's spacing, so its tip reaches
        // the neighbouring point.
        add<BoxCollider2D>(controller.shupalca).offset = new Vector2(2, 0);
        add<Level032Shupalca>(controller.shupalca);
        controller.shupalca.SetActive(false);
        points = new[] { -2, 0, 2 }.Select(x => add<Level032Point>(add<BoxCollider2D>(make("point", x, 0, room)).gameObject).gameObject).ToArray();
        // The finish points are those at x = 0 and x = 2.
        controller.arrFinishPoints = points.Skip(1).ToArray();
        pieces = new[] { -2, 0 }.Select(x =>
        {
            var piece = touchable("circle", x, 0, room);
            piece.transform.position += new Vector3(0, 0, -1);
            add<Level032Circles>(piece);
            return piece;
        }).ToArray();
    }

    // Each piece lies on its point.
    void lay()
    {
        Host.trigger(pieces[0], points[0]);
        Host.trigger(pieces[1], points[1]);
    }

    // Pressed, the piece shows the guide, whose tip lies on the next cell; the finger's collider
    // follows the finger to the tip, and the finger lets go there.
    void pull(GameObject piece, GameObject cell)
    {
        press(screen(piece));
        // The guide's tip is reported on the target cell before the finger moves there.
        Host.trigger(controller.shupalca, cell);
        Host.setMouse(screen(cell), true);
        Host.frame();
        // The finger's collider reaching the guide is reported just before the release.
        Host.trigger(controller.collider, controller.shupalca);
        release(screen(cell));
        wait(0.3f);
    }

    [Fact]
    public void piecesMovedAlongTheGuideOntoTheFinishPointsOpenTheDoor()
    {
        load("Level032", build);
        lay();
        // pieces[1] must move from 0 to 2 first, freeing the point at 0 for pieces[0].
        pull(pieces[1], points[2]);
        Host.trigger(pieces[1], points[1], false);
        Host.trigger(pieces[1], points[2]);
        pull(pieces[0], points[1]);
        Host.trigger(pieces[0], points[0], false);
        Host.trigger(pieces[0], points[1]);
        Assert.True(pieces[0].transform.position == new Vector3(0, 0, -1));
        // Shut at 0.3 + 2.1 = 2.4 s after the last release, open by 2.6 s.
        wait(2.1f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aTakenCellRefusesTheMove()
    {
        load("Level032", build);
        lay();
        pull(pieces[0], points[1]);
        // pieces[1] still holds the point at 0, so pieces[0] stays at x = -2.
        Assert.True(pieces[0].transform.position == new Vector3(-2, 0, -1));
        // swipeAudio shares its source with magicAudio, so a count of 0 shows that neither played.
        Assert.Equal(0, controller.swipeAudio.playCount);
    }
}

public class Room036Tests : Play
{
    Exit door;
    GameObject desk, ball, stop;

    // The desk takes the swipe; the ball rolls right towards the object named stop.
    void build(string stopName)
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        desk = touchable("desk", 0, -3, room);
        add<AudioSource>(desk);
        add<Level036Desk>(desk);
        ball = make("ball", -2, 0, room);
        add<CircleCollider2D>(ball);
        var script = add<Level036Ball>(ball);
        // Both audio fields point at the desk, which carries the AudioSource added above.
        script.audioCol = script.toolboxAudio = desk;
        // The stop sits at x = 2 on the ball's row; its name picks the outcome.
        stop = make(stopName, 2, 0, room);
        add<BoxCollider2D>(stop);
        add<AudioSource>(stop);
    }

    // A swipe right on the desk; the ball rolls until it meets the stop.
    void roll()
    {
        // A 100-pixel drag to the right, starting on the desk.
        drag(screen(desk), screen(desk) + new Vector2(100, 0));
        // At most 60 frames; the loop ends early once the ball passes x = 1.3, short of the stop
        // at 2, and the contact is reported either way.
        for (int i = 0; i < 60 && ball.transform.position.x < 1.3f; i++) Host.frame();
        Host.trigger(ball, stop);
    }

    [Fact]
    public void aSwipeThatRollsTheBallToExitOpensTheDoor()
    {
        load("Level036", () => build("exit"));
        roll();
        // The desk is inactive right after the ball reaches the exit.
        Assert.False(desk.activeSelf);
        wait(3.4f);
        Assert.False(door.isOpen);
        Assert.True(GameObject.Find("Items").transform.localScale == Vector3.zero);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aButtonStopsTheBall()
    {
        load("Level036", () => build("button"));
        roll();
        wait(0.5f);
        // The ball rests at x = 1.6, 0.4 short of the button at 2.
        Assert.True(ball.transform.localPosition == new Vector3(1.6f, 0));
        Assert.False(desk.GetComponent<Level036Desk>().isRunning);
    }

    [Fact]
    public void aTapAfterASwipeLeavesTheBall()
    {
        load("Level036", () => build("button"));
        roll();
        wait(0.5f);
        // Tapping after the swipe has ended must not move the ball again.
        tap(desk);
        wait(0.5f);
        Assert.True(ball.transform.localPosition == new Vector3(1.6f, 0));
    }
}

public class Room037Tests : BallRoom
{
    Exit door;
    Level037Controller controller;
    GameObject[] holes;

    // One row: lunka_1, ball_1, lunka_2, ball_2; each ball fits the hole of its number.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level037Controller>(room);
        controller.magicAudio = controller.magicAudio2 = controller.swipeAudio = controller.clickAudio = add<AudioSource>(room);
        // Its own AudioSource, separate from the shared one above, so the playCount checked later
        // counts only error sounds.
        controller.errorAudio = add<AudioSource>(room);
        controller.moveDistance = controller.moveColliderDistance = 1;
        controller.swipeCollider = make("swipeCollider", 0, 0, room);
        // (x + 3) / 2 names the hole at -1 lunka_1 and the one at 1 lunka_2; (x + 2) / 2 below
        // names the balls at 0 and 2 ball_1 and ball_2.
        holes = new[] { -1, 1 }.Select(x => add<BoxCollider2D>(make("lunka_" + (x + 3) / 2, x, 0, room)).gameObject).ToArray();
        controller.arrMoveObjects = balls = new[] { 0, 2 }.Select(x =>
        {
            var ball = make("ball_" + (x + 2) / 2, x, 0, room);
            add<BoxCollider2D>(ball);
            add<Rigidbody2D>(ball);
            add<Level037Ball>(ball);
            add<BoxCollider2D>(make("centerCollider", x, 0, ball)).gameObject.SetActive(false);
            return ball;
        }).ToArray();
    }

    [Fact]
    public void aSwipeThatSinksEachBallInItsOwnHoleOpensTheDoor()
    {
        load("Level037", build);
        // Swiping left, ball_1 at 0 reaches lunka_1 at -1 and ball_2 at 2 reaches lunka_2 at 1.
        swipe(controller.swipeLeft, holes);
        wait(0.4f);
        // ball_2 has shrunk to zero 0.4 s after the swipe; the door is shut at 3.0 s and open by
        // 3.2 s.
        Assert.True(balls[1].transform.localScale == Vector3.zero);
        wait(2.6f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    // The board starts small and off centre; its zoom grows it after the balls' Start.
    [Fact]
    public void aWrongHoleResetsAllBalls()
    {
        load("Level037", () =>
        {
            build();
            // With the board at (1, -1) and half size, ball_1 at local x = 0 stands at world (1,
            // -1) and ball_2 at x = 2 at (2, -1), unlike the positions asserted below.
            controller.transform.position = new Vector3(1, -1);
            controller.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        });
        controller.deskCol = make("deskCol");
        // The zoom is started by hand, and 0.35 s is allowed for it before the swipe.
        controller.scaleMinigame();
        wait(0.35f);
        // Swiping right sends ball_1 onto lunka_2, the hole of the other number.
        swipe(controller.swipeRight, holes[1]);
        wait(0.5f);
        Assert.True(balls[0].transform.position == new Vector3(0, 0));
        Assert.True(balls[1].transform.position == new Vector3(2, 0));
        Assert.NotEqual(0, controller.errorAudio.playCount);
    }
}

public class Room039Tests : Play
{
    Exit door;
    Level039Controller controller;
    GameObject[] row, arrows;
    GameObject menu;

    // One row: border, three boxes, border. The ball carries its probe ("collider") and the left
    // and right arrows, hidden until the ball is placed.
    void build()
    {
        frameObjects();
        door = exit();
        var button = make("ButtonMenu", -2, 4);
        add<BoxCollider>(button);
        (add<Settings>(button).menu = menu = make("menu")).SetActive(false);
        var room = make("Items");
        controller = add<Level039Controller>(room);
        controller.magicAudio = controller.clickAudio = controller.swipeAudio = controller.breakAudio = add<AudioSource>(room);
        // x * x > 1 is true only for -2 and 2, so borders take the ends and boxes the three middle
        // cells.
        row = new[] { -2, -1, 0, 1, 2 }.Select(x => x * x > 1 ? add<BoxCollider2D>(make("border", x, 0, room)).gameObject : add<Level039Box>(touchable("box", x, 0, room)).gameObject).ToArray();
        controller.arrBoxes = row.Skip(1).Take(3).ToArray();
        controller.ball = make("ball", 0, -3, room);
        add<BoxCollider2D>(controller.ball);
        var ball = add<Level039Ball>(controller.ball);
        ball.arrEmptyBox = new List<GameObject>();
        // The probe is the ball's child and also the controller's collider, 0.5 by 0.5.
        controller.collider = ball.ballCollider = make("collider", 0, -3, controller.ball);
        add<BoxCollider2D>(ball.ballCollider).size = new Vector2(0.5f, 0.5f);
        ball.arrArrows = arrows = new[] { "arrow_left", "arrow_right" }.Select((n, i) =>
        {
            var arrow = touchable(n, i * 2 - 1, -3, controller.ball);
            arrow.transform.position += new Vector3(0, 0, -1);
            add<Level039Arrow>(arrow);
            arrow.SetActive(false);
            return arrow;
        }).ToArray();
        // newBall is handed to Host.asset rather than placed in the room.
        Host.asset(ball.newBall = make("newBall"));
    }

    // The ball stands on row[k]: its probe lies on that box, each arrow on the cell beside.
    void arrive(int k)
    {
        Host.trigger(controller.ball, row[k]);
        Host.trigger(arrows[0], row[k - 1]);
        Host.trigger(arrows[1], row[k + 1]);
    }

    // The right arrow slides the probe from row[k] over free boxes until a busy box or border
    // stops it; the ball follows to the last free box and the arrows come back there.
    void slideRight(int k)
    {
        tap(arrows[1]);
        for (; ; k++)
        {
            // Up to 20 frames for the probe to pass 0.3 beyond row[k].
            for (int i = 0; i < 20 && controller.collider.transform.position.x < row[k].transform.position.x + 0.3f; i++) Host.frame();
            Host.trigger(controller.ball, row[k + 1]);
            // ?. gives null for a border, and null != false is true, so a border ends the slide
            // just as a busy box does; only a box with isBusy false lets it go on.
            if (row[k + 1].GetComponent<Level039Box>()?.isBusy != false) break;
            // The contact with row[k] is ended only when the slide goes on to the next cell.
            Host.trigger(controller.ball, row[k], false);
        }
        wait(0.4f);
        // Up to 20 frames for the arrows to come back, read from the left arrow's active state.
        for (int i = 0; i < 20 && !arrows[0].activeSelf; i++) Host.frame();
        arrive(k);
        wait(0.2f);
    }

    [Fact]
    public void aSlideThatLeavesOneBoxFreeOpensTheDoor()
    {
        load("Level039", build);
        // Tapping row[1], the box at x = -1, places the ball there.
        tap(row[1]);
        arrive(1);
        slideRight(1);
        // The boxes at -1 and 0 are busy after the slide and the menu is still closed; the door is
        // shut at 3.0 s and open by 3.3 s.
        Assert.True(row[1].GetComponent<Level039Box>().isBusy && row[2].GetComponent<Level039Box>().isBusy);
        Assert.False(menu.activeSelf);
        wait(3.0f);
        Assert.False(door.isOpen);
        wait(0.3f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void noArrowLeftOpensTheMenu()
    {
        load("Level039", build);
        // Here the ball is placed on the middle box at x = 0 and slid right from there.
        tap(row[2]);
        arrive(2);
        slideRight(2);
        Assert.True(menu.activeSelf);
        // As in room 029, a timeScale of 0 is asserted alongside the open menu.
        Assert.Equal(0, Time.timeScale);
    }
}
