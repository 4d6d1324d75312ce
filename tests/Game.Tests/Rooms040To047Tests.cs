/*
 * xUnit tests for rooms 40 to 47. Each class builds a small scene with the shared helpers, hands
 * its build method to load and keeps the built objects in fields so its facts can reach them once
 * load has run build. The facts drive the room with taps, drags or direct Host.trigger calls, step
 * time with wait or frame loops, and then check controller state and the exit door. Rooms 41, 42
 * and 47 report contacts themselves: their helpers compare distances after each frame and raise
 * enter or leave events when an overlap begins or ends. Each fact that opens a door checks that it
 * is still shut just before a deadline and open 0.2 s later, which holds the opening delay to that
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Room040Tests : Play
{
    Exit door;
    GameObject[] tiles;

    /// <summary>
    /// Builds a tappable button at (x, y) with a sprite and a Level040Button. A TextMeshPro object
    /// under a Canvas child shows n, so the controller can read each tile's or target's value from
    /// its label.
    /// </summary>
    GameObject number(float x, float y, int n)
    {
        var go = make("Button", x, y);
        add<SpriteRenderer>(go);
        add<TMPro.TextMeshPro>(make("TextMeshPro", x, y, make("Canvas", x, y, go))).text = "" + n;
        add<Level040Button>(go);
        return go;
    }

    // A grid of ones. Column targets (with their partners) ask 4 of the first two columns,
    // row targets, listed from the top row down, 4 of the two lowest rows.
    void build()
    {
        frameObjects();
        door = exit();
        var desk = make("Desk");
        var c = add<Level040Controller>(desk);
        add<AudioSource>(desk);
        c.magicAudio = c.clickAudio = add<AudioSource>(desk);
        c.deskCollider = make("deskCollider");
        c.deskCollider.SetActive(false);
        c.closeBtn = make("closed");
        Host.asset(c.closeBtn);
        // Tile i sits in column i % 5 and row i / 5. For example, tile 6 is column 1, row 1, at
        // (-0.65, 0.25). The rows run upward from y -0.5.
        float[] xs = { -1.3f, -0.65f, 0f, 0.65f, 1.3f }, ys = { -0.5f, 0.25f, 1f, 1.75f, 2.5f };
        // Every tile starts at 1 and gets a BoxCollider2D so tap can hit it. Each full column and
        // row therefore sums to 5.
        tiles = c.arrButtons = Enumerable.Range(0, 25).Select(i => add<BoxCollider2D>(number(xs[i % 5], ys[i / 5], 1)).gameObject).ToArray();
        // Two targets per column along y 3.3, grouped by i / 2. Indices 0 to 3 cover columns 0 and
        // 1 and read 4. The remaining six read 5 and are already met by the untouched columns.
        c.arrPassesHor = Enumerable.Range(0, 10).Select(i => number(xs[i / 2], 3.3f, i < 4 ? 4 : 5)).ToArray();
        // Pair i / 2 sits on row 4 - i / 2, so indices 0 and 1 belong to the top row. i > 5 picks
        // indices 6 to 9, which are rows 1 and 0.
        c.arrPassesVer = Enumerable.Range(0, 10).Select(i => number(-2.1f, ys[4 - i / 2], i > 5 ? 4 : 5)).ToArray();
    }

    [Fact]
    public void switchingOffTilesUntilEverySumMatchesOpensTheDoor()
    {
        load("Level040", build);
        // Tile 0 (column 0, row 0) and tile 6 (column 1, row 1) each drop one column and one row
        // from 5 to 4. That matches every target, since no column or row loses two.
        tap(tiles[0]);
        // The instance of the asset registered in build must already be active after one
        // switched-off tile, before the grid is solved.
        Assert.True(GameObject.Find("closed(Clone)").activeSelf);
        tap(tiles[6]);
        // The door must still be shut 3.9 s after the solving tap and open by 4.1 s.
        wait(3.9f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }
}

public class Room041Tests : Play
{
    Exit door;
    Level041Controller c;
    GameObject[] soaps, zones;
    /// <summary>
    /// The zone each soap last reported, by soap index. It is null until a soap is first seen on a
    /// zone and again whenever it sits between zones.
    /// </summary>
    GameObject[] on = new GameObject[3];

    // Three colour zones in a row; the blue and red soaps start on each other's colour.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Soaps");
        c = add<Level041Controller>(room);
        add<AudioSource>(room);
        c.magicAudio = c.clickAudio = c.swipeAudio = add<AudioSource>(room);
        c.label = add<UILabel>(room);
        c.bigCollider = make("bigCollider");
        c.bigCollider.SetActive(false);
        c.levelBg = make("levelBg");
        c.restartButton = make("restart", 3, -3);
        c.arrBorders = new GameObject[0];
        // Red at x -1, Blue at 0, Yellow at 1. The soaps below start blue on Red, red on Blue and
        // yellow on Yellow.
        zones = new[] { "Red", "Blue", "Yellow" }.Select((n, i) => add<BoxCollider2D>(make(n, i - 1, 0)).gameObject).ToArray();
        soaps = new[] { "soapBlue", "soapRed", "soapYellow" }.Select((n, i) =>
        {
            var s = touchable(n, i - 1, 0);
            // The z of -1 separates soaps from zones in depth only. run compares them with Vector2
            // distance, which ignores z, so a soap still matches the zone at its x and y.
            s.transform.position = new Vector3(i - 1, 0, -1);
            // run skips a soap while this collider is off, so no zone contact is reported until
            // something enables it.
            s.GetComponent<BoxCollider2D>().enabled = false;
            add<Level041Animal>(s);
            return s;
        }).ToArray();
        c.arrSoaps = soaps;
    }

    // The physics' part: a soap whose collider is on enters the zone it comes onto.
    void run(float seconds)
    {
        // Steps the scene in 0.02 s frames, roughly seconds / 0.02 of them, and checks every soap
        // after each frame.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.frame();
            for (int i = 0; i < 3; i++)
            {
                // The 0.3 radius is well under the 1-unit zone spacing, so a soap matches at most
                // one zone. Between zones it gets null.
                var zone = zones.FirstOrDefault(z => Vector2.Distance(z.transform.position, soaps[i].transform.position) < 0.3f);
                // Only a change of zone counts. A disabled soap keeps its old on[i], so once its
                // collider turns on it reports the zone it is on.
                if (zone == on[i] || !soaps[i].GetComponent<BoxCollider2D>().enabled) continue;
                on[i] = zone;
                // Moving off a zone sets on[i] to null but sends no leave event.
                if (zone) Host.trigger(soaps[i], zone);
            }
        }
    }

    /// <summary>
    /// Taps the two soaps in turn, then runs 0.8 s of frames so the moves finish and the new zone
    /// contacts are reported.
    /// </summary>
    void swap(int a, int b)
    {
        tap(soaps[a]);
        tap(soaps[b]);
        run(0.8f);
    }

    [Fact]
    public void swappingEverySoapOntoItsColourOpensTheDoor()
    {
        load("Level041", build);
        // Runs frames before any tap so the room can start up and report the contacts of soaps it
        // has enabled.
        run(0.6f);
        // Blue (at -1, on Red) and red (at 0, on Blue) trade places, which puts every soap on its
        // own colour.
        swap(0, 1);
        wait(2.84f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void eightMovesWithoutASolveShowRestartAndStopTheSwaps()
    {
        load("Level041", build);
        run(0.6f);
        // Swapping red and yellow eight times returns them to their start every second swap, so
        // the room is never solved.
        for (int i = 0; i < 8; i++) swap(1, 2);
        wait(0.4f);
        // The label must read 0, and the restart button must have moved from the x of 3 it was
        // built at to 2.
        Assert.Equal("0", c.label.text);
        Assert.Equal(2, c.restartButton.transform.position.x);
        // Once the moves have run out, a further swap must leave the blue soap at x -1, where it
        // started.
        swap(0, 1);
        Assert.Equal(-1, soaps[0].transform.position.x);
    }
}

public class Room042Tests : Play
{
    Exit door;
    Level042Controller c;
    GameObject[] cells, figures;

    /// <summary>
    /// A tray shape at (x, -2), scaled to 0.6, with one child hex per unit of hexes, 0.6 apart and
    /// led by mainHex. The hex colliders start off, so the hexes meet no cell until the shape is
    /// placed.
    /// </summary>
    GameObject figure(float x, int hexes)
    {
        var f = touchable("figure", x, -2);
        f.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        for (int i = 0; i < hexes; i++)
        {
            var h = make(i == 0 ? "mainHex" : "hex", x + 0.6f * i, -2, f);
            add<SpriteRenderer>(h);
            add<CircleCollider2D>(h).enabled = false;
            add<Level042Hex>(h);
        }
        add<DragListener>(f);
        add<Level042Figures>(f);
        return f;
    }

    void build()
    {
        frameObjects();
        door = exit();
        var desk = make("Desk");
        c = add<Level042Controller>(desk);
        add<AudioSource>(desk);
        c.clickAudio = c.magicAudio = c.swipeAudio = add<AudioSource>(desk);
        c.screenCollider = touchable("screenCollider");
        c.screenCollider.transform.position = new Vector3(0, 0, -5);
        c.screenCollider.transform.localScale = new Vector3(20, 20, 1);
        c.screenCollider.SetActive(false);
        // Three cells at x -1, 0 and 1 along y 2. Each has a CircleCollider2D and a Level042Cell
        // whose isBusy the facts read.
        cells = Enumerable.Range(-1, 3).Select(x => add<Level042Cell>(add<CircleCollider2D>(make("hexagon1600", x, 2)).gameObject).gameObject).ToArray();
        // A two-hex and a one-hex shape: three hexes for three cells, so filling the board needs
        // both.
        figures = c.arrFigures = new[] { figure(-1, 2), figure(1, 1) };
    }

    // Drags a shape by its main hex to (x, 2); the hexes' colliders, on after the release, meet
    // the cells under them.
    void drop(GameObject f, float x)
    {
        // Drags from the shape's screen point to (x, 2), so the main hex lands on or near the cell
        // at x.
        drag(screen(f), screen(new Vector3(x, 2)));
        for (int i = 0; i < f.transform.childCount; i++)
        {
            var h = f.transform.GetChild(i).gameObject;
            // A hex within 0.3 of a cell enters it. A hex that lies over no cell raises nothing.
            var cell = cells.FirstOrDefault(k => Vector2.Distance(k.transform.position, h.transform.position) < 0.3f);
            if (cell) Host.trigger(h, cell);
        }
        // Gives the room 0.4 s to place the shape or send it back before the fact checks it.
        wait(0.4f);
    }

    [Fact]
    public void everyShapeOnFreeCellsOpensTheDoor()
    {
        load("Level042", build);
        drop(figures[0], -1);
        // The screen collider must be off again after a completed drop.
        Assert.False(c.screenCollider.activeSelf);
        drop(figures[1], 1);
        Assert.True(cells.All(k => k.GetComponent<Level042Cell>().isBusy));
        // The door must still be shut 2.82 s after the last shape is placed and open by 3.02 s.
        wait(2.82f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aShapeOverATakenCellGoesBackToTheTray()
    {
        load("Level042", build);
        // The one-hex shape takes the middle cell, so the two-hex shape dropped at -1 has its
        // second hex over a taken cell.
        drop(figures[1], 0);
        drop(figures[0], -1);
        // The rejected shape must be back at its tray spot and scale.
        Assert.Equal(new Vector3(-1, -2, 0), figures[0].transform.position);
        Assert.Equal(0.6f, figures[0].transform.localScale.x);
        // Its main hex did reach the free cell 0, and that cell must not stay marked busy.
        Assert.False(cells[0].GetComponent<Level042Cell>().isBusy);
        Assert.True(cells[1].GetComponent<Level042Cell>().isBusy);
        Assert.False(c.screenCollider.activeSelf);
    }

    [Fact]
    public void aShapeThatLeftACellDoesNotFreeItWhenTakenSince()
    {
        load("Level042", build);
        drop(figures[0], 1);
        // After the two-hex shape is dropped at x 1, its main hex leaves cell 2. Then the other
        // shape takes that cell, and the first is dropped off the board. Cell 2 must stay busy for
        // the shape now on it.
        Host.trigger(figures[0].transform.GetChild(0).gameObject, cells[2], false); // on its way back
        drop(figures[1], 1);
        drop(figures[0], 3);
        Assert.True(cells[2].GetComponent<Level042Cell>().isBusy);
    }
}

public class Room043Tests : Play
{
    Exit door;
    Level043Controller c;
    GameObject[] tiles;

    // Pictures of a pair share their first five letters.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Images");
        c = add<Level043Controller>(room);
        add<AudioSource>(room);
        c.magicAudio = c.errorAudio = c.clickAudio = add<AudioSource>(room);
        // Two rows of three tiles 1.2 apart, index order left to right, then the upper row. Each
        // tile has a child named after its picture.
        tiles = c.arrImages = new[] { "alpha1", "alpha2", "omega1", "omega2", "delta1", "delta2" }.Select((n, i) =>
        {
            var t = touchable("image", i % 3 * 1.2f - 1.2f, i / 3 * 1.2f);
            make(n, 0, 0, t);
            add<Level043Image>(t);
            return t;
        }).ToArray();
    }

    [Fact]
    public void findingEveryPairOpensTheDoor()
    {
        load("Level043", build);
        // Tapping in index order opens alpha1, alpha2, then omega1, omega2, then delta1, delta2,
        // so every second tap completes a pair.
        foreach (var t in tiles) tap(t);
        wait(1.4f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWrongPairResetsEveryPicture()
    {
        load("Level043", build);
        // alpha1 and alpha2 match, then omega1 and delta1 do not.
        foreach (int i in new[] { 0, 1, 2, 4 }) tap(tiles[i]);
        wait(0.2f);
        Assert.Equal(0, c.activeCount);
        Assert.Null(c.activeImage);
        Assert.All(tiles, t =>
        {
            Assert.True(t.GetComponent<BoxCollider2D>().enabled);
            // Every tile, including the alpha pair that had already matched, must be tappable
            // again and back to the same yellow tint.
            Assert.Equal((Color)new Color32(255, 231, 0, 255), t.GetComponent<SpriteRenderer>().color);
        });
    }
}

public class Room044Tests : Play
{
    Exit door;
    Level044Controller c;
    Level044Znak[] chips;

    void build()
    {
        frameObjects();
        door = exit();
        var madjong = make("Madjong");
        c = add<Level044Controller>(madjong);
        c.audioSucces = c.errorAudio = add<AudioSource>(madjong);
        c.desk = make("desk");
        // Two pairs, matching the two tipe values given to the four chips below.
        c.chipCoupleCount = 2;
        c.screenCollider = touchable("screenCollider");
        c.screenCollider.transform.position = new Vector3(0, 0, -5);
        c.screenCollider.transform.localScale = new Vector3(20, 20, 1);
        c.screenCollider.SetActive(false);
        // Chips at x -1.8, -0.6, 0.6 and 1.8 with tipe 1, 1, 2, 2. Chips 0 and 1 form one pair,
        // chips 2 and 3 the other.
        chips = new[] { 1, 1, 2, 2 }.Select((tipe, i) =>
        {
            var t = touchable("chip", i * 1.2f - 1.8f, 0);
            add<AudioSource>(t);
            var z = add<Level044Znak>(t);
            z.tipe = tipe;
            z.empty = make("empty", 0, 0, t);
            // znak3 and znak5 are one object, hidden at first while empty stays shown.
            z.znak3 = z.znak5 = make("znak", 0, 0, t);
            z.znak3.SetActive(false);
            return z;
        }).ToArray();
        c.arrChips = chips.Select(z => z.gameObject).ToList();
    }

    [Fact]
    public void openingBothPairsOpensTheDoor()
    {
        load("Level044", build);
        tap(chips[0].gameObject);
        tap(chips[1].gameObject);
        // Right after the second chip of a pair is tapped, the screen collider must be active.
        Assert.True(c.screenCollider.activeSelf);
        // Waits 0.6 s before the next pair's taps.
        wait(0.6f);
        tap(chips[2].gameObject);
        tap(chips[3].gameObject);
        wait(1.3f);
        Assert.False(door.isOpen);
        // Matched chips must all be deactivated by 1.3 s, while the door is still shut.
        Assert.All(chips, z => Assert.False(z.gameObject.activeSelf));
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aMismatchClosesBothTiles()
    {
        load("Level044", build);
        tap(chips[0].gameObject);
        // Chips 0 and 2 have tipe 1 and 2, so they do not match.
        tap(chips[2].gameObject);
        wait(1);
        Assert.All(new[] { chips[0], chips[2] }, z =>
        {
            Assert.True(z.empty.activeSelf);
            Assert.False(z.znak3.activeSelf);
        });
        Assert.False(c.screenCollider.activeSelf);
        Assert.Equal(0, c.openCount);
        // The pair count must stay at 2 after a mismatch, with no open chips left.
        Assert.Equal(2, c.chipCoupleCount);
    }
}

public class Room045Tests : Play
{
    Exit door;
    Level045Controller c;
    Level045Ball ball;
    GameObject wall, point, lunka;

    /// <summary>
    /// A child of the board at (x, y) with a BoxCollider2D, used for the swipe area, wall, point
    /// and hole.
    /// </summary>
    GameObject part(string name, float x, float y, GameObject board) => add<BoxCollider2D>(make(name, x, y, board)).gameObject;

    // The ball waits off the board until the game scales in; a wall left of the start, a
    // point right of it, the hole above that point.
    void build()
    {
        frameObjects();
        door = exit();
        var board = make("Board");
        c = add<Level045Controller>(board);
        add<AudioSource>(board);
        c.swipeAudio = c.magicAudio = add<AudioSource>(board);
        c.swipeCollider = part("swipeCollider", 0, 0, board);
        c.ballStartPos = make("ballStartPos", 0, 0, board);
        // Starts at (3, 3), away from ballStartPos at the origin. Its collider starts off.
        c.ball = make("ball", 3, 3, board);
        add<CircleCollider2D>(c.ball).enabled = false;
        ball = add<Level045Ball>(c.ball);
        wall = part("colliders", -0.55f, 0, board);
        point = part("point", 1.1f, 0, board);
        lunka = part("lunka", 1.1f, 1.1f, board);
    }

    // Opening the game and the swipes reach the controller and the ball as the scene wires them.
    void start()
    {
        load("Level045", build);
        // Called directly, as the scene's opening would, then given 0.6 s to finish.
        c.scaleGame();
        wait(0.6f);
    }

    [Fact]
    public void swipingTheBallIntoTheHoleOpensTheDoor()
    {
        start();
        // Moves right toward the point at x 1.1. After 0.4 s the ball reports reaching it.
        ball.moveRight();
        wait(0.4f);
        Host.trigger(ball.gameObject, point);
        wait(0.2f);
        // Once the ball stops, the swipe collider must be on again, accepting the next swipe.
        Assert.True(c.swipeCollider.activeSelf);
        // From the point straight up to the hole at (1.1, 1.1).
        ball.moveTop();
        wait(0.4f);
        Host.trigger(ball.gameObject, lunka);
        // After the ball enters the hole, the door stays shut for 3.3 s and the swipe collider
        // stays off. The door opens by 3.5 s.
        wait(3.3f);
        Assert.False(door.isOpen);
        Assert.False(c.swipeCollider.activeSelf);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWallStopsTheBall()
    {
        start();
        ball.moveLeft();
        // The probe, shifted left, meets the wall.
        Host.trigger(ball.gameObject, wall);
        wait(0.4f);
        // The ball must stay at the start position, where scaleGame put it, and the room must
        // accept a new swipe.
        Assert.Equal(Vector3.zero, ball.transform.position);
        Assert.True(c.swipeCollider.activeSelf);
        ball.moveRight();
        wait(0.4f);
        // A swipe right afterwards must still carry the ball to the point.
        Assert.Equal(new Vector3(1.1f, 0, 0), ball.transform.position);
    }
}

public class Room046Tests : Play
{
    Exit door;
    Level046Controller c;
    GameObject[] tiles;

    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Room");
        c = add<Level046Controller>(room);
        add<AudioSource>(room);
        c.magicAudio = c.errorAudio = add<AudioSource>(room);
        c.minigame = make("minigame");
        add<BoxCollider2D>(c.minigame).enabled = false;
        c.paper = make("paper");
        c.wordCollider = make("wordCollider", -5, -5);
        add<Level046WordCollider>(c.wordCollider);
        c.text1stick = make("stick1");
        c.text2stick = make("stick2");
        c.text1stick.SetActive(false);
        c.text2stick.SetActive(false);
        // The target words are lowercase cat and dog. The tiles below spell them in capitals.
        c.arrTexts = new[] { "cat", "dog" }.Select(w => { var t = add<Text>(make("word")); t.text = w; return t; }).ToArray();
        // C A T on the top row and D O G below, at x -1, 0, 1 and rows 0 and -1, so indices 0 to 2
        // spell the first word.
        tiles = c.arrButtons = "CATDOG".Select((ch, i) =>
        {
            var b = touchable("Button", i % 3 - 1, -(i / 3));
            add<Text>(make("Text", 0, 0, make("Canvas", 0, 0, b))).text = "" + ch;
            add<Level046Button>(b);
            return b;
        }).ToArray();
    }

    // Presses the first tile and moves the finger over the others; the probe meets each tile.
    void trace(params int[] ids)
    {
        // Presses on the first tile. The loop then visits every listed tile, including the first,
        // with the button held.
        press(screen(tiles[ids[0]]));
        foreach (int i in ids)
        {
            // Keeps the button down while moving, so the room sees a drag rather than new presses.
            Host.setMouse(screen(tiles[i]), true);
            Host.frame();
            // The word collider reports entering the tile under the finger, after one frame at
            // that spot.
            Host.trigger(c.wordCollider, tiles[i]);
        }
        // Releases over the last listed tile, which ends the word.
        release(screen(tiles[ids[^1]]));
    }

    [Fact]
    public void tracingBothWordsOpensTheDoor()
    {
        load("Level046", build);
        trace(0, 1, 2);
        // The first traced word must be stuck as found right away.
        Assert.True(c.text1stick.activeSelf);
        trace(3, 4, 5);
        // The door must be shut 2.94 s after the second word and open by 3.14 s.
        wait(2.94f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aWrongWordResetsOnlyItsTiles()
    {
        load("Level046", build);
        trace(0, 1, 2);
        // O then D spells a word that is in neither list.
        trace(4, 3);
        wait(0.2f);
        Assert.Equal("", c.currentWord);
        Assert.False(c.text2stick.activeSelf);
        // Only the tiles of the wrong attempt go back to white. The first word's tiles must keep
        // their colliders off, and tile 0 must stay blue.
        Assert.All(tiles.Skip(3), b => Assert.Equal(Color.white, b.GetComponent<SpriteRenderer>().color));
        Assert.All(tiles.Take(3), b => Assert.False(b.GetComponent<BoxCollider2D>().enabled));
        Assert.Equal(Color.blue, tiles[0].GetComponent<SpriteRenderer>().color);
    }
}

public class Room047Tests : Play
{
    Exit door;
    GameObject[] dials = new GameObject[7];
    Level047TextCollider[] numbers;
    HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    /// <summary>
    /// Unit vector at deg degrees from the x axis, with the degrees converted to radians.
    /// </summary>
    static Vector3 dir(int deg) => new Vector3((float)Math.Cos(deg * Math.PI / 180), (float)Math.Sin(deg * Math.PI / 180));

    // Seven hexagonal dials, one in the middle and six around it, a number by every face:
    // 12 pairs of numbers face each other. Opposite faces of a dial add up to 10, so the
    // dials all at 0 degrees solve it; the scene has two turned away.
    void build()
    {
        frameObjects();
        door = exit();
        var room = make("Dials");
        var c = add<Level047Controller>(room);
        add<AudioSource>(room);
        c.magicAudio = c.clickAudio = c.clockAudio = add<AudioSource>(room);
        c.number = 10;
        c.arrDesks = dials;
        // Face f sits at 60 * f degrees. Faces f and f + 3 hold 2 and 8, 3 and 7, 4 and 6, each
        // summing to the controller's number of 10.
        int[] faces = { 2, 3, 4, 8, 7, 6 };
        var list = new List<Level047TextCollider>();
        for (int d = 0; d < 7; d++)
        {
            // Dial d > 0 sits 2 out at 60 * d degrees. Its face (d + 3) % 6 lands at dir(60 * d),
            // the same spot as the centre's face d. For example, the centre's face 1 (3) meets
            // dial 1's face 4 (7), and 3 + 7 = 10.
            Vector3 at = d == 0 ? Vector3.zero : dir(60 * d) * 2;
            dials[d] = make("dial", at.x, at.y, room);
            add<CircleCollider2D>(dials[d]);
            add<Level047Desk>(dials[d]);
            for (int f = 0; f < 6; f++)
            {
                var p = at + dir(60 * f);
                // The number objects are children of the dial, so turning a dial carries them to
                // new partners.
                var n = add<BoxCollider2D>(make("Text", p.x, p.y, dials[d])).gameObject;
                add<Text>(n).text = "" + faces[f];
                list.Add(add<Level047TextCollider>(n));
            }
        }
        numbers = c.arrNumbers = list.ToArray();
        // Dial 1 is turned to 300 and dial 2 to 240 degrees. The solving fact taps dial 1 once and
        // dial 2 twice.
        dials[1].transform.eulerAngles = new Vector3(0, 0, 300);
        dials[2].transform.eulerAngles = new Vector3(0, 0, 240);
    }

    // The physics' part: two numbers meet when their dials bring them together, part when one turns.
    void run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.frame();
            for (int i = 0; i < numbers.Length; i++)
                for (int j = i + 1; j < numbers.Length; j++)
                {
                    var pair = (numbers[i].gameObject, numbers[j].gameObject);
                    bool meet = Vector2.Distance(pair.Item1.transform.position, pair.Item2.transform.position) < 0.3f;
                    // Only a change of contact is reported, raising enter or leave for that pair
                    // once.
                    if (meet != touching.Contains(pair))
                    {
                        if (meet) touching.Add(pair); else touching.Remove(pair);
                        Host.trigger(pair.Item1, pair.Item2, meet);
                    }
                }
        }
    }

    [Fact]
    public void turningTheDialsUntilEveryFacingPairMatchesOpensTheDoor()
    {
        load("Level047", build);
        // Reports the contacts of the starting layout before any tap.
        run(0.1f);
        foreach (int d in new[] { 1, 2, 2 })
        {
            tap(dials[d]);
            run(0.3f);
        }
        // 12 facing pairs give 24 numbers, and all must be touching a partner whose number
        // completes them.
        Assert.Equal(24, numbers.Count(n => n.isCollised && n.isTrueNum));
        // The door must be shut 2.32 s after this point and open by 2.52 s.
        wait(2.32f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }
}
