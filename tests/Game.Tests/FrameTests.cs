using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using S = ProgressManager.LevelState.state;

// The game's frame, jobs 1-13 of ../shared/JOBS.md: scenes as they would hold the frame's scripts.
public abstract class FramePlay : Play
{
    /// <summary>
    /// Name of the active scene. Navigation tests read it after a tap to see where the click led.
    /// </summary>
    protected static string scene => SceneManager.GetActiveScene().name;
    protected static ProgressManager progress => ProgressManager.Instance;

    /// <summary>Loads a scene holding the frame objects and what build adds.</summary>
    protected static void open(string name, Action build) => load(name, () => { frameObjects(); build(); });

    /// <summary>A touchable object with the script T.</summary>
    protected static T with<T>(string name, float x, float y, GameObject parent = null) where T : Component =>
        add<T>(touchable(name, x, y, parent));

    /// <summary>"ButtonMenu" (3D BoxCollider) with Settings and its hidden menu.</summary>
    protected static Settings menuButton()
    {
        // The menu button sits at (2, 4) and carries a 3D BoxCollider, not the 2D one that
        // touchable gives. The escape test switches this collider on and off to gate the game
        // menu.
        var go = make("ButtonMenu", 2, 4);
        add<BoxCollider>(go);
        var settings = add<Settings>(go);
        settings.menu = make("Menu");
        // The menu starts hidden, so the later asserts that a tap or Escape made it active
        // actually prove a change.
        settings.menu.SetActive(false);
        return settings;
    }
}

public class StartTests : Play
{
    [Fact]
    public void theExampleLoadsTheMainMenuAndContinueOpensLevelOne()
    {
        // Console output is redirected so the Example program's printed lines can be compared. The
        // finally block restores the real writer even if the entry point throws, so later tests do
        // not write into this buffer.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Assembly.Load("Example").EntryPoint.Invoke(null, null); }
        finally { Console.SetOut(console); }
        // RemoveEmptyEntries drops the empty piece left after the final newline, leaving exactly
        // the three printed lines.
        Assert.Equal(new[] { "Scene loaded: MainMenu", "Level 1 state: Available", "Continue pressed, scene now: Level001" },
            output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }
}

public class ContinueTests : FramePlay
{
    GameObject button;

    void menu() => open("MainMenu", () => button = with<ButtonContinue>("ButtonContinue", 0, 0).gameObject);

    [Fact]
    public void aNewSaveMakesLevelOneAvailableAndAClickOpensTheLastLevel()
    {
        menu();
        Assert.Equal((int)S.Available, progress.getLevelState(1));
        // The last level is set after the menu has loaded. Continue then opens it, with the scene
        // name zero-padded to three digits: 12 gives "Level012".
        progress.setLastLevel(12);
        tap(button);
        Assert.Equal("Level012", scene);
    }

    // Every level passed (last level 77, as the door of level 76 saves it) but those named.
    void pastTheLastLevel(params int[] available)
    {
        menu();
        // Levels 1 to 76 are written, and 76 is the final level (its door leads to the main menu).
        // That makes last level 77 point past the end.
        for (int i = 1; i <= 76; i++) progress.setLevelState(i, available.Contains(i) ? S.Available : S.Passed);
        progress.setLastLevel(77);
        tap(button);
    }

    [Fact]
    public void pastTheLastLevelAClickOpensTheFirstAvailableLevel()
    {
        // The arguments come as 40, 30, but Level030 is expected. The lowest-numbered available
        // level wins, not the first one named.
        pastTheLastLevel(40, 30);
        Assert.Equal("Level030", scene);
    }

    [Fact]
    public void pastTheLastLevelWithNoneAvailableAClickOpensTheOneBeforeTheLast()
    {
        // With every level passed, Continue falls back to level 76, the one before the saved 77.
        pastTheLastLevel();
        Assert.Equal("Level076", scene);
    }
}

public class LevelSelectTests : FramePlay
{
    Stage stage;
    LevelButton[] buttons;

