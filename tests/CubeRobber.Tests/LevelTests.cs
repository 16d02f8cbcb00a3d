/*
 * Checks ordinary level play: keys moving the cube after its respawn blink, the still cube turning
 * invisible, guards, falling, the goal, the pause menu, the info and reset boxes, and the
 * obstacles. The cube's state is read from its Transform, its Renderer's material name and its
 * Rigidbody. Progress is read from the levelreached and levelscompleted prefs. There is no
 * constructor, so each test opens its level itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
    int Scene => SceneManager.GetActiveScene().buildIndex;
    static string Material => GameObject.Find("Player").GetComponent<Renderer>().sharedMaterial.name;

    [Fact]
    public void BoundKeysMoveTheCubeAfterItsBlinkAndAStillCubeIsInvisible()
    {
        // D is expected to do nothing during the blink that follows the 1.1 s fade, and to move
        // the cube once 0.8 s more has passed.
        Run("click Level1", "wait 1.1", "hold D 0.5");
        Assert.Equal(0, Player.x);
        Run("wait 0.8", "hold D 0.5");
        Assert.True(Player.x > 1);
        Assert.Equal("visible", Material);
        Run("wait 2");
        Assert.Equal("invisible", Material);
        // A still cube is expected to turn kinematic, which the physics step never moves.
        Assert.True(GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic);

        // Rebinds left to J from the pause menu's settings. A then does nothing, and J moves the
        // cube left.
        Run("press Escape", "click Settings", "click left", "press J", "wait 0.1", "click Resume");
        float x = Player.x;
        Run("hold A 0.5", "wait 1");
        Assert.Equal(x, Player.x);
        Run("hold J 0.5");
        Assert.True(Player.x < x);
    }

    [Fact]
    public void AGuardTouchingTheMovingCubeCatchesItAndTheLevelRestarts()
    {
        Play(1);
        var printed = Run("hold W 0.8");
        // Exactly one LevelLost sound and the "caught" material are expected, then a reload of
        // scene 1 with the cube back at x 0, z 0.
        Assert.Equal(1, Count(printed, "sound LevelLost"));
        Assert.Equal("caught", Material);
        Run("wait 2");
        Assert.Equal(1, Scene);
        Assert.Equal((0f, 0f), (Player.z, Player.x));
    }

    [Fact]
    public void AGuardPassingTheStillCubeDoesNothing()
    {
        Play(1);
        Run("wait 1.5", "hold W 0.5", "wait 1");
        Assert.Equal("invisible", Material);
        float z = Player.z;
        var printed = Run("wait 4");
        Assert.DoesNotContain("LevelLost", printed);
        // The still cube is kinematic, so a passing guard can neither catch it nor push it; z
        // stays put.
        Assert.Equal(z, Player.z);
    }

    [Fact]
    public void FallingBelowFiveLosesOnceAndRestarts()
    {
        Play(1);
        var printed = Run("hold A 2");
        while (Player.y >= -5) printed += Run("wait 0.02");
        printed += Run("wait 0.1");
        Assert.Equal(1, Count(printed, "sound LevelLost"));
        printed += Run("wait 1.2");
        Assert.Equal((1, 1f), (Scene, Player.y));
        Assert.Equal(1, Count(printed, "sound LevelLost"));
    }

    [Fact]
    public void TheGoalCompletesTheFurthestLevelAndRaisesProgress()
    {
        Play(1);
        Assert.Contains("sound LevelComplete", Run("hold D 1.5"));
        Run("wait 1.1");
        Assert.Equal(2, Scene);
        // From the first-run values 1 and 0, completing level 1 is expected to raise levelreached
        // to 2 and levelscompleted to 1.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("levelreached"), PlayerPrefs.GetInt("levelscompleted")));
    }

    [Fact]
    public void ReplayingAnEarlierLevelLeavesProgressAlone()
    {
        PlayerPrefs.SetInt("levelreached", 3);
        PlayerPrefs.SetInt("levelscompleted", 2);
        // With levelreached already at 3, Play skips its reload. Finishing level 1 still loads
        // scene 2 but leaves the prefs at (3, 2).
        Play(1);
        Run("hold D 1.5", "wait 1.1");
        Assert.Equal(2, Scene);
        Assert.Equal((3, 2), (PlayerPrefs.GetInt("levelreached"), PlayerPrefs.GetInt("levelscompleted")));
    }

    [Fact]
    public void ThePauseKeyStopsTimeAndTheMenuLeadsToSettingsAndTheLevelSelect()
    {
        Play(1);
        Run("press Escape");
        var guard = GameObject.Find("Guard").transform.position;
        Run("hold D 1");
        // While paused, timeScale is 0, so holding D for 1 s moves neither the guard nor the cube.
        Assert.Equal((0f, true, true), (Time.timeScale, Cursor.visible, Find("PausePanel") != null));
        Assert.Equal(guard, GameObject.Find("Guard").transform.position);
        Assert.Equal(0, Player.x);

        Run("click Settings");
        Assert.NotNull(Find("SettingsMenu"));
        Run("click SettingsBack");
        Assert.Null(Find("SettingsMenu"));
        // Escape also unpauses straight from the panel. The guard then moves again within 0.5 s.
        Run("press Escape");
        Assert.Equal((1f, false, null), (Time.timeScale, Cursor.visible, Find("PausePanel")));
        Run("wait 0.5");
        Assert.NotEqual(guard, GameObject.Find("Guard").transform.position);

        Run("press Escape", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Run("press Escape", "click ExitToLevelSelect");
        // Leaving to the level select is expected to set timeScale back to 1, since timeScale is
        // global and would otherwise stay at 0.
        Assert.Equal((0, 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void TheInfoAndResetBoxesOpenOnTheirKeysAndTheCountersShow()
    {
        Play(1);
        var shown = Show();
        Assert.Contains("LevelCounter: Current Level: 1", shown);
        Assert.DoesNotContain("GoldText", shown);
        Assert.Null(Find("InfoBoxUI"));
        Run("press I");
        Assert.NotNull(Find("InfoBoxUI"));
        Run("press I");
        Assert.Null(Find("InfoBoxUI"));

        Run("press R");
        Assert.NotNull(Find("ResetButtonUI"));
        Assert.True(Cursor.visible);
        Run("press R");
        Assert.Null(Find("ResetButtonUI"));
        // R shows the reset box together with the cursor, and a second R hides both.
        Assert.False(Cursor.visible);

        Run("hold D 0.5");
        var printed = Run("press R", "click ResetLevel", "wait 1.1");
        Assert.Contains("sound LevelLost", printed);
        // Confirming a reset after moving plays LevelLost and reloads level 1 with the cube at x
        // 0.
        Assert.Equal((1, 0f), (Scene, Player.x));
    }

    [Fact]
    public void ObstaclesTurnPatrolAndUnlock()
    {
        Play(1);
        var turned = GameObject.Find("RotatingObstacle").transform.eulerAngles.y;
        // The rotator subtracts from y each physics step, so with a positive speed the angle read
        // back is expected below 0.
        Assert.True(turned < 0);
        bool second = false, backToFirst = false;
        // 500 steps of 0.02 s give 10 s for the guard to reach exactly (6, 1, 3) and then exactly
        // (-6, 1, 3).
        for (int i = 0; i < 500; i++)
        {
            Run("wait 0.02");
            var at = GameObject.Find("Guard").transform.position;
            second |= at == new Vector3(6, 1, 3);
            backToFirst |= second && at == new Vector3(-6, 1, 3);
        }
        Assert.True(backToFirst);

        var printed = Run("hold S 0.7", "wait 1");
        // Pressing the button is expected to play the unlock sound once, remove UnlockableObstacle
        // and leave both UnlockedButton objects.
        Assert.Equal(1, Count(printed, "sound ObstacleUnlocked/Locked"));
        Assert.Null(GameObject.Find("UnlockableObstacle"));
        Assert.NotNull(GameObject.Find("UnlockedButton1"));
        Assert.NotNull(GameObject.Find("UnlockedButton2"));
    }
}
