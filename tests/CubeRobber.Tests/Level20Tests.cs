/*
 * Opens level 20 through the menu before each test and checks its bonus gold, the timer button and
 * its obstacle, the raining guards and the end scene. Progress is read from the
 * "bonusgoldstandard" pref and the active scene's build index. A test can seed that pref before
 * moving, which makes a pickup count or not. Guards lists the live objects named "Guard(Clone)",
 * so a test can hold on to one batch and later see it destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Level20Tests : Game
{
    public Level20Tests() => Play(20);

    int Scene => SceneManager.GetActiveScene().buildIndex;
    static int Gold => PlayerPrefs.GetInt("bonusgoldstandard");
    static List<GameObject> Guards => Engine.Live().Where(g => g.name == "Guard(Clone)").ToList();

    // The rain is random: wait till no guard, falling or landed, is near the cube's way right, then go.
    void GoRightUnderTheRain(string seconds)
    {
        while (Guards.Any(g => Mathf.Abs(g.transform.position.x - Player.x - 1.5f) < 3.5f && Mathf.Abs(g.transform.position.z - Player.z) < 2.5f)) Run("wait 0.1");
        // The loop above waits in 0.1 s steps while any guard is within 3.5 on x of a point 1.5
        // ahead of the cube and within 2.5 on z; for example, with the cube at x 100 and a guard
        // at x 104, |104 - 100 - 1.5| = 2.5 < 3.5, so it waits.
        Run("hold D " + seconds);
    }

    [Fact]
    public void GoldInOrderCountsAndCarriesTheCubeOnToTheEnd()
    {
        Assert.Contains("GoldText: Gold Collected: 0/3", Show());
        // Holding right for 1.6 s is expected to take the first gold: the pref and the on-screen
        // text both go to 1. Half a second later the cube is expected to sit exactly at (100, 1,
        // 0).
        Run("hold D 1.6");
        Assert.Equal(1, Gold);
        Assert.Contains("GoldText: Gold Collected: 1/3", Show());
        Run("wait 0.5");
        Assert.Equal(new Vector3(100, 1, 0), Player);

        Run("wait 1.3");
        // The second gold lies in the part where guards fall, so the move waits for a clear path
        // first.
        GoRightUnderTheRain("0.5");
        Assert.Equal(2, Gold);
        Run("wait 0.6");
        Assert.Equal(new Vector3(100, 1, 100), Player);

        Run("wait 1.3", "hold D 0.6", "wait 0.2");
        Assert.Equal(3, Gold);
        Run("wait 0.9");
        // After the third gold, scene 21 is expected, and the menu reached from it shows a total
        // of 3.
        Assert.Equal(21, Scene);
        Assert.Contains("TotalGold: Total Bonus Gold Collected: 3", Run("click BackToMainMenuFromFinish", "show"));
    }

    [Fact]
    public void GoldOutOfOrderMovesTheCubeOnAndChangesNothing()
    {
        // With the pref already at 2, the first gold is out of order. The pref stays 2 and the
        // text still reads 0/3, so the text does not follow the pref, yet the cube is still moved
        // on.
        PlayerPrefs.SetInt("bonusgoldstandard", 2);
        Run("hold D 1.6", "wait 0.5");
        Assert.Equal(2, Gold);
        Assert.Contains("GoldText: Gold Collected: 0/3", Show());
        Assert.Equal(new Vector3(100, 1, 0), Player);
    }

    [Fact]
    public void TheTimerButtonOpensItsObstacleForItsTimeAndGoldOneEndsItEarly()
    {
        // Moving forward onto the timer button is expected to play the unlock sound, remove
        // ButtonObstacle and create a Timer object.
        var printed = Run("hold W 0.8", "wait 1");
        Assert.Contains("sound ObstacleUnlocked/Locked", printed);
        Assert.Null(Find("ButtonObstacle"));
        Assert.NotNull(Find("Timer"));
        printed = Run("wait 5");
        // Count + 1 = 5 means 4 "sound Timer (" lines in 5 s, followed by the end sound with the
        // timer shown at 0.
        Assert.Equal(5, Count(printed, "sound Timer (") + 1);
        Assert.Contains("sound TimerEnd", printed);
        Assert.Contains("Timer: 0", Show());
        Run("wait 2.5");
        Assert.NotNull(Find("ButtonObstacle"));

        // A second press opens the obstacle again. Taking gold one while the timer runs is
        // expected to end it early, so the timer text is not "0" when TimerEnd plays.
        Run("hold S 0.8", "wait 1");
        Assert.Null(Find("ButtonObstacle"));
        printed = Run("wait 0.5", "hold D 1.6", "wait 0.6"); // not during a Timer tick, when gold is not taken
        Assert.Equal(1, Gold);
        Assert.Contains("sound TimerEnd", printed);
        Assert.NotEqual("0", Find("Timer").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void GuardsRainOverPartTwoEveryThirdOfASecondAndVanishWithinThreeToSixSeconds()
    {
        var first = Guards;
        Assert.InRange(first.Count, 4, 5);
        // The first batch is expected within x 83 to 117 and z -17 to 17.
        Assert.All(first, g => Assert.True(g.transform.position.x >= 83 && g.transform.position.x < 117 && g.transform.position.z > -17 && g.transform.position.z <= 17));
        Run("wait 1.6");
        Assert.All(first, g => Assert.NotNull(g));
        Run("wait 5.2");
        // The check uses g == null rather than Assert.Null because Assert.Null tests the reference
        // itself. Unity's Object equality reports a destroyed object as null. By 6.8 s, every
        // guard of the first batch is expected to be gone.
        Assert.All(first, g => Assert.True(g == null));
        Assert.InRange(Guards.Count, 9, 21);
    }

    [Fact]
    public void GoldCheckEndsTheLevelAndTheEndSceneLeadsBackToTheMenu()
    {
        Assert.Contains("sound LevelComplete", Run("click GoldCheck"));
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMovement>().playercanmove);
        Run("wait 1.1");
        Assert.Equal(21, Scene);
        // The test hides the cursor itself, so seeing it visible 0.6 s later shows that the end
        // scene turns it on.
        Cursor.visible = false;
        Run("wait 0.6");
        Assert.True(Cursor.visible);
        Assert.False(GameManager.GM.ingame);
        Run("click BackToMainMenuFromFinish");
        Assert.Equal(0, Scene);
    }
}