    // The scene numbers the stage (setStageNumber); levels 4 passed, 5 open, 6 locked.
    void stageTwo()
    {
        open("Stages", () =>
        {
            stage = add<Stage>(make("Stage"));
            // Three buttons at x = -2, 0 and 2 (i * 2 - 2 for i = 0, 1, 2), so taps land on
            // separate colliders.
            buttons = stage.arrButtons = Enumerable.Range(0, 3).Select(i =>
            {
                var button = with<LevelButton>("LevelButton", i * 2 - 2, 0, stage.gameObject);
                button.label = add<TextMeshPro>(button.gameObject);
                // State objects are ordered locked, open, passed. The test reads their activeSelf
                // values in this order.
                button.arrStates = new[] { make("locked", 0, 0, button.gameObject), make("open", 0, 0, button.gameObject), make("passed", 0, 0, button.gameObject) };
                return button;
            }).ToArray();
        });
        // States are saved before setStageNumber, so the buttons pick up these states when the
        // stage numbers them.
        progress.setLevelState(4, S.Passed);
        progress.setLevelState(5, S.Available);
        stage.setStageNumber(2);
    }

    [Fact]
    public void aStageNumbersItsButtonsAndAButtonOpensItsLevel()
    {
        stageTwo();
        // With three buttons, stage two shows levels 4, 5 and 6.
        Assert.Equal(new[] { "4", "5", "6" }, buttons.Select(b => b.label.text));
        // One digit per state object (locked, open, passed): level 4 passed gives "001", level 5
        // open gives "010", level 6 locked gives "100".
        Assert.Equal(new[] { "001", "010", "100" }, buttons.Select(b => string.Concat(b.arrStates.Select(s => s.activeSelf ? 1 : 0))));
        tap(buttons[1].gameObject);
        Assert.Equal("Level005", scene);
    }

    [Fact]
    public void aLockedLevelDoesNotOpen()
    {
        stageTwo();
        tap(buttons[2].gameObject);
        // Level 6 is locked, so the tap leaves the level-select scene in place.
        Assert.Equal("Stages", scene);
    }
}

public class SceneButtonTests : FramePlay
{
    /// <summary>
    /// Escape is held for one frame and released on the next. The press is seen once, and the key
    /// is up again before the test goes on.
    /// </summary>
    static void escape()
    {
        Host.setKey(KeyCode.Escape, true);
        Host.frame();
        Host.setKey(KeyCode.Escape, false);
        Host.frame();
    }

    [Fact]
    public void openSceneOpensItsSceneAndBackAndEscapeOpenTheMainMenu()
    {
        // Only registered here, not loaded. The taps below load them. Each builder calls
        // frameObjects itself, because every scene needs the managers and the touch camera.
        Host.registerScene("Stages", () => { frameObjects(); with<ButtonBack>("back", 0, 0); });
        Host.registerScene("Level003", () => { frameObjects(); add<ButtonBackGoMenu>(make("back")); });
        open("MainMenu", () => with<OpenScene>("stages", 0, 0).scene_name = "Stages");
        tap(GameObject.Find("stages"));
        Assert.Equal("Stages", scene);
        tap(GameObject.Find("back"));
        Assert.Equal("MainMenu", scene);
        // Switches scene directly, as a level button does. The frame after it lets the switch take
        // effect before Escape is pressed.
        Application.Instance.changeScene("Level003"); // as a level button does
        Host.frame();
        escape();
        Assert.Equal("MainMenu", scene);
    }

    [Fact]
    public void escapeOpensTheGameMenuOnlyWhileTheMenuButtonsColliderIsOn()
    {
        Settings settings = null;
        open("Level003", () => { settings = menuButton(); add<ButtonBackShowGameMenu>(make("back")); });
        // With the menu button's collider off, Escape must leave the menu hidden. With it on,
        // Escape shows the menu and sets timeScale to 0, which pauses the game.
        settings.GetComponent<BoxCollider>().enabled = false;
        escape();
        Assert.False(settings.menu.activeSelf);
        settings.GetComponent<BoxCollider>().enabled = true;
        escape();
        Assert.True(settings.menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }
}

public class GameMenuTests : FramePlay
{
    /// <summary>
    /// Counts how often the Level005 builder runs, which is how many times the level has been
    /// loaded.
    /// </summary>
    int builds;

