/*
 * Tests for rooms 9, 10, 11 and 19 to 22, built the same way as the earlier rooms: build sets up
 * the objects the controller's fields expect, and the tests drive it through input helpers and
 * controller calls made by hand where the scene wires an event. Where a contact depends on where
 * things end up, the helpers derive it from positions, either by probing colliders with
 * Physics2D.OverlapPointAll or by comparing grid cells, and then raise it with Host.trigger. Each
 * win test checks the door's isOpen after a wait, and each failure test checks that state is
 * unchanged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Room009Tests : Play
{
    Level009Controller controller;
    GameObject[] items, balls;
    GameObject key;

    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level009Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.lukAudio = add<AudioSource>(room);
        controller.doorlock = make("doorlock", 0, 4);
        controller.arrow = make("arrow", 0, -3);
        add<AudioSource>(controller.arrow);
        key = touchable("key");
        add<Entity>(key);
        add<Level009Arrow>(controller.arrow).key = key;
        controller.luk = make("luk", 0, -3);
        controller.hp_power = make("hp_power");
        controller.power = make("power", 0, -0.7f, controller.hp_power);
        // The key, arrow, bow and power gauge all start inactive.
        foreach (var go in new[] { key, controller.arrow, controller.luk, controller.hp_power }) go.SetActive(false);
        balls = controller.arrBalls = new[] { touchable("ball1", -1, 2), touchable("ball2", 1, 2) };
        items = new[] { touchable("stick", -2, -1), touchable("string", 2, -1) };
        foreach (var item in items) add<Entity>(item);
        // Three inventory slots at x -1, 0 and 1.
        add<Inventory>(make("Inventory")).getEntity = Enumerable.Range(0, 3).Select(i => add<InventorySlot>(make("slot", i - 1, -4))).ToArray();
    }

    void pickUp(GameObject item)
    {
        tap(item);
        // addToInventory is called by hand after each tap.
        controller.addToInventory(); // the item's pick-up event in the scene
    }

    // Pressed and released on the ball (the ball's touch events in the scene) with the gauge at the top.
    void shoot(GameObject ball)
    {
        // Press, wait half a second for the gauge to fill, release, then wait 0.7 seconds for the
        // arrow's flight.
        controller.clickToBall(ball);
        wait(0.5f);
        controller.ballTouchUp(ball);
        wait(0.7f);
        // The physics: the arrow's tip, 0.6 above its centre, inside the ball's collider.
        if (Physics2D.OverlapPointAll(controller.arrow.transform.position + Vector3.up * 0.6f).Any(c => c.gameObject == ball)) Host.trigger(controller.arrow, ball);
        wait(0.2f);
    }

    [Fact]
    public void theMergedBowShootsEveryBallAndTheFallenKeyOpensTheDoor()
    {
        load("Level009", build);
        foreach (var item in items) pickUp(item);
        // 2.1 seconds after both items are picked up, the bow and arrow are in place and the items
        // are gone.
        wait(2.1f);
        Assert.True(controller.luk.activeSelf && controller.arrow.activeSelf);
        Assert.All(items, item => Assert.False(item.activeSelf));
        foreach (var ball in balls) shoot(ball);
        Assert.All(balls, ball => Assert.False(ball.activeSelf));
        wait(1.2f);
        // The freed key comes to rest at y = -1.3.
        Assert.Equal(-1.3f, key.transform.position.y, 3);
        tap(key);
        Assert.Equal(key, GameObject.Find("Inventory").GetComponent<Inventory>().getActiveEntity());
        controller.openDoor(); // the key on the lock, as the scene wires it
        wait(1.1f);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void aReleaseBeforeTheBowDoesNothing()
    {
        load("Level009", build);
        pickUp(items[0]);
        wait(2.1f);
        // With only the stick picked up there is no bow, so the shot fires nothing and the ball
        // stays whole and clickable.
        shoot(balls[0]);
        Assert.False(controller.arrow.activeSelf || controller.hp_power.activeSelf);
        Assert.Equal(0, controller.lukAudio.playCount);
        Assert.True(balls[0].activeSelf && balls[0].GetComponent<BoxCollider2D>().enabled);
    }
}

public class Room010Tests : Play
{
    Level010Controller controller;
    GameObject kartina, part1, part2;

    // circlePart2 lies behind Kartina1; the door's places are grey until a part is set.
    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level010Controller>(room);
        add<AudioSource>(room);
        kartina = touchable("Kartina1", 0, 1);
        controller.kartinaBack = touchable("KartinaBack", 0, 1);
        controller.kartinaBack.SetActive(false);
        part1 = touchable("circlePart1", -2, -2);
        part2 = controller.circlePart2 = touchable("circlePart2", 0, 1);
        // z = 0.5 sets the part just behind the picture.
        part2.transform.position = new Vector3(0, 1, 0.5f);
        add<Entity>(part1);
        add<Entity>(part2);
        controller.doorCirclePart1 = touchable("doorCirclePart1", -0.3f, 3);
        controller.doorCirclePart2 = touchable("doorCirclePart2", 0.3f, 3);
        foreach (var part in new[] { controller.doorCirclePart1, controller.doorCirclePart2 })
            part.GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f, 1);
        add<Inventory>(make("Inventory")).getEntity = Enumerable.Range(0, 3).Select(i => add<InventorySlot>(make("slot", i - 1, -4))).ToArray();
    }

    [Fact]
    public void theBackOfKartina1GivesTheSecondPartAndBothPartsOpenTheDoor()
    {
        load("Level010", build);
        tap(part1);
        controller.clickToKartina(kartina); // the picture's click event in the scene
        Assert.True(controller.kartinaBack.activeSelf);
        tap(part2);
        // Part 2 is the active item after it is tapped, so showCircle2 places it.
        controller.showCircle2(); // the active item used on the door's second place
        tap(part1); // selects part 1 in its slot
        // Each part leaves play once placed, and the door opens about 1.1 seconds after the
        // second.
        controller.showCircle();
        Assert.False(part1.activeSelf || part2.activeSelf);
        wait(1.1f);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void onePartAloneDoesNotOpen()
    {
        load("Level010", build);
        tap(part1);
        controller.showCircle();
        wait(2);
        // The placed part's place turns white, but the door stays shut.
        Assert.Equal(Color.white, controller.doorCirclePart1.GetComponent<SpriteRenderer>().color);
        Assert.False(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }
}

public class Room011Tests : Play
{
    Level011Collider end;
    Level011Controller controller;
    GameObject red, blue;

    GameObject wire(string name, float x, float y)
    {
        var go = touchable(name, x, y);
        // Each wire gets a LineObject child 0.5 above it, the point the dragged line attaches to.
        make("LineObject", x, y + 0.5f, go);
        return go;
    }

    // The dragged end of the red wire; the scene sets that wire as the controller's active line.
    void build()
    {
        frameObjects();
        controller = add<Level011Controller>(make("Items"));
        controller.activeLine = make("red_1", 0, -2);
        add<Level011LineObject>(make("LineObject", 0, -2, controller.activeLine));
        var go = touchable("end", 0, -2);
        add<DragListener>(go);
        end = add<Level011Collider>(go);
        // Set to the name of the active line, red_1.
        end.tapObj = "red_1";
        red = wire("red_2", 1.5f, 2);
        blue = wire("blue_2", -1.5f, 2);
    }

    void lead(GameObject to)
    {
        drag(screen(end.gameObject), screen(to));
        // The physics: what the end now lies on.
        foreach (var c in Physics2D.OverlapPointAll(end.transform.position).Where(c => c.gameObject != end.gameObject)) Host.trigger(end.gameObject, c.gameObject);
    }

    [Fact]
    public void theEndOnAMatchingWireFlagsItTrue()
    {
        load("Level011", build);
        lead(red);
        Assert.True(end.isCollisedWithTrueProvod);
        Assert.False(end.isCollisedWithBadProvod);
        Assert.Equal(red, controller.collisedObj);
        // The active line's press position snaps to the matched wire's LineObject.
        Assert.Equal(red.transform.Find("LineObject").position, controller.activeLine.transform.Find("LineObject").GetComponent<Level011LineObject>().nowPressPosition);
    }

    [Fact]
    public void aWrongColourFlagsBad()
    {
        load("Level011", build);
        lead(blue);
        Assert.True(end.isCollisedWithBadProvod);
        Assert.False(end.isCollisedWithTrueProvod);
    }
}

public class Room019Tests : Play
{
    Level019Controller controller;
    GameObject[] stones;
    GameObject dog, cat;

    // Three stones 0.68 apart; the dog (mirrored) left, the cat right, the middle stone free.
    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level019Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.clickAudio = add<AudioSource>(room);
        controller.collider = touchable("collider");
        controller.collider.transform.position = new Vector3(0, 0, -1);
        controller.collider.transform.localScale = new Vector3(6, 10, 1);
        controller.collider.SetActive(false);
        // Stones are 0.68 apart, matching the animals' x.
        stones = controller.arrStones = new[] { -0.68f, 0, 0.68f }.Select(x => make("stone", x, -1)).ToArray();
        foreach (var stone in stones)
        {
            add<Level019Stone>(stone);
            add<BoxCollider2D>(stone).size = new Vector2(0.6f, 0.4f);
        }
        dog = touchable("dog1", -0.68f, -0.6f);
        // The negative x scale mirrors the dog.
        dog.transform.localScale = new Vector3(-0.6f, 0.6f, 1);
        cat = touchable("cat1", 0.68f, -0.6f);
        cat.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        controller.arrAnimals = new[] { dog, cat };
        foreach (var animal in controller.arrAnimals) add<Level019Animals>(animal);
    }

    void start()
    {
        load("Level019", build);
        // The physics at the start: each animal stands on its stone.
        Host.trigger(dog, stones[0]);
        Host.trigger(cat, stones[2]);
    }

    // The physics: the animal leaves its stone as it rises and enters the stone it lands on.
    void jump(GameObject animal, GameObject from, GameObject to)
    {
        tap(animal);
        Host.trigger(animal, from, false);
        // An animal stands 0.4 above its stone.
        Vector3 on = to.transform.position + Vector3.up * 0.4f;
        // Up to 40 frames for the jump to land; the contact is raised only if the animal actually
        // reached the stone.
        for (int i = 0; i < 40 && animal.transform.position != on; i++) Host.frame();
        if (animal.transform.position == on) Host.trigger(animal, to);
        wait(0.1f);
    }

    [Fact]
    public void theCatOnTheLeftAndTheDogOnTheRightOpenTheDoor()
    {
        start();
        // Three jumps: the dog to the middle, the cat to the left and the dog to the right, which
        // swaps the two.
        jump(dog, stones[0], stones[1]);
        jump(cat, stones[2], stones[0]);
        jump(dog, stones[1], stones[2]);
        // The magic sound plays once on success; the door opens within 3.6 seconds.
        Assert.Equal(1, controller.magicAudio.playCount);
        wait(3.6f);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void theDogOnTheWrongSideFailsTheCheck()
    {
        start();
        jump(dog, stones[0], stones[1]);
        jump(cat, stones[2], stones[0]);
        // The cat did land on the left stone; only the animals' arrangement fails.
        Assert.Equal(-0.68f, cat.transform.position.x, 3);
        Assert.Equal(0, controller.magicAudio.playCount);
        // The controller's full-screen collider stays off.
        Assert.False(controller.collider.activeSelf);
        wait(4);
        Assert.False(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }
}

public class Room020Tests : Play
{
    Level020Controller controller;
    GameObject[] pictures;

    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level020Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.clickAudio = add<AudioSource>(room);
        controller.swipeAudio = add<AudioSource>(room);
        controller.image = make("image", 0, 3);
        // Four colours; each picture's right one is its own index.
        controller.arrColors.AddRange(new[] { Color.red, Color.green, Color.blue, Color.yellow });
        pictures = controller.arrImages = Enumerable.Range(0, 3).Select(i => touchable("picture", i * 1.5f - 1.5f, 0)).ToArray();
        for (int i = 0; i < 3; i++) add<Level020Image>(pictures[i]).trueColorIndex = i;
    }

    // Taps the picture at least once, looking after each tap, until it shows that colour.
    void tapTo(int i, int colour)
    {
        // At least one tap and at most eight, stopping as soon as the colour matches.
        for (int n = 0; n == 0 || n < 8 && pictures[i].GetComponent<SpriteRenderer>().color != controller.arrColors[colour]; n++)
        {
            tap(pictures[i]);
            wait(0.6f);
        }
    }

    [Fact]
    public void everyPictureTappedToItsColourOpensTheDoor()
    {
        load("Level020", build);
        for (int i = 0; i < 3; i++) tapTo(i, i);
        wait(2.5f);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
        Assert.All(pictures, p => Assert.False(p.GetComponent<BoxCollider2D>().enabled));
    }

    [Fact]
    public void oneWrongColourKeepsItShut()
    {
        load("Level020", build);
        // Quick taps bring the last picture to colour 1 before any check runs, so it is never
        // right while the others are.
        for (int n = (5 - get<int>(pictures[2].GetComponent<Level020Image>(), "colorIndex")) % 4; n > 0; n--) tap(pictures[2]);
        tapTo(0, 0);
        tapTo(1, 1);
        tap(pictures[2]); // onto its colour and at once past it
        tap(pictures[2]);
        wait(3);
        Assert.False(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
        // The wrong picture is still clickable, since the room was never solved.
        Assert.True(pictures[2].GetComponent<BoxCollider2D>().enabled);
    }
}

public class Room021Tests : Play
{
    Level021Controller controller;
    GameObject block, wall;
    GameObject[] balls, holes;

    // Cells of 0.76: the block at 0,0, a ball right of it and one above that ball, each with a hole
    // behind it; a wall on the left.
    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level021Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.swipeAudio = add<AudioSource>(room);
        controller.bigCollider = make("bigCollider");
        block = controller.mainBlock = make("mainBlock", 0, 0, room);
        add<BoxCollider2D>(block);
        add<Level021MainBlock>(block);
        controller.mainBlockCollider = make("mainBlockCollider", 0, 0, block);
        add<BoxCollider2D>(controller.mainBlockCollider);
        // The balls are at cells (1, 0) and (1, 1), the holes at (2, 0) and (1, 2), and the wall
        // at (-1, 0).
        balls = controller.arrBalls = new[] { cell("ball1", 1, 0), cell("ball2", 1, 1) };
        foreach (var ball in balls) add<Level021Ball>(ball);
        holes = new[] { cell("lunka1", 2, 0), cell("lunka2", 1, 2) };
        wall = cell("blue_cell", -1, 0);
    }

    GameObject cell(string name, int x, int y)
    {
        // Positions are in 0.76-unit cells, local to Items.
        var go = make(name, x * 0.76f, y * 0.76f, GameObject.Find("Items"));
        add<BoxCollider2D>(go);
        return go;
    }

    // The scene's swipe event; the probe, moved two cells ahead, is a collider of the block's body,
    // so the block gets the contacts of what lies on those two cells.
    void swipe(Action swipeTo, Vector3 dir)
    {
        swipeTo();
        Host.frame();
        Vector3 at = block.transform.localPosition;
        foreach (var go in balls.Append(wall))
            if (go.transform.localPosition == at + dir * 0.76f || go.transform.localPosition == at + dir * 1.52f) Host.trigger(block, go);
    }

    void sink(GameObject ball, GameObject hole)
    {
        // Up to 20 frames for the ball to reach its hole; it sinks only if it got there.
        for (int i = 0; i < 20 && ball.transform.localPosition != hole.transform.localPosition; i++) Host.frame();
        if (ball.transform.localPosition == hole.transform.localPosition) Host.trigger(ball, hole);
    }

    [Fact]
    public void twoPushesSinkBothBallsAndOpenTheDoor()
    {
        load("Level021", build);
        // Swiping right pushes ball1 from (1, 0) into the hole at (2, 0).
        swipe(controller.swipeRight, new Vector3(1, 0, 0));
        sink(balls[0], holes[0]);
        wait(0.3f);
        // Swiping up pushes ball2 into the hole at (1, 2); the door is checked 3.2 seconds later.
        swipe(controller.swipeTop, Vector3.up);
        sink(balls[1], holes[1]);
        wait(3.2f);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void aWallStopsTheBlock()
    {
        load("Level021", build);
        swipe(controller.swipeLeft, new Vector3(-1, 0, 0));
        wait(0.5f);
        // Against the wall the block stays at the origin, no swipe sound plays, and bigCollider
        // stays active.
        Assert.Equal(Vector3.zero, block.transform.localPosition);
        Assert.Equal(0, controller.swipeAudio.playCount);
        Assert.True(controller.bigCollider.activeSelf);
    }
}

public class Room022Tests : Play
{
    Level022Contoller controller;
    GameObject main, button;

    // Cells of 0.68: the main block at 0,0, a block right of it, the "exit" zone behind that.
    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level022Contoller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.swipeAudio = add<AudioSource>(room);
        main = controller.mainBlock = touchable("ButtonMain", 0, 0, room);
        button = touchable("Button1", 0.68f, 0, room);
        controller.arrBlocks = new[] { main, button };
        foreach (var block in controller.arrBlocks)
        {
            block.transform.localScale = new Vector3(0.68f, 0.68f, 1);
            add<Level022Button>(block);
        }
        // The exit zone sits two cells to the right, at 1.36.
        touchable("exit", 1.36f, 0, room).transform.localScale = new Vector3(0.68f, 0.68f, 1);
    }

    // The scene's swipe event on a block; the physics: its collider, shifted half a cell, enters
    // what stands in the next cell and leaves it when put back.
    void slide(Action<GameObject> swipeTo, GameObject block, Vector3 dir)
    {
        swipeTo(block);
        Host.frame();
        // Collects everything half a cell ahead of the block, that is, in the next cell.
        var hits = Physics2D.OverlapPointAll(block.transform.position + dir * 0.5f).Select(c => c.gameObject).Where(go => go != block).ToArray();
        foreach (var go in hits) Host.trigger(block, go);
        // The contact lasts 0.3 seconds and is then ended, as it would be if the block were put
        // back.
        wait(0.3f);
        foreach (var go in hits) Host.trigger(block, go, false);
    }

    [Fact]
    public void theMainBlockSlidToTheExitOpensTheDoor()
    {
        load("Level022", build);
        // Button1 is moved up first to clear the row; two slides right then bring the main block
        // to the exit.
        slide(controller.swipeTop, button, Vector3.up);
        slide(controller.swipeRight, main, new Vector3(1, 0, 0));
        slide(controller.swipeRight, main, new Vector3(1, 0, 0));
        // The magic sound plays once, and the door is open within 3 seconds.
        Assert.Equal(1, controller.magicAudio.playCount);
        wait(3);
        Assert.True(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void aBlockedSlideStays()
    {
        load("Level022", build);
        slide(controller.swipeRight, main, new Vector3(1, 0, 0));
        // With Button1 still in the way, the main block does not move and no swipe sound plays.
        Assert.Equal(Vector3.zero, main.transform.position);
        Assert.Equal(0, controller.swipeAudio.playCount);
    }
}
