/*
 * Tests for rooms 1 to 8, one class per room. Each build creates the objects the room's controller
 * fields expect and is handed to load with the level name. Helpers then simulate input and
 * physics: they press, move and release the mouse, step frames with Host.frame, and raise trigger
 * or collision contacts by hand with Host. Assertions use paired waits to bracket when something
 * happens. They check the door's isOpen, which objects are active, positions, and the triggers and
 * play counts recorded by Animator and AudioSource.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Room001Tests : Play
{
    Exit door;
    Level001Controller room;
    GameObject key;

    // Each statue is dragged and, dropped, wired to statueToStartPos; the key sits in the right one.
    void build()
    {
        frameObjects();
        door = exit();
        var items = make("Items");
        room = add<Level001Controller>(items);
        add<AudioSource>(items);
        // The hand is created, assigned and given an Animator in one expression; the later
        // assertions read the triggers this Animator records.
        add<Animator>(room.hand = make("hand", 0, 2));
        room.doorlock = make("doorlock", 0, 4);
        room.statueLeft = statue(-1.5f);
        room.statueRight = statue(1.5f);
        // The key lies on the right statue's spot at z = 1, so only the right statue can carry it
        // away.
        add<BoxCollider2D>(key = make("key")).transform.position = new Vector3(1.5f, -1, 1);
    }

    GameObject statue(float x)
    {
        var statue = touchable("statue", x, -1);
        add<Level001Statue>(statue).hand = room.hand;
        // Unlike the rooms that pass the tapped object, statueToStartPos is wired with no
        // argument.
        add<DragListener>(statue).events.Add(new EventDelegate(room, "statueToStartPos"));
        return statue;
    }

    /// <summary>
    /// Presses on the statue, drags it two units up with the button held and runs one frame. When
    /// keyLeaves is true it ends the key's contact before releasing at the statue's current
    /// position.
    /// </summary>
    void dragAside(GameObject statue, bool keyLeaves)
    {
        press(screen(statue));
        Host.setMouse(screen(statue.transform.position + new Vector3(0, 2)), true);
        Host.frame();
        if (keyLeaves) Host.trigger(statue, key, false);
        release(screen(statue.transform.position));
    }

    [Fact]
    public void theKeyLeavingItsStatueGoesToTheHandAndTheDoorOpens()
    {
        load("Level001", build);
        dragAside(room.statueRight, true);
        // Order matters: the hand first takes the key, then carries it to the door.
        Assert.Equal(new[] { "getKey", "keyToDoor" }, room.hand.GetComponent<Animator>().triggers);
        // openDoor is called by hand here because the hand's keyToDoor animation is what calls it
        // in the scene.
        room.openDoor(); // the end of the hand's keyToDoor animation
        // The door opens between 0.9 and 1.1 seconds after openDoor.
        wait(0.9f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
        // Vector3 == compares approximately, so this checks that the statue came back to its
        // starting spot.
        Assert.True(room.statueRight.transform.position == new Vector3(1.5f, -1));
        Assert.False(room.doorlock.activeSelf || room.hand.activeSelf);
    }

    [Fact]
    public void statueToStartPosLocksTheDoorAgain()
    {
        load("Level001", build);
        room.doorlock.SetActive(false); // as an earlier openDoor left it
        dragAside(room.statueLeft, false);
        wait(1);
        Assert.True(room.doorlock.activeSelf && room.statueLeft.transform.position == new Vector3(-1.5f, -1));
        // Only keyToDoor is recorded, with no getKey, because the key never left its statue.
        Assert.Equal(new[] { "keyToDoor" }, room.hand.GetComponent<Animator>().triggers);
    }
}

public class Room002Tests : Play
{
    Exit door;
    Level002Controller room;

    void build()
    {
        frameObjects();
        door = exit();
        var items = make("Items");
        room = add<Level002Controller>(items);
        add<AudioSource>(items);
        room.post = make("post", 2, 1);
        add<AudioSource>(room.breakAudio = make("breakAudio"));
        room.key = touchable("key", 2, 2);
        // The key starts unclickable; the first test checks that the collider is enabled once both
        // lamps are lit.
        room.key.GetComponent<BoxCollider2D>().enabled = false;
        room.doorlock = make("doorlock", 0, 4);
        var night = make("night");
        // A half-transparent night overlay, handed to both ropes.
        add<SpriteRenderer>(night).color = new Color(1, 1, 1, 0.5f);
        room.rope_left = rope(-2, night);
        room.rope_right = rope(-1, night);
    }

    GameObject rope(float x, GameObject night)
    {
        var rope = touchable("rope", x, 2);
        add<AudioSource>(rope);
        var script = add<Level002Rope>(rope);
        script.night = night;
        add<SpriteRenderer>(script.lamp = make("lamp", x, 3));
        return rope;
    }

    /// <summary>
    /// Drags the rope 40 screen units straight down from its own screen position.
    /// </summary>
    static void pull(GameObject rope) => drag(screen(rope), screen(rope) - new Vector2(0, 40));

    Color keyColor => room.key.GetComponent<SpriteRenderer>().color;

    [Fact]
    public void bothLampsLitShowTheDroppedKeyThatOpensTheDoor()
    {
        load("Level002", build);
        pull(room.rope_left);
        pull(room.rope_right);
        room.clickPost();
        wait(0.6f);
        // After the post is clicked, the key needs 0.6 seconds to land lit and clickable.
        Assert.True(room.key.GetComponent<BoxCollider2D>().enabled && keyColor == Color.white);
        Assert.True(room.key.transform.position == new Vector3(2.16f, -1.1f));
        room.clickToKey(); // the key's click
        room.openDoor();
        wait(1.02f);
        Assert.True(door.isOpen);
        // Once the door is open, the ropes no longer take clicks.
        Assert.False(room.doorlock.activeSelf || room.rope_left.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void withOneLampOffTheKeyFallsDark()
    {
        load("Level002", build);
        pull(room.rope_left);
        room.clickPost();
        wait(0.6f);
        // With one lamp off the key lands black at alpha 0.1 and stays unclickable.
        Assert.True(keyColor == new Color(0, 0, 0, 0.1f));
        Assert.False(room.key.GetComponent<BoxCollider2D>().enabled);
    }
}

public class Room003Tests : Play
{
    Exit door;
    Level003Controller room;

    // The controller's collider is the swipe area; "empty" is the blade that follows the finger.
    void build()
    {
        frameObjects();
        door = exit();
        // Items is touchable so that its collider, widened to 6 by 10, covers the whole swipe
        // area.
        var items = touchable("Items");
        items.GetComponent<BoxCollider2D>().size = new Vector2(6, 10);
        room = add<Level003Controller>(items);
        add<AudioSource>(items);
        // The blade starts at x = 5, away from the fruits.
        add<AudioSource>(room.empty = make("empty", 5, 0));
        add<BoxCollider2D>(room.empty).isTrigger = true;
        // Ten is the count each fruit must reach.
        add<Level003Collider>(room.empty).countFruits = 10;
        add<AudioSource>(room.swipeAudio = make("swipeAudio"));
        add<AudioSource>(room.swipeSplashAudio = make("swipeSplashAudio"));
        add<SpriteRenderer>(room.attack = make("attack"));
        room.arbuz = fruit("arbuz", -1.2f, out room.arbuz_part2);
        room.orange = fruit("orange", 1.2f, out room.orange_part2);
        add<SpriteRenderer>(room.arbuz_spray = make("arbuz_spray", 5));
        add<SpriteRenderer>(room.orange_spray = make("orange_spray", 5));
        add<UILabel>(room.lbl_arbuz_count = make("lbl_arbuz_count"));
        add<UILabel>(room.lbl_orange_count = make("lbl_orange_count"));
    }

    static GameObject fruit(string name, float x, out GameObject half)
    {
        var fruit = touchable(name, x, 5);
        // z = -1 puts each fruit in front of the other objects.
        fruit.transform.position = new Vector3(x, 5, -1);
        // The second half is a kinematic child 0.2 to the right of the fruit, so it moves with the
        // fruit until sliced.
        add<Rigidbody2D>(half = make(name + "_part2", x + 0.2f, 5, fruit)).isKinematic = true;
        return fruit;
    }

    /// <summary>
    /// Steps frames with no upper limit until a fruit is below y = 2 with its collider enabled,
    /// that is, falling and still sliceable.
    /// </summary>
    GameObject fallingFruit()
    {
        GameObject fruit;
        while ((fruit = new[] { room.arbuz, room.orange }.FirstOrDefault(f => f.transform.position.y < 2 && f.GetComponent<BoxCollider2D>().enabled)) == null) Host.frame();
        return fruit;
    }

    // A swipe across the fruit: the blade meets it halfway, and gravity then drops the freed half.
    void slice(GameObject fruit)
    {
        Vector3 at = fruit.transform.position;
        // Presses 1.2 left of the fruit, moves onto it, gives the blade's contact, then releases
        // 1.2 to the right.
        press(screen(at - new Vector3(1.2f, 0)));
        Host.setMouse(screen(at), true);
        Host.frame();
        Host.trigger(room.empty, fruit);
        release(screen(at + new Vector3(1.2f, 0)));
        var half = fruit == room.arbuz ? room.arbuz_part2 : room.orange_part2;
        // Places the freed half at y = -3, where gravity would have dropped it.
        half.transform.position = new Vector3(at.x, -3, 0);
    }

    [Fact]
    public void tenSlicesOfEachFruitOpenTheDoor()
    {
        load("Level003", build);
        room.onKatanaClick();
        while (room.arbuz_count < 10 || room.orangeCount < 10) slice(fallingFruit());
        Assert.Equal("10/10", room.lbl_orange_count.GetComponent<UILabel>().text);
        // Both fruits are hidden once their counts are full.
        Assert.False(room.arbuz.activeSelf || room.orange.activeSelf);
        // The door opens between 1.55 and 1.65 seconds after the last slice.
        wait(1.55f);
        Assert.False(door.isOpen);
        wait(0.1f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void anUnslicedFruitCostsAPoint()
    {
        load("Level003", build);
        room.onKatanaClick();
        var fruit = fallingFruit();
        slice(fruit);
        // Picks the label of the fruit that was actually sliced, since either fruit may fall
        // first.
        var label = (fruit == room.arbuz ? room.lbl_arbuz_count : room.lbl_orange_count).GetComponent<UILabel>();
        Assert.Equal("1/10", label.text);
        // Five seconds lets the same fruit fall again; left unsliced, it takes its count from 1
        // back to 0.
        wait(5); // the fruits take turns: it falls again, unsliced
        Assert.Equal("0/10", label.text);
    }
}

public class Room004Tests : Play
{
    Exit door;
    Level004Controller room;
    GameObject lamp, bottom, grabli, key;

    void build()
    {
        frameObjects();
        door = exit();
        var items = make("Items");
        room = add<Level004Controller>(items);
        add<AudioSource>(items);
        lamp = touchable("lamp", -1, -1);
        add<Rigidbody2D>(lamp);
        add<Level004Lamp>(lamp);
        add<DragListener>(lamp);
        room.lampFire = make("lampFire", -1, -1, lamp);
        add<BoxCollider2D>(bottom = make("bottom", 0, -3)).size = new Vector2(6, 1);
        // Every hidden object sits at 1, -2, on the hay, and stays inactive until the fire steps
        // turn it on.
        add<AudioSource>(room.bottomLamp = hidden("bottomLamp"));
        room.luja = hidden("luja");
        room.little_fire = hidden("little_fire");
        room.big_fire = hidden("big_fire");
        room.smoke = hidden("smoke");
        add<BoxCollider2D>(room.pepel = hidden("pepel"));
        room.seno = make("seno", 1, -2);
        room.doorlock = make("doorlock", 0, 4);
        grabli = touchable("grabli", 2, 1);
        add<AudioSource>(grabli);
        add<DragListener>(grabli);
        // The rake holds the key, which is hidden until raking uncovers it.
        add<Level004Grabli>(grabli).key = key = hidden("key");
    }

    static GameObject hidden(string name)
    {
        var go = make(name, 1, -2);
        go.SetActive(false);
        return go;
    }

    // Drags the lamp to height y and lets go; it falls onto "bottom" as gravity would.
    void drop(float y)
    {
        // Drags the lamp to (-1, y), then sets it down at y = -2 and raises its collision with the
        // floor. A height of 1.5 gives a fall of 3.5 and -0.5 gives a fall of 1.5; the tests
        // expect the first to break the lamp and the second to leave it whole.
        drag(screen(lamp), screen(new Vector3(-1, y)));
        lamp.transform.position = new Vector3(-1, -2);
        Host.collide(lamp, bottom);
    }

    // The rake is dragged across the ash and back out of it.
    void rake()
    {
        // The rake must enter and leave the ash within one drag for that stroke to count.
        press(screen(grabli));
        Host.setMouse(screen(room.pepel), true);
        Host.frame();
        Host.trigger(grabli, room.pepel);
        Host.setMouse(screen(new Vector3(-1, -2)), true);
        Host.frame();
        Host.trigger(grabli, room.pepel, false);
        release(screen(new Vector3(-1, -2)));
        // Half a second after each stroke before the next one starts.
        wait(0.5f);
    }

    [Fact]
    public void aLongFallBurnsTheHayAndRakingTheAshShowsTheKey()
    {
        load("Level004", build);
        drop(1.5f);
        Assert.True(!lamp.activeSelf && room.bottomLamp.activeSelf);
        // 13.2 seconds covers the whole burn, from the fallen lamp to ash and smoke.
        wait(13.2f);
        Assert.True(room.pepel.activeSelf && room.smoke.activeSelf);
        Assert.False(room.seno.activeSelf || room.big_fire.activeSelf);
        rake();
        rake();
        // Two strokes are not enough; the key shows on the third.
        Assert.False(key.activeSelf);
        rake();
        Assert.True(key.activeSelf);
        // Once released, the rake goes back to where it started.
        Assert.True(grabli.transform.position == new Vector3(2, 1));
        room.openDoor(); // the key's click
        wait(1.02f);
        Assert.True(door.isOpen);
        Assert.False(room.doorlock.activeSelf);
    }

    [Fact]
    public void aShortFallDoesNothing()
    {
        load("Level004", build);
        drop(-0.5f);
        // Fourteen seconds is longer than the burn in the first test, so nothing has happened late
        // either.
        wait(14);
        Assert.True(lamp.activeSelf && room.seno.activeSelf);
        Assert.False(room.bottomLamp.activeSelf || room.pepel.activeSelf);
    }
}

public class Room005Tests : Play
{
    Level005Controller room;
    GameObject left, right;

    void build()
    {
        frameObjects();
        var items = make("Items");
        room = add<Level005Controller>(items);
        room.boomAudio = add<AudioSource>(items);
        room.swipeAudio = add<AudioSource>(items);
        add<Animator>(left = make("kartina_left", -1, 2));
        add<Animator>(right = make("kartina_right", 1, 2));
        room.paper1 = make("paper1", -1, 2);
        room.paper2 = make("paper2", 1, 2);
        // Both notes start at 0.4 scale, the size they return to in the last check.
        room.paper1.transform.localScale = room.paper2.transform.localScale = new Vector3(0.4f, 0.4f, 1);
    }

    [Fact]
    public void thePicturesDropTwoNotesThatEnlargeAndShrink()
    {
        load("Level005", build);
        room.clickToPicture(left);
        room.clickToPicture(right);
        wait(2.1f);
        // After 2.1 seconds both notes have dropped to y = -0.9, in front at z = -1.
        Assert.True(room.paper1.transform.position == new Vector3(-1, -0.9f, -1) && room.paper2.transform.position == new Vector3(1, -0.9f, -1));
        // Only the right picture's Animator gets a rotate trigger.
        Assert.Equal(new[] { "rotate" }, right.GetComponent<Animator>().triggers);
        room.clickToPaper1();
        room.clickToPaper2();
        wait(0.5f);
        // A first click enlarges the note: paper1 goes to full scale at the origin.
        Assert.True(room.paper1.transform.localScale == Vector3.one && room.paper1.transform.position == Vector3.zero);
        // paper2 is enlarged with both x and y scale negative, so it shows flipped on both axes.
        Assert.True(room.paper2.transform.localScale == new Vector3(-1, -1, 1));
        room.clickToPaper1();
        room.clickToPaper2();
        wait(0.5f);
        // A second click shrinks each note back to 0.4 and returns it to its dropped spot.
        Assert.True(room.paper1.transform.localScale == new Vector3(0.4f, 0.4f, 1) && room.paper2.transform.position == new Vector3(1, -0.9f, -1));
        // One boom for each picture's drop.
        Assert.Equal(2, room.boomAudio.playCount);
    }

    [Fact]
    public void aSecondClickOnAPictureDropsNothing()
    {
        load("Level005", build);
        room.clickToPicture(right);
        wait(2);
        room.clickToPaper2();
        wait(0.5f);
        room.clickToPicture(right);
        wait(2);
        // The enlarged paper2 stays where clickToPaper2 left it, because the second click on the
        // picture drops nothing.
        Assert.True(room.paper2.transform.position == new Vector3(0.27f, -0.86f));
        // Both clicks still send a trigger to the picture's Animator, but the boom plays only
        // once.
        Assert.Equal(2, right.GetComponent<Animator>().triggers.Count);
        Assert.Equal(1, room.boomAudio.playCount);
    }
}

public class Room006Tests : Play
{
    Exit door;
    GameObject rope, grate, toolbox;
    GameObject[] slots, logs;

    void build()
    {
        frameObjects();
        door = exit();
        rope = touchable("rope", -2.5f, 2);
        add<Level006Rope>(rope).clickAudio = add<AudioSource>(rope);
        // The grate's trigger collider lets it rest on whichever slot collider it touches.
        add<BoxCollider2D>(grate = make("reshetka", 0, 0.5f)).isTrigger = true;
        add<AudioSource>(grate);
        add<Level006Reshetka>(grate);
        rope.GetComponent<Level006Rope>().reshetka = grate;
        // Three slots stacked at y 0.3, 1 and 1.7; only the lowest starts active.
        slots = new[] { 0.3f, 1, 1.7f }.Select((y, i) =>
        {
            var slot = make("brevno_collider" + (i + 1), 0, y);
            add<BoxCollider2D>(slot).isTrigger = true;
            slot.SetActive(i == 0);
            return slot;
        }).ToArray();
        add<AudioSource>(toolbox = make("toolbox"));
        // Two logs and a root laid out left to right at y = -3.
        logs = new[] { "brevno1", "brevno2", "koren" }.Select((name, i) =>
        {
            var log = touchable(name, -1.5f + i * 1.5f, -3);
            add<DragListener>(log);
            var script = add<Level006Brevno>(log);
            (script.brevnoCollider1, script.brevnoCollider2, script.brevnoCollider3) = (slots[0], slots[1], slots[2]);
            (script.toolbox, script.clickAudio) = (toolbox, add<AudioSource>(log));
            return log;
        }).ToArray();
    }

    // Drags the log over the slot (the contact the physics gives there) and lets go.
    static void dropOn(GameObject log, GameObject slot)
    {
        press(screen(log));
        Host.setMouse(screen(slot), true);
        Host.frame();
        Host.trigger(log, slot);
        release(screen(slot));
    }

    [Fact]
    public void pullingTheRopeLetsThreeLogsUnderTheGrate()
    {
        load("Level006", build);
        for (int i = 0; i < 3; i++)
        {
            // The grate rests on the current free slot before the rope is pulled.
            Host.trigger(grate, slots[i]); // the grate rests on the free slot
            float y = grate.transform.position.y;
            // A 100 screen-unit pull down the rope; the grate must rise more than half a unit.
            drag(screen(rope), screen(rope) - new Vector2(0, 100), 10);
            Assert.True(grate.transform.position.y > y + 0.5f);
            // The contact ends as the grate lifts, and the log then goes into the slot.
            Host.trigger(grate, slots[i], false);
            dropOn(logs[i], slots[i]);
            wait(1.3f);
            // Each log settles at x = 0 on its slot's height, a little further forward each time:
            // the third log ends at z = -0.2.
            Assert.True(logs[i].transform.position == new Vector3(0, slots[i].transform.position.y, -0.1f * i));
        }
        // After three logs the grate stays at 2.82, to three decimals, and the rope can no longer
        // be pulled.
        Assert.Equal(2.82f, grate.transform.position.y, 3);
        Assert.False(rope.GetComponent<BoxCollider2D>().enabled);
        // The door opens between 0.8 and 1.0 seconds later.
        wait(0.8f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void aLogDroppedElsewhereReturns()
    {
        load("Level006", build);
        drag(screen(logs[0]), screen(new Vector3(2, 0)));
        wait(0.5f);
        // A log dropped away from any slot returns to its start, and the slot stays open.
        Assert.True(logs[0].transform.position == new Vector3(-1.5f, -3) && slots[0].activeSelf);
        // The log can still be dragged: isTouch is set and its collider is on.
        Assert.True(logs[0].GetComponent<DragListener>().isTouch && logs[0].GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void aLogDraggedOverTheSlotAndAwayReturns()
    {
        load("Level006", build);
        press(screen(logs[0]));
        Host.setMouse(screen(slots[0]), true);
        Host.frame();
        // Entering and then leaving the slot before release must not count as a drop.
        Host.trigger(logs[0], slots[0]);
        Host.trigger(logs[0], slots[0], false);
        release(screen(new Vector3(2, 0)));
        wait(0.5f);
        Assert.True(logs[0].transform.position == new Vector3(-1.5f, -3) && slots[0].activeSelf);
    }
}

public class Room007Tests : Play
{
    Exit door;
    Level007Controller room;
    GameObject katana, pol;

    void build()
    {
        frameObjects();
        door = exit();
        var items = make("Items");
        room = add<Level007Controller>(items);
        add<AudioSource>(items);
        room.magicAudio = add<AudioSource>(items);
        var inventory = make("Inventory", 0, -4);
        // An inventory with a single slot, read by both tests.
        add<Inventory>(inventory).getEntity = new[] { add<InventorySlot>(make("slot", -2, -4, inventory)) };
        add<AudioSource>(room.netPart1 = make("net1", 0, 1));
        room.netPart2 = make("net2", 0, 1.5f);
        room.netPart3 = make("net3", 0, 2);
        katana = touchable("katana", 1, 2);
        add<AudioSource>(katana);
        // The katana's Animator starts disabled; the first test expects it on once the katana has
        // fallen.
        add<Animator>(katana).enabled = false;
        // isPickUp starts false, so the first tap leaves the slot empty.
        add<Entity>(katana).isPickUp = false;
        var script = add<Level007Katana>(katana);
        script.swipeAudio = add<AudioSource>(katana);
        script.pol = pol = make("pol", 0, -1);
    }

    [Fact]
    public void fourSwipesDropTheKatanaThatCutsTheNetThreeTimes()
    {
        load("Level007", build);
        tap(katana);
        Assert.Null(GameObject.Find("slot").GetComponent<InventorySlot>().get());
        // Four horizontal swipes of 100 screen units shake the katana loose.
        for (int i = 0; i < 4; i++) drag(screen(katana), screen(katana) + new Vector2(100, 0));
        wait(0.25f);
        Assert.True(!pol.activeSelf && katana.GetComponent<Animator>().enabled);
        tap(katana);
        Assert.Equal(katana, GameObject.Find("Inventory").GetComponent<Inventory>().getActiveEntity());
        for (int i = 0; i < 3; i++)
        {
            // Each cut takes about a second; three cuts use up the katana.
            room.katanaToNet(); // the katana used on the net
            wait(1);
        }
        Assert.False(katana.activeSelf);
        // The door opens between 1.4 and 1.6 seconds after the last cut.
        wait(1.4f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);
        // Every net part ends at y = -4.
        Assert.True(new[] { room.netPart1, room.netPart2, room.netPart3 }.All(p => p.transform.position.y == -4));
    }

    [Fact]
    public void tapsAfterASwipeAreNoSwipes()
    {
        load("Level007", build);
        drag(screen(katana), screen(katana) + new Vector2(100, 0));
        // The taps after one swipe are not counted as swipes, so the floor stays in place.
        for (int i = 0; i < 3; i++) tap(katana);
        wait(0.25f);
        Assert.True(pol.activeSelf);
    }
}

public class Room008Tests : Play
{
    Exit door;
    Level008Listener board;
    GameObject[] tiles;

    void build()
    {
        frameObjects();
        door = exit();
        add<AudioSource>(make("Items"));
        var go = make("minigame");
        board = add<Level008Listener>(go);
        add<AudioSource>(go);
        board.magicAudio = add<AudioSource>(go);
        tiles = Enumerable.Range(1, 9).Select(i =>
        {
            // Tiles 001 to 009 in a 3 by 3 grid one unit apart: i = 5 gives (0, 0).
            var tile = touchable("00" + i, -1 + (i - 1) % 3, -1 + (i - 1) / 3, go);
            add<Animator>(tile);
            add<Level008Obj>(tile).controller = board;
            return tile;
        }).ToArray();
        // The board gets each tile's Level008Obj in the same order as tiles.
        board.arrObj = tiles.Select(t => t.GetComponent<Level008Obj>()).ToArray();
    }

    // The scramble animations leave each tile currentRiotation quarter turns round, and each tap's
    // "go" animation turns it one quarter further: the test sets the rotation as they would.
    int quarters(GameObject tile) => get<int>(tile.GetComponent<Level008Obj>(), "currentRiotation");

    void turn(GameObject tile, int quarter)
    {
        tap(tile);
        // Sets the rotation the go animation would leave: for example quarter 5 gives 5 % 4 * 90 =
        // 90 degrees.
        tile.transform.rotation = Quaternion.Euler(0, 0, quarter % 4 * 90);
    }

    void play(int shortOnLast)
    {
        load("Level008", build);
        // Puts each tile at the rotation its scramble left.
        foreach (var tile in tiles) tile.transform.rotation = Quaternion.Euler(0, 0, quarters(tile) * 90);
        // The short tile goes first, so it is away from 0 while the others are turned.
        foreach (var tile in tiles.Reverse())
        {
            // q + taps = 4, which is 0 quarters mod 4, so a tile at 0 gets four taps, a full turn.
            // tiles[8], which comes first in the reversed order, is left shortOnLast quarters
            // short.
            int q = quarters(tile), taps = 4 - q - (tile == tiles[8] ? shortOnLast : 0);
            for (int i = 1; i <= taps; i++) turn(tile, q + i);
        }
        Assert.False(door.isOpen);
        // Three seconds gives the board time to check after the last turn.
        wait(3);
    }

    [Fact]
    public void everyTileTurnedToZeroOpensTheDoor()
    {
        play(0);
        Assert.True(door.isOpen);
        Assert.True(board.magicAudio.playCount > 0);
        // Once solved, no tile takes taps any more.
        Assert.DoesNotContain(tiles, t => t.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void aTurnedTileKeepsTheDoorShut()
    {
        play(1);
        Assert.False(door.isOpen);
        // A tile left one quarter short means no magic sound and a shut door.
        Assert.Equal(0, board.magicAudio.playCount);
    }
}