    // The restart button sits in the game menu; its click plays "clickAudio2".
    void restartLevel005(S state)
    {
        Settings settings = null;
        GameObject restart = null;
        open("Level005", () =>
        {
            builds++;
            exit();
            settings = menuButton();
            // The restart click is checked through this AudioSource, found by its name
            // "clickAudio2".
            add<AudioSource>(make("clickAudio2"));
            restart = with<RestartLevel>("restart", 0, 0, settings.menu).gameObject;
        });
        // The state is written after loading, so the restart decision sees it.
        progress.setLevelState(5, state);
        tap(settings.gameObject);
        Assert.True(settings.menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        tap(restart);
        Assert.False(settings.menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, GameObject.Find("clickAudio2").GetComponent<AudioSource>().playCount);
        // After 0.44 s the reload has not happened yet (builds is still 1). The next 0.1 s brings
        // the total to 0.54 s, past the half-second delay.
        wait(0.44f);
        Assert.Equal(1, builds);
        wait(0.1f);
    }

    [Fact]
    public void theMenuPausesAndRestartResumesAndReloadsTheLevelHalfASecondLater()
    {
        restartLevel005(S.Available);
        // Level 5 is available, so the delayed restart rebuilt the scene: builds went from 1 to 2.
        Assert.Equal(2, builds);
        Assert.Equal("Level005", scene);
    }

    [Fact]
    public void restartFallsBackToTheMainMenuWhenTheLevelCannotLoad()
    {
        restartLevel005(S.Unavailable);
        // Level 5 is marked unavailable, so the restart goes to the main menu instead of
        // reloading.
        Assert.Equal("MainMenu", scene);
    }

    [Fact]
    public void aRoomLeftFromTheMenuAndContinuedIsNotPaused()
    {
        Settings settings = null;
        GameObject back = null;
        Exit door = null;
        // The main menu gets a Continue button, so the player can leave Level001 from the paused
        // menu and come back.
        Host.registerScene("MainMenu", () => { frameObjects(); with<ButtonContinue>("ButtonContinue", 0, 0); });
        open("Level001", () =>
        {
            door = exit();
            settings = menuButton();
            back = with<ButtonBack>("back", 0, 0, settings.menu).gameObject;
        });
        // The menu tap pauses the game (timeScale 0), and Back leaves while paused. If the pause
        // carried over into the reloaded room, the door's half-second delay would never run out
        // within 0.6 s.
        tap(settings.gameObject);
        tap(back);
        tap(GameObject.Find("ButtonContinue"));
        Assert.Equal("Level001", scene);
        door.openDelayed_05();
        wait(0.6f);
        Assert.True(door.isOpen);
    }
}

public class DoorTests : FramePlay
{
    Exit door;
    ExitEvents events;

    void room(string name) => open(name, () =>
    {
        door = exit();
        // ExitEvents is wired to this room's door. The test drives the door through it.
        events = add<ExitEvents>(make("ExitEvents"));
        events.exit = door;
    });

    [Fact]
    public void theDoorOpensNowOrAfterItsDelayAndTouchedPassesTheLevel()
    {
        room("Level005");
        // Enabling touch alone does not leave the room: a tap on the shut door keeps the scene at
        // Level005.
        events.touchableEnable();
        tap(door.gameObject);
        Assert.Equal("Level005", scene);
        foreach (var (openDoor, delay) in new (Action, float)[] { (door.openDelayed_05, 0.5f), (door.openDelayed_1, 1), (door.openDelayed_2, 2) })
        {
            door.isOpen = false; // shut again for the next delay
            openDoor();
            // Each delay is checked 0.04 s early and 0.02 s late. For the 0.5 s delay: shut at
            // 0.46 s, open at 0.52 s.
            wait(delay - 0.04f);
            Assert.False(door.isOpen);
            wait(0.06f);
            Assert.True(door.isOpen);
        }
        // touchableDisable turns off the door's 2D collider.
        events.touchableDisable();
        Assert.False(door.GetComponent<Collider2D>().enabled);
        // open makes the door touchable again, since the tap right after it leaves the room even
        // though the collider was just disabled.
        events.open();
        tap(door.gameObject);
        Assert.Equal("Level006", scene);
        // Passing level 5 marks it passed, makes level 6 available and saves 6 as the last level.
        Assert.Equal(new[] { (int)S.Passed, (int)S.Available, 6 }, new[] { progress.getLevelState(5), progress.getLevelState(6), progress.getLastLevel() });
    }

    [Fact]
    public void theDoorOfTheLastLevelOpensTheMainMenu()
    {
        room("Level076");
        events.open();
        tap(door.gameObject);
        Assert.Equal("MainMenu", scene);
        // The final level's door leads to the main menu, and level 76 is still saved as passed.
        Assert.Equal((int)S.Passed, progress.getLevelState(76));
    }
}

public class InventoryTests : FramePlay
{
    /// <summary>
    /// Records the item used on it, received through the OnItemTouch message.
    /// </summary>
    class Lock : MonoBehaviour
    {
        public GameObject item;
        void OnItemTouch(GameObject go) => item = go;
    }

