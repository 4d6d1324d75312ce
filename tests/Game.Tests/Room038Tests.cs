/*
 * Runs the Level038 room through its controller. build lays out one figure for each piece of the
 * controller's password on a three-column grid and wires each figure's DragListener to
 * clickToFigura, passing that figure. The tests then tap figures and check the door, the next
 * scene and the saved level state. Tapping every figure in password order opens the door between
 * 1.4 and 1.6 seconds later. A wrong tap, or a tap after the whole sequence, resets the entry
 * instead.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Room038Tests : Play
{
    Level038Controller controller;
    GameObject[] figures;

    // The figures are named by the pieces of the password, each ending in its digit, and tapped
    // through a DragListener whose event is the controller's clickToFigura.
    void build()
    {
        frameObjects();
        exit();
        var room = make("Items");
        controller = add<Level038Controller>(room);
        add<AudioSource>(room);
        controller.magicAudio = add<AudioSource>(room);
        controller.errorAudio = add<AudioSource>(room);
        // The password is read from the controller's own field, so the figures and their order
        // always follow whatever the controller holds.
        string password = get<string>(controller, "password");
        // Each match is a run of lowercase letters ending in one digit, and match order becomes
        // tap order in the tests.
        figures = Regex.Matches(password, "[a-z]+[0-9]").Select((m, i) =>
        {
            // Grid of three columns two units apart, starting at -2: for example i = 4 gives x =
            // -2 + 1 * 2 = 0 and y = -2 + 1 * 2 = 0.
            var figure = touchable(m.Value, -2 + i % 3 * 2, -2 + i / 3 * 2, room);
            // The figure itself is the delegate's argument, so the controller is told which figure
            // was tapped.
            add<DragListener>(figure).events.Add(new EventDelegate(controller, "clickToFigura", figure));
            return figure;
        }).ToArray();
        controller.arrFigures = figures;
        controller.arrFiguresOnDoor = new[] { touchable("doorFigure", 2, 4) };
    }

    [Fact]
    public void figuresTappedInPasswordOrderOpenTheDoorThatLeadsToTheNextLevel()
    {
        load("Level038", build);
        foreach (var figure in figures) tap(figure);
        var door = GameObject.Find("Exit").GetComponent<Exit>();
        // The two waits bracket the opening: still shut at 1.4 seconds, open by 1.6.
        wait(1.4f);
        Assert.False(door.isOpen);
        wait(0.2f);
        Assert.True(door.isOpen);

        tap(door.gameObject);
        Assert.Equal("Level039", SceneManager.GetActiveScene().name);
        // Reaching Level039 alone is not enough; room 38 must also be stored as Passed.
        Assert.Equal((int)ProgressManager.LevelState.state.Passed, ProgressManager.Instance.getLevelState(38));
    }

    [Fact]
    public void aWrongFigureResetsTheEntry()
    {
        load("Level038", build);
        tap(figures[0]);
        tap(figures[2]);
        wait(0.2f);
        // Alpha on a 0 to 255 scale, rounded: the first figure is dimmed to 95 after the wrong
        // tap.
        Assert.Equal(95, (int)(figures[0].GetComponent<SpriteRenderer>().color.a * 255 + 0.5f));
        // Starting from figures[1] never gives the full sequence from its first piece, so the door
        // must stay shut.
        foreach (var figure in figures.Skip(1)) tap(figure);
        wait(2);
        Assert.False(GameObject.Find("Exit").GetComponent<Exit>().isOpen);
    }

    [Fact]
    public void aFigureTappedPastTheWholeSequenceResetsTheEntry()
    {
        load("Level038", build);
        foreach (var figure in figures) tap(figure);
        tap(figures[0]);
        // The tap after the completed sequence plays the error sound exactly once.
        Assert.Equal(1, controller.errorAudio.playCount);
    }
}
