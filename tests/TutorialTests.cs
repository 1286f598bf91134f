/*
 * Drives the tutorial scene through StageTest. The tests step through timed dialogs, watch touch
 * buttons unlock, walk into trigger zones and reach the final dialog. Continue prompts work only
 * after enough waiting, so the waits are part of each script. Hints and the door also depend on
 * which way the player faces, which each "key Z" turn changes.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : StageTest
{
    /// <summary>
    /// Visibility is judged by whether GameObject.Find returns the object.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>Taps through dialogs one to six, each once its prompt shows.</summary>
    static void Dialogs()
    {
        // The waits match the full run below: 12 is 2 plus 10, and 6 is 1 plus 5.
        Play("wait 12", "tap TapToContinue1", "wait 10", "tap TapToContinue2", "wait 3", "tap TapToContinue3");
        Play("wait 6", "tap TapToContinue4", "wait 4", "tap TapToContinue5", "wait 4", "tap TapToContinue6");
    }

    [Fact]
    public void TutorialLeadsFromDialogsToLevelLoad()
    {
        Enter("Tutorial");
        // Just entering the tutorial marks the game as played.
        Assert.Equal(1, PlayerPrefs.GetInt("GameFirstPlay"));
        Play("wait 2");
        Assert.True(Shown("Dialog1"));
        // Two seconds in, dialog 1 is up but its continue button image is still hidden.
        Assert.False(Get<Button>("TapToContinue1").image.enabled);
        Play("wait 10", "tap TapToContinue1", "wait 10", "tap TapToContinue2", "wait 3", "tap TapToContinue3");
        Assert.True(Shown("Dialog4") && !Shown("Dialog3"));
        // After dialog 3, Right stays disabled for one more second. Then Right and Left enable
        // while Jump stays off.
        Assert.False(Get<TouchButton>("Right").enabled);
        Play("wait 1");
        Assert.True(Get<TouchButton>("Right").enabled && Get<TouchButton>("Left").enabled);
        Assert.False(Shown("RightLock") || Get<TouchButton>("Jump").enabled);
        Play("wait 5", "tap TapToContinue4", "wait 4", "tap TapToContinue5", "wait 4", "tap TapToContinue6");
        Assert.True(Get<TouchButton>("Jump").enabled && Get<TouchButton>("SpinLeft").enabled);
        Assert.True(Shown("VinesTrigger") && Shown("OpenDoorTrigger"));
        // These three spots set the cube, key and door-exit flags. The final dialog is still
        // hidden after 3.9 seconds and shows 0.2 seconds later.
        Play("move 9 0 0", "move 11 0 0", "move 18 0 0", "wait 3.9");
        TutorialManager tutorial = Get<TutorialManager>("TutorialManager");
        Assert.True(tutorial.TutoCubeCollected && tutorial.TutoKeyCollected && tutorial.TutoDoorExited);
        Assert.False(Shown("DialogFinal"));
        Play("wait 0.2", "tap TapToPlay");
        Assert.Equal("LevelLoad", Scene);
    }

    [Theory]
    [InlineData("move 11 0 0", "move 18 0 0")]
    [InlineData("move 9 0 0", "move 18 0 0")]
    [InlineData("move 9 0 0", "move 11 0 0")]
    public void FinalDialogNeedsCubeKeyAndExit(string first, string second)
    {
        Enter("Tutorial");
        Play(first, second, "wait 4.5");
        Assert.False(Shown("DialogFinal"));
    }

    [Theory]
    [InlineData("3", "DialogVines", 0, true)]
    [InlineData("3", "DialogVines", 2, false)]
    [InlineData("6", "DialogMoveVines", 1, false)]
    [InlineData("7.7", "DialogCube", 2, true)]
    [InlineData("7.7", "DialogCube", 1, false)]
    public void HintShowsOnlyForItsFacing(string x, string hint, int turns, bool shown)
    {
        Enter("Tutorial");
        Dialogs();
        Play("move " + x + " 0 0");
        for (int i = 0; i < turns; i++)
        {
            Play("key Z", "wait 1");
        }
        // A short wait lets the trigger react before the check.
        Play("wait 0.1");
        Assert.Equal(shown, Shown(hint));
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void TutorialDoorOpensEnteredFacingFront(bool turned, bool open)
    {
        Enter("Tutorial");
        Dialogs();
        // A turn around the player at the origin brings the door to (0, 1, -15).
        Play(turned ? new[] { "key Z", "wait 1", "move 0 0 -15" } : new[] { "move 15 0 0" });
        Assert.Equal(open, Get<DoorState>("Door").IsDoorOpen);
        Assert.Equal(open, Shown("DialogDoor"));
        Assert.Equal(open, Played("OpenDoor"));
    }

    [Fact]
    public void LockedDoorHintShowsWhileInsideFacingFront()
    {
        Enter("Tutorial");
        // At x -4 the player is inside the locked-door zone, and returning to the origin hides the
        // hint.
        Play("move -4 0 0");
        Assert.True(Shown("DialogLockedDoor"));
        Play("move 0 0 0");
        Assert.False(Shown("DialogLockedDoor"));
    }
}