    Inventory inventory;
    GameObject key, rope, lockObject;

    // Items are drawn over the room; dragged, they follow the finger.
    GameObject item(string name, float x, GameObject room)
    {
        var go = with<Entity>(name, x, 0, room).gameObject;
        add<InteractionItem>(go);
        add<DragListener>(go);
        go.GetComponent<SpriteRenderer>().sortingOrder = 1;
        return go;
    }

    void room() => open("Level007", () =>
    {
        var bar = make("Inventory", 0, -4);
        inventory = add<Inventory>(bar);
        // Two slots, at x = -1 and x = 1 in the bar at y = -4. Slot order decides which free slot
        // an item takes first.
        inventory.getEntity = new[] { add<InventorySlot>(make("slot", -1, -4, bar)), add<InventorySlot>(make("slot", 1, -4, bar)) };
        var items = make("Items");
        key = item("key", -2, items);
        rope = item("rope", 2, items);
        // The lock sits at (0, 2), away from both items and the slots, so a drag onto it hits only
        // the lock.
        lockObject = with<Lock>("lock", 0, 2, items).gameObject;
    });

    [Fact]
    public void aTappedItemTakesTheFirstFreeSlotAndTheActiveOneIsPutBackOrRemoved()
    {
        room();
        // Key then rope fill slots 0 and 1, and the item tapped last becomes the active one.
        tap(key);
        tap(rope);
        Assert.Equal(new[] { key, rope }, inventory.getEntity.Select(s => s.get()));
        Assert.Equal(rope, inventory.getActiveEntity());
        tap(key);
        Assert.Equal(key, inventory.getActiveEntity());
        // Placing the active key empties slot 0. The key returns, active, under "Items" at the
        // shelf position (3, 1, 0).
        var shelf = add<EntityPutInPosition>(make("shelf"));
        shelf.position = new Vector3(3, 1, 0);
        shelf.execute();
        Assert.Null(inventory.getEntity[0].get());
        Assert.True(key.activeSelf && key.transform.parent.name == "Items" && key.transform.position == shelf.position);
        // Tapping the placed key again puts it back into slot 0, the first free slot.
        tap(key);
        Assert.Equal(key, inventory.getEntity[0].get());
        tap(rope);
        // Removing the active rope clears slot 1, deactivates the rope and leaves no active item.
        inventory.removeActiveEntity();
        Assert.Null(inventory.getEntity[1].get());
        Assert.False(rope.activeSelf);
        Assert.Null(inventory.getActiveEntity());
    }

    [Fact]
    public void anItemDraggedOntoAnObjectIsUsedOnIt()
    {
        room();
        tap(key);
        // The key is dragged from its own screen point onto the lock's, and the lock records the
        // key as the item used on it.
        drag(screen(key), screen(lockObject));
        Assert.Equal(key, lockObject.GetComponent<Lock>().item);
    }
}

public class TouchTests : FramePlay
{
    [Fact]
    public void aDragMovesItsObjectWhileIsTouchAndEveryDropRunsItsEvents()
    {
        DragListener log = null;
        Animator animator = null;
        open("Level006", () =>
        {
            log = with<DragListener>("log", 0, 0);
            var trigger = add<AnimatorSetTrigger>(make("gate"));
            animator = trigger.animator = add<Animator>(trigger.gameObject);
            trigger.trigger = "drop";
            // Every drop calls setTrigger on the gate, which adds "drop" to its animator's
            // triggers.
            log.events.Add(new EventDelegate(trigger, "setTrigger"));
        });
        drag(screen(log.gameObject), screen(new Vector3(2, 1, 0)));
        Assert.True(log.transform.position == new Vector3(2, 1, 0));
        // With isTouch off, the second drag leaves the object at (2, 1, 0). The drop still fires
        // its event, so two triggers are recorded.
        log.isTouch = false;
        drag(screen(log.gameObject), screen(new Vector3(-2, -1, 0)));
        Assert.True(log.transform.position == new Vector3(2, 1, 0));
        Assert.Equal(2, animator.triggers.Count);
    }

