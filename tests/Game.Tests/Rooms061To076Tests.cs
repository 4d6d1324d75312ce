/*
 * Play-mode tests for six puzzle rooms. Each class builds its scene by hand in build(), which load
 * runs. The scene is driven with presses, drags, frames and physics contacts reported through
 * Host. Every build makes the frame objects and an exit first, then the room's controlling
 * components under an "Items" object with their audio sources wired. Asserts read the components
 * kept in fields, and most door checks bracket the opening time: still shut just before a delay,
 * open just after.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Room061Tests : Play
{
    Exit door;
    Level061Controller controller;
    GameObject marker;
    /// <summary>
    /// Row r holds colour r + 1 at both ends and grey between. The tests treat row 0 as red and row
    /// 1 as green, going by completeRed and completeGreen.
    /// </summary>
    GameObject[,] cells = new GameObject[7, 3];

    // One row per colour on the desk: an endpoint dot at each end, an empty cell between. The
    // controller gathers the cells in Awake, so they come first.
    void build()
    {
        frameObjects();
        door = exit();
        var desk = make("desk");
        for (int r = 0; r < 7; r++)
            for (int c = 0; c < 3; c++)
            {
                // Columns sit at x -1, 0 and 1 and rows run from y 3 down to -3. For example,
                // cells[1,2] is named "cell12" and sits at (1, 2).
                var cell = cells[r, c] = touchable("cell" + r + c, c - 1, 3 - r, desk);
                add<SpriteRenderer>(make("white_list", c - 1, 3 - r, cell));
                // The cast from r + 1 gives each row's two ends the same colour, different from
                // every other row's.
                add<Level061Cell>(cell).startColor = c == 1 ? Level061Cell.pointColr.grey : (Level061Cell.pointColr)(r + 1);
            }
        // The marker starts below the grid at y -4.5. Its trigger collider is what Host.trigger
        // pairs with each cell the stroke enters.
        marker = make("currentPoint", 0, -4.5f);
        add<CircleCollider2D>(marker).isTrigger = true;
        add<Level061CurrentPoint>(marker);
        var room = make("Items");
        controller = add<Level061Controller>(room);
        controller.desk = desk;
        controller.desk2 = make("desk2");
        add<AudioSource>(controller.desk2);
        // tikAudio and magicAudio share one source. errorAudio has its own, so its playCount
        // counts error sounds alone.
        controller.tikAudio = controller.magicAudio = add<AudioSource>(room);
        controller.errorAudio = add<AudioSource>(room);
    }

    // The finger drags the marker from cell to cell; the physics reports each cell it enters.
    void stroke(params GameObject[] path)
    {
        // The press lands on the first cell, and that cell is entered again inside the loop. So a
        // three-cell path reports three cell entries, each after the held mouse moves and one
        // frame passes.
        press(screen(path[0]));
        foreach (var cell in path)
        {
            Host.setMouse(screen(cell), true);
            Host.frame();
            Host.trigger(marker, cell);
        }
        release(screen(path.Last()));
    }

    [Fact]
    public void linkingAllSevenColoursOpensTheDoor()
    {
        load("Level061", build);
        // Each stroke runs endpoint, middle, endpoint along one row, so all seven colours get
        // linked.
        for (int r = 0; r < 7; r++) stroke(cells[r, 0], cells[r, 1], cells[r, 2]);
        // The desk goes inactive as soon as the seventh link is made, before any waiting.
        Assert.False(controller.desk.activeSelf);
        // The door must open between 1.9 and 2.1 seconds after the last link.
        wait(1.9f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void crossingAnotherColourWipesBoth()
    {
        load("Level061", build);
        stroke(cells[1, 0], cells[1, 1], cells[1, 2]);
        Assert.True(controller.completeGreen);
        // The red stroke runs from its endpoint through its own middle into cells[1,1], the middle
        // green already fills. Both middles end up grey, green is no longer complete, and the
        // error sound plays once.
        stroke(cells[0, 0], cells[0, 1], cells[1, 1]);
        Assert.False(controller.completeGreen);
        Assert.Equal(Level061Cell.pointColr.grey, cells[0, 1].GetComponent<Level061Cell>().currentColor);
        Assert.Equal(Level061Cell.pointColr.grey, cells[1, 1].GetComponent<Level061Cell>().currentColor);
        Assert.Equal(1, controller.errorAudio.playCount);
    }

    [Fact]
    public void aFinishedColourRunOnOverAnotherKeepsBoth()
    {
        load("Level061", build);
        stroke(cells[1, 0], cells[1, 1], cells[1, 2]);
        // Red reaches its own far endpoint cells[0,2] before running on into green's endpoint
        // cells[1,2]. Red is already complete by then, so neither colour is wiped and no error
        // plays.
        stroke(cells[0, 0], cells[0, 1], cells[0, 2], cells[1, 2]);
        Assert.True(controller.completeGreen && controller.completeRed);
        Assert.Equal(0, controller.errorAudio.playCount);
    }
}

public class Room065Tests : Play
{
    Exit door;
    GameObject desk;
    Level065Objects[] objects;

    // Two objects below the desk, dragged by their DragListener.
    void build()
    {
        frameObjects();
        door = exit();
        // The 5 by 4 scale makes the desk the broad target the objects are dropped onto.
        desk = touchable("desk", 0, 1);
        desk.transform.localScale = new Vector3(5, 4, 1);
        var room = make("Items");
        var controller = add<Level065Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = controller.clickAudio = add<AudioSource>(room);
        // Objects "01" and "02" start at x -1 and 1 (2 * i - 1), y -3.5. That is the start
        // position the return test checks.
        controller.arrObjects = objects = new[] { "01", "02" }.Select((n, i) =>
        {
            var o = make(n, 2 * i - 1, -3.5f, room);
            add<SpriteRenderer>(o);
            add<PolygonCollider2D>(o);
            add<DragListener>(o);
            return add<Level065Objects>(o);
        }).ToArray();
    }

    // Drags an object there; the physics reports what it overlaps before the finger lifts.
    void place(Level065Objects o, Vector3 to, params GameObject[] overlaps)
    {
        press(screen(o.gameObject));
        Host.setMouse(screen(to), true);
        Host.frame();
        foreach (var g in overlaps) Host.trigger(o.gameObject, g);
        release(screen(to));
        wait(0.3f);
    }

    [Fact]
    public void everyObjectOnTheDeskOpensTheDoor()
    {
        load("Level065", build);
        // Both objects are placed on the desk side by side, at x -1 and x 1.
        place(objects[0], new Vector3(-1, 1), desk);
        place(objects[1], new Vector3(1, 1), desk);
        // A dropped object stays exactly where it was released.
        Assert.True(objects[1].transform.position == new Vector3(1, 1));
        wait(1.8f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void anObjectOffTheDeskReturns()
    {
        load("Level065", build);
        // With no overlaps reported, the object is off the desk. It goes back to (-1, -3.5) and
        // isStartPos is set.
        place(objects[0], new Vector3(2.5f, -2));
        Assert.True(objects[0].isStartPos);
        Assert.True(objects[0].transform.position == new Vector3(-1, -3.5f));
    }

    [Fact]
    public void anObjectOverItsSpotSnapsThereAfterBrushingAnother()
    {
        load("Level065", build);
        // The spot is made after load, named after object "01", at (-1, 1) on the desk.
        var spot = touchable("spot01", -1, 1);
        var o = objects[0].gameObject;
        press(screen(o));
        Host.setMouse(screen(spot), true);
        Host.frame();
        // The object touches the desk, then its spot, then enters and leaves object 02. A false
        // last argument reports the contact ending. The release still snaps it onto the spot.
        Host.trigger(o, desk);
        Host.trigger(o, spot);
        Host.trigger(o, objects[1].gameObject);
        Host.trigger(o, objects[1].gameObject, false);
        release(screen(spot));
        wait(0.3f);
        Assert.True(o.transform.position == spot.transform.position);
    }
}

public class Room066Tests : Play
{
    Exit door;
    GameObject[] pieces;

    // A strip of three pieces; each joint has a sensor on both sides, partners of each other.
    // The piece dragged is the front-most one (lowest z) where it is pressed.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        var controller = add<Level066Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = controller.clickAudio = controller.swipeAudio = controller.magicAudio2 = add<AudioSource>(room);
        controller.blackBg = make("blackBg");
        // Pieces sit at x -1, 0 and 1. With these depths, piece 1 (-0.4) is front-most, then piece
        // 0 (-0.3), then piece 2 (-0.1).
        float[] z = { -0.3f, -0.4f, -0.1f };
        controller.arrPuzzles = pieces = z.Select((d, i) =>
        {
            var p = touchable("piece" + i, 0, 0, room);
            p.transform.position = new Vector3(i - 1, 0, d);
            add<DragListener>(p);
            add<Level066Puzzle>(p);
            return p;
        }).ToArray();
        // Joint i pairs piece i's right sensor with piece i + 1's left sensor. For i = 0 both sit
        // at x -0.5, piece 0's at -1 + 0.5 and piece 1's at 0 - 0.5. Each names the other as
        // trueCol.
        for (int i = 0; i < 2; i++)
        {
            var right = sensor("colR", pieces[i], 0.5f);
            var left = sensor("colL", pieces[i + 1], -0.5f);
            right.trueCol = left.gameObject;
            left.trueCol = right.gameObject;
        }
    }

    Level066PuzzleCollider sensor(string name, GameObject piece, float dx)
    {
        var s = make(name, piece.transform.position.x + dx, 0, piece);
        add<BoxCollider2D>(s).size = new Vector2(0.2f, 0.2f);
        return add<Level066PuzzleCollider>(s);
    }

    // Drags a piece to the left of another; the sensors of that joint then meet.
    void join(GameObject piece, GameObject to)
    {
        // The drop point is one unit left of the target piece, where a piece one unit wide lines
        // up with it.
        var at = screen(to.transform.position - new Vector3(1, 0));
        press(screen(piece));
        Host.setMouse(at, true);
        Host.frame();
        // Only the joint's two partner sensors are reported as meeting.
        Host.trigger(piece.transform.Find("colR").gameObject, to.transform.Find("colL").gameObject);
        release(at);
    }

    [Fact]
    public void joiningEveryPieceOpensTheDoor()
    {
        load("Level066", build);
        // The room runs for a second before the first drag.
        wait(1);
        // Piece 1 is joined to piece 2 first, then piece 0 to piece 1, building the strip from the
        // right.
        join(pieces[1], pieces[2]);
        wait(0.2f);
        join(pieces[0], pieces[1]);
        // Only x and y are compared, since the depths differ. Two units apart means the three
        // pieces lie edge to edge.
        Assert.True((Vector2)(pieces[2].transform.position - pieces[0].transform.position) == new Vector2(2, 0));
        // The door must open between 2.9 and 3.2 seconds after the last join.
        wait(2.9f);
        Assert.False(door.isOpen);
        wait(0.3f);
        Assert.True(door.isOpen);
    }
}

public class Room067Tests : Play
{
    Exit door;
    Level067Controller controller;
    GameObject empty;

    // Three lines of two tiles, the top right slot empty; each line's collider (behind) names the
    // tiles its line must hold.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level067Controller>(room);
        add<AudioSource>(room);
        controller.breakAudio = controller.magicAudio = add<AudioSource>(room);
        controller.colliders = make("colliders");
        // The colliders object starts inactive. The existing slide comment says the touch hangs it
        // on the tile.
        controller.colliders.SetActive(false);
        controller.screenCollider = make("screenCollider");
        // Names run row by row: line0 holds a and empty, line1 holds b and c, line2 holds d and e.
        // Tile (r, c) sits at x c, y 1 - r. right lists what each line must hold: a and c, then b
        // and e, then d.
        string[] names = { "a", "empty", "b", "c", "d", "e" };
        string[][] right = { new[] { "a", "c" }, new[] { "b", "e" }, new[] { "d" } };
        controller.arrColliders = new GameObject[3];
        for (int r = 0; r < 3; r++)
        {
            var line = add<Level067Line>(make("line" + r, 0, 0, room));
            for (int c = 0; c < 2; c++)
            {
                var tile = touchable(names[r * 2 + c], c, 1 - r, line.gameObject);
                // The empty slot gets no Level067Button, so it cannot be pressed as a tile.
                if (tile.name != "empty") add<Level067Button>(tile);
            }
            var col = controller.arrColliders[r] = make("lineCollider" + r, 0, 0, room);
            // Each line's collider sits at the line's centre x of 0.5 and at z 1, behind its
            // tiles.
            col.transform.position = new Vector3(0.5f, 1 - r, 1);
            add<BoxCollider2D>(col);
            var lineCollider = add<Line067Collider>(col);
            lineCollider.line = line;
            lineCollider.arrTrueButtons = right[r];
        }
        empty = GameObject.Find("empty");
    }

    // The touch hangs the colliders on the tile; they reach the empty slot beside it, and on
    // release the two trade places. The colliders then go off, leaving the slot.
    void slide(string tileName)
    {
        var tile = GameObject.Find(tileName);
        press(screen(tile));
        Host.trigger(tile, empty);
        release(screen(tile));
        wait(0.7f);
        // The contact with the slot is ended only after the swap has had 0.7 seconds.
        Host.trigger(tile, empty, false);
    }

    [Fact]
    public void slidingTilesUntilEveryLineIsRightOpensTheDoor()
    {
        load("Level067", build);
        // c moves up into line0's empty slot and is reparented to line0. Line0 is now a and c, but
        // line1 still lacks e, so screenCollider stays off.
        slide("c");
        Assert.Equal("line0", GameObject.Find("c").transform.parent.name);
        Assert.False(controller.screenCollider.activeSelf);
        // e moves up into the slot c left in line1. All three lines now match right, and
        // screenCollider comes on.
        slide("e");
        Assert.True(controller.screenCollider.activeSelf);
        // The door must open between 1.7 and 2.1 seconds after the last slide.
        wait(1.7f);
        Assert.False(door.isOpen);
        wait(0.4f);
        Assert.True(door.isOpen);
    }
}

public class Room073Tests : Play
{
    Exit door;
    Player player;
    Text score;
    GameObject floor;

    /// <summary>
    /// The list is read from the player's private "balls" field on every use, so it always reflects
    /// the current volley.
    /// </summary>
    List<Level073Ball> balls => get<List<Level073Ball>>(player, "balls");

    // Walls and a floor, the launcher with its ball and dot prefabs, a brick prefab (layer 9) and
    // an AddBall pickup prefab (layer 10, like the balls) that the manager puts in the grid.
    // TouchEngine is off until line 20.
    void build()
    {
        frameObjects();
        door = exit();
        var camera = GameObject.Find("Main Camera");
        camera.GetComponent<TouchEngine>().enabled = false;
        var room = make("Items");
        add<AudioSource>(room);
        var ui = add<Level073UIManager>(room);
        var hud = make("hud", 0, 0, room);
        set(ui, "hud", add<RectTransform>(hud));
        set(ui, "hudCurrentScore", score = add<Text>(hud));
        set(ui, "magicAudio", add<AudioSource>(hud));
        ui.camera = camera;
        set(add<Level073InputManager>(room), "hand", make("hand"));
        var ball = make("ball");
        // The ball shares layer 10 with the AddBall pickup.
        ball.layer = 10;
        add<CircleCollider2D>(ball);
        player = add<Player>(make("player", 0, -2.6f, room));
        set(player, "ballPrefab", add<Level073Ball>(ball));
        set(player, "dotPrefab", make("dot"));
        var brick = touchable("brick");
        brick.layer = 9;
        var cell = add<Level073Cell>(brick);
        set(cell, "countText", add<Text>(make("count", 0, 0, brick)));
        var pickup = make("addBall");
        pickup.layer = 10;
        pickup.tag = Level073Constants.PICKABLE_TAG;
        add<CircleCollider2D>(pickup).isTrigger = true;
        floor = make("floor", 0, -3.05f);
        floor.tag = Level073Constants.FLOOR_TAG;
        add<BoxCollider2D>(floor).size = new Vector2(6, 0.1f);
        var game = add<Level073GameManager>(room);
        set(game, "brickPrefabs", new[] { cell });
        set(game, "brickProbabilities", new[] { 1f });
        set(game, "addBallPrefab", add<AddBall>(pickup));
        set(game, "cellColors", new[] { Color.red, Color.blue });
        set(game, "leftWall", add<BoxCollider2D>(make("leftWall")));
        set(game, "rightWall", add<BoxCollider2D>(make("rightWall")));
        set(game, "uiManager", ui);
        set(game, "player", player.gameObject);
        set(game, "source", add<AudioSource>(room));
        foreach (var prefab in new[] { ball, GameObject.Find("dot"), brick, pickup }) Host.asset(prefab);
    }

    // A turn: the finger pulls down and lets go, the whole volley flies. With clear, the first ball
    // hits every brick down and takes every pickup; then each ball lands on the floor.
    void turn(bool clear)
    {
        // The pull runs from (300, 500) down to (280, 300) in screen pixels, mostly downward.
        drag(new Vector2(300, 500), new Vector2(280, 300));
        // Frames pass until every ball is moving, capped at 2000 frames so a stuck volley cannot
        // loop forever.
        for (int f = 0; f < 2000 && balls.Any(b => !b.isMoving); f++) Host.frame();
        if (clear)
        {
            foreach (var cell in Object.FindObjectsOfType<Level073Cell>())
                while (cell) hit(balls[0], cell.gameObject, false);
            foreach (var pickup in Object.FindObjectsOfType<AddBall>()) hit(balls[0], pickup.gameObject, true);
        }
        // A copy is iterated, so the loop is unaffected if the balls list changes while balls
        // land.
        foreach (var ball in balls.ToArray()) hit(ball, floor, false);
        wait(0.6f);
    }

    // The ball's flight brings it onto the target, where the physics reports the contact.
    static void hit(Level073Ball ball, GameObject target, bool trigger)
    {
        // The ball is moved onto the target first, so the reported contact happens where the
        // target is.
        ball.transform.position = target.transform.position;
        if (trigger) Host.trigger(ball.gameObject, target);
        else Host.collide(ball.gameObject, target);
    }

    [Fact]
    public void clearingTheBricksToLine20OpensTheDoor()
    {
        load("Level073", build);
        // The room gets 0.6 seconds before the first pull.
        wait(0.6f);
        for (int i = 1; i < 20; i++) turn(true);
        Assert.Equal("Line 20/20", score.text);
        Assert.True(balls.Count > 1);
        // TouchEngine is back within 0.8 seconds, and the door opens between 0.8 and 1.6 seconds.
        wait(0.8f);
        Assert.False(door.isOpen);
        Assert.True(Camera.main.GetComponent<TouchEngine>().enabled);
        wait(0.8f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void bricksReachingTheFloorEndTheGameAndItRestarts()
    {
        load("Level073", build);
        wait(0.6f);
        int turns = 0;
        while (player.gameObject.activeSelf && turns++ < 20) turn(false);
        Assert.False(player.gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<Level073Cell>());
        // The best score is one more than the turns played.
        Assert.Equal(turns + 1, Level073Utils.GetBestScore());
        wait(1);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal("Line 1/20", score.text);
        Assert.Single(balls);
    }
}

public class Room074Tests : Play
{
    Exit door;
    Level074Controller controller;
    GameObject square, border;
    List<GameObject> sensors = new List<GameObject>(), boxes = new List<GameObject>();
    HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    // Three by two cells, each with a numbered box and a slot that wants its number; a border on
    // the left; the square over the left four cells, in front, its corner colliders each naming
    // the next one clockwise.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level074Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = controller.swipeAudio = controller.clickAudio = add<AudioSource>(room);
        controller.screenCollider = make("screenCollider");
        // Cells 0 to 5 start with boxes 1, 3, 6, 4, 2, 5, and slot i wants i + 1. Cell i sits at x
        // i % 3 - 1, y -(i / 3): the top row at y 0, the bottom row at y -1.
        int[] start = { 1, 3, 6, 4, 2, 5 };
        controller.arrColliders = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var box = touchable("box" + start[i], i % 3 - 1, -(i / 3));
            var b = add<Level074Box>(box);
            b.number = start[i];
            b.text = add<Text>(box);
            boxes.Add(box);
            var slot = controller.arrColliders[i] = make("slot" + i, i % 3 - 1, -(i / 3), room);
            add<BoxCollider2D>(slot);
            add<Level074BoxColliders>(slot).trueNumber = i + 1;
            sensors.Add(slot);
        }
        border = make("border", -2, -0.5f);
        add<BoxCollider2D>(border);
        square = controller.square = touchable("square", 0, 0, room);
        // Centred at (-0.5, -0.5), the 2 by 2 square covers cells 0, 1, 3 and 4. At z -1 it is in
        // front of the boxes.
        square.transform.position = new Vector3(-0.5f, -0.5f, -1);
        square.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        // Coordinate pairs give corner0 (-1, 0), corner1 (0, 0), corner2 (0, -1) and corner3 (-1,
        // -1). Each pair is one cell's centre, going clockwise from top left.
        var corners = new[] { -1, 0, 0, 0, 0, -1, -1, -1 };
        var colliders = Enumerable.Range(0, 4).Select(k =>
        {
            var c = make("corner" + k, corners[2 * k], corners[2 * k + 1], square);
            add<BoxCollider2D>(c).size = new Vector2(0.5f, 0.5f);
            sensors.Add(c);
            return add<Level074Collider>(c);
        }).ToArray();
        for (int k = 0; k < 4; k++) colliders[k].nextSlot = colliders[(k + 1) % 4].gameObject;
        add<Level074Square>(square);
    }

    // Frames with the physics: a slot or corner collider meets a box when over its middle.
    void run(float seconds)
    {
        // Time steps by 0.02 seconds per frame. An enter or exit is reported only when a pair's
        // overlap changes, tracked in touching, so each contact starts and ends once.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.frame();
            foreach (var s in sensors)
                foreach (var b in boxes)
                {
                    var d = s.transform.position - b.transform.position;
                    bool now = Mathf.Abs(d.x) < 0.5f && Mathf.Abs(d.y) < 0.5f;
                    if (now == touching.Contains((s, b))) continue;
                    Host.trigger(s, b, now);
                    if (now) touching.Add((s, b)); else touching.Remove((s, b));
                }
        }
    }

    void swipe(float dx) => drag(screen(square), screen(square) + new Vector2(dx, 0));

    [Fact]
    public void slidingAndTurningTheSquareUntilEverySlotHoldsItsNumberOpensTheDoor()
    {
        load("Level074", build);
        controller.scaleMinigame();
        run(0.1f);
        // A 100-pixel swipe right moves the square one unit, over cells 1, 2, 4 and 5.
        swipe(100);
        run(0.6f);
        Assert.True(square.transform.position == new Vector3(0.5f, -0.5f, -1));
        // Before the tap, corners 0 to 3 hold boxes 3, 6, 5 and 2. If each box goes to its
        // corner's nextSlot, corner0 gets box2 and the cells read 1 to 6 in order.
        tap(square);
        // The door must open between 3.3 and 3.6 seconds after the tap.
        run(3.3f);
        Assert.Equal("box2", GameObject.Find("corner0").GetComponent<Level074Collider>().collisedBox.name);
        Assert.False(door.isOpen);
        run(0.3f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aBorderStopsASlide()
    {
        load("Level074", build);
        run(0.1f);
        // The square already touches the left edge of the grid, next to the border at x -2.
        swipe(-100);
        // The collider, shifted ahead, reaches the border.
        Host.trigger(square, border);
        run(0.6f);
        // The square ends where it started, and isCollised is cleared after the stopped slide.
        Assert.True(square.transform.position == new Vector3(-0.5f, -0.5f, -1));
        Assert.False(square.GetComponent<Level074Square>().isCollised);
    }
}

public class Room076Tests : Play
{
    Exit door;
    Level076Controller controller;
    GameObject[] squares;
    List<GameObject> flashed = new List<GameObject>();

    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Items");
        controller = add<Level076Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = controller.clickAudio = controller.beepAudio = add<AudioSource>(room);
        controller.errorAudio = add<AudioSource>(room);
        controller.screenCollider = make("screenCollider");
        // Nine squares form a 3 by 3 grid at x i % 3 - 1, y i / 3 - 1.
        squares = Enumerable.Range(0, 9).Select(i =>
        {
            var s = touchable("square" + i, i % 3 - 1, i / 3 - 1, room);
            add<Level076Square>(s);
            return s;
        }).ToArray();
    }

    // The player watches the show and remembers each square that turns blue.
    void watch()
    {
        // For 300 frames, a square is taken as flashed when its red channel drops below 0.5. Each
        // square is recorded once, in the order first seen, which is the order the taps replay.
        for (int f = 0; f < 300; f++)
        {
            Host.frame();
            flashed.AddRange(squares.Where(s => s.GetComponent<SpriteRenderer>().color.r < 0.5f && !flashed.Contains(s)));
        }
        // The show lights exactly five squares and leaves screenCollider off, so taps can reach
        // the squares.
        Assert.Equal(5, flashed.Count);
        Assert.False(controller.screenCollider.activeSelf);
    }

    [Fact]
    public void tappingTheFiveFlashedSquaresOpensTheDoor()
    {
        load("Level076", build);
        watch();
        foreach (var s in flashed) tap(s);
        // The door must open between 1.9 and 2.1 seconds after the fifth tap.
        wait(1.9f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWrongTapResets()
    {
        load("Level076", build);
        watch();
        tap(flashed[0]);
        tap(flashed[1]);
        // The third tap goes to the first square that never flashed.
        tap(squares.Except(flashed).First());
        Assert.Equal(1, controller.errorAudio.playCount);
        // The first flashed square can be tapped again after the reset.
        Assert.True(flashed[0].GetComponent<BoxCollider2D>().enabled);
        // Finishing the old sequence from its third square does not open the door within 2.5
        // seconds, since the sequence has restarted.
        foreach (var s in flashed.Skip(2)) tap(s);
        wait(2.5f);
        Assert.False(door.isOpen);
    }
}