    [Fact]
    public void aBlockerInFrontTakesTheTouch()
    {
        GameObject link = null, blocker = null;
        open("Level008", () =>
        {
            link = with<OpenUrlOnClick>("link", 0, 0).gameObject;
            blocker = touchable("blocker");
            // At z = -1 the blocker is nearer the camera (z = -10) than the link at 0. After that,
            // at the same depth, a higher sortingOrder keeps it in front, so neither tap opens a
            // URL.
            blocker.transform.position = new Vector3(0, 0, -1);
        });
        tap(link);
        blocker.transform.position = Vector3.zero;
        blocker.GetComponent<SpriteRenderer>().sortingOrder = 1;
        tap(link);
        Assert.Empty(Host.urls);
        blocker.GetComponent<Collider2D>().enabled = false;
        // Only with the blocker's collider off does the link get the tap, giving exactly one URL.
        tap(link);
        Assert.Single(Host.urls);
    }
}

public class TiltTests : FramePlay
{
    Rigidbody2D[] bodies;
    HelpPhoneTilt hint;

    // Three balls, power 2: both axes, x disabled, y disabled.
    void room() => open("Level031", () =>
    {
        // Each ball is (isX, isY): both axes, x off, y off.
        bodies = new[] { (true, true), (false, true), (true, false) }.Select(axes =>
        {
            var ball = add<AccelerometerListener>(make("ball"));
            (ball.isX, ball.isY, ball.power) = (axes.Item1, axes.Item2, 2);
            return ball.GetComponent<Rigidbody2D>();
        }).ToArray();
        hint = add<HelpPhoneTilt>(make("help"));
    });

    Vector2[] push()
    {
        // Forces are cleared and one frame is run, so each force holds only that frame's push.
        foreach (var body in bodies) body.force = Vector2.zero;
        Host.frame();
        return bodies.Select(b => b.force).ToArray();
    }

    [Fact]
    public void arrowKeysOnADesktopPushTheBodiesAlongTheirAxes()
    {
        room();
        Host.setKey(KeyCode.LeftArrow, true);
        Host.setKey(KeyCode.UpArrow, true);
        // Left plus Up with power 2 gives (-2, 2). Zeroing x gives (0, 2), and zeroing y gives
        // (-2, 0).
        Assert.Equal(new[] { new Vector2(-2, 2), new Vector2(0, 2), new Vector2(-2, 0) }, push());
    }

    [Fact]
    public void accelerationOnAPhonePushesTheBodiesAlongTheirAxesAndTheHintShowsAndHides()
    {
        // Platform and acceleration are set before the room loads. On Android the acceleration
        // (0.5, -0.25) times power 2 gives (1, -0.5), and the held left arrow has no effect.
        Host.setPlatform(RuntimePlatform.Android);
        Host.setAcceleration(new Vector3(0.5f, -0.25f, -1));
        room();
        Host.setKey(KeyCode.LeftArrow, true);
        Assert.Equal(new[] { new Vector2(1, -0.5f), new Vector2(0, -0.5f), new Vector2(1, 0) }, push());
        hint.hide();
        Assert.False(hint.gameObject.activeSelf);
        hint.show();
        Assert.True(hint.gameObject.activeSelf);
    }
}

public class AdsTests : FramePlay
{
    [Fact]
    public void anInterstitialIsAskedForAtStartTheBannerHidesAndTheGameQuits()
    {
        // The static request counter is zeroed, so the 1 asserted below counts only this scene's
        // start.
        Ads.InterstitialAd.requests = 0;
        GameObject banner = null;
        HideAdsBanner hide = null;
        ExitGameWithoutAds quit = null;
        open("MainMenu", () =>
        {
            add<ShowAdmobAds>(make("ads"));
            banner = make("banner");
            hide = with<HideAdsBanner>("noAds", -2, 0);
            hide.hidenObject = banner;
            quit = with<ExitGameWithoutAds>("quit", 2, 0);
        });
        Assert.Equal(1, Ads.InterstitialAd.requests);
        tap(hide.gameObject);
        Assert.False(banner.activeSelf);
        Assert.False(Host.quit);
        tap(quit.gameObject);
        Assert.True(Host.quit);
    }
}

public class RateTests : FramePlay
{
    GameObject banner;
    RateUs rate;

    // Each scene's own ProgressManager holds that scene's rate banner.
    void room(string name) => open(name, () =>
    {
        banner = make("RateBanner");
        // The ProgressManager taken from this list gets this scene's banner.
        Object.FindObjectsOfType<ProgressManager>().Last().rateBanner = banner;
        rate = add<RateUs>(make("buttons", 0, 0, banner));
    });

    [Fact]
    public void rateIsStoredAndHidesTheBannerHereAndInLaterScenes()
    {
        room("MainMenu");
        rate.clickRateInMainMenu();
        // Rating stores 1 under "rate", and the banner stays hidden in the next scene too.
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.False(banner.activeSelf);
        room("Level001");
        Assert.False(banner.activeSelf);
    }

    [Fact]
    public void laterHidesTheBannerInGameAndQuitsFromTheMainMenu()
    {
        room("MainMenu");
        room("Level001");
        // Later during play only hides the banner. Later in the main menu also quits, and "rate"
        // stays 0.
        rate.clickLaterInGame();
        Assert.False(banner.activeSelf);
        Assert.False(Host.quit);
        room("MainMenu");
        rate.clickLaterInMainMenu();
        Assert.False(banner.activeSelf);
        Assert.True(Host.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
    }
}

public class LinkTests : FramePlay
{
    [Fact]
    public void linksOpenTheirUrlOnClickAndOnTouchDown()
    {
        OpenUrlOnClick click = null;
        OpenUrlOnTouchDown down = null;
        open("MainMenu", () =>
        {
            (click = with<OpenUrlOnClick>("site", -2, 0)).url = "site";
            (down = with<OpenUrlOnTouchDown>("more", 2, 0)).url = "more";
        });
        tap(click.gameObject);
        // The touch-down link opens on press alone, with no release.
        press(screen(down.gameObject));
        Assert.Equal(new[] { "site", "more" }, Host.urls);
    }

    [Fact]
    public void theStoreLinkFollowsThePlatform()
    {
        OpenUrlOnClickForAnyPlatform store = null;
        open("MainMenu", () =>
        {
            store = with<OpenUrlOnClickForAnyPlatform>("store", 0, 0);
            (store.iOsUrl, store.androidUrl) = ("appStore", "playStore");
        });
        foreach (var platform in new[] { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android, RuntimePlatform.WindowsPlayer })
        {
            Host.setPlatform(platform);
            tap(store.gameObject);
        }
        // iPhone gets the App Store URL. Android and Windows both get the Android URL, so any
        // platform other than iPhone uses it.
        Assert.Equal(new[] { "appStore", "playStore", "playStore" }, Host.urls);
    }
}

public class MotionTests : FramePlay
{
    [Fact]
    public void helpersTriggerSpinTurnMoveAndSetEveryCamerasAspect()
    {
        AnimatorSetTrigger trigger = null;
        TweenContinuousRotation fan = null;
        RotateObject rotator = null;
        GameObject wheel = null;
        open("Level013", () =>
        {
            trigger = add<AnimatorSetTrigger>(make("door"));
            (trigger.animator, trigger.trigger) = (add<Animator>(trigger.gameObject), "open");
            fan = add<TweenContinuousRotation>(make("fan"));
            fan.eulerAngles = new Vector3(0, 0, 5);
            rotator = add<RotateObject>(make("rotator"));
            wheel = make("wheel");
            add<Camera>(make("UI Camera"));
            add<CameraAspect>(make("aspect"));
        });
        // Both the main camera and the UI camera get aspect 0.6.
        Assert.Equal(new[] { 0.6f, 0.6f }, Camera.allCameras.Select(c => c.aspect));
        trigger.setTrigger();
        Assert.Equal(new[] { "open" }, trigger.animator.triggers);
        fan.play();
        Host.run(0.06f);
        // The spin stops with stop: the second 0.06 s adds no rotation, so z stays at 15.
        fan.stop();
        Host.run(0.06f);
        Assert.Equal(15, fan.transform.eulerAngles.z, 3);
        rotator.rotateGO(wheel, 90, 0.5f);
        rotator.transform.DOMove(Vector3.zero, new Vector3(4, 0, 0), 0.5f);
        wait(0.26f);
        // 0.26 s into the 0.5 s move, x is about halfway to 4. After 0.66 s both tweens are done:
        // the wheel is at 90° and x is 4.
        Assert.InRange(rotator.transform.position.x, 1.5f, 2.5f);
        wait(0.4f);
        Assert.Equal(90, wheel.transform.eulerAngles.z, 3);
        Assert.Equal(4, rotator.transform.position.x, 3);
    }
}
