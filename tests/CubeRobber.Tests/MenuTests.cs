/*
 * Checks the main menu from a first run: default prefs and music volume, locked levels and the
 * fade into an open one, the stats panel and its reset confirmation, and quitting. The prefs file
 * written on quit is read back by the next Program.Begin.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void FirstRunSetsDefaultsPlaysMusicAndKeepsOnePersistentSet()
    {
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicvolume"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("effectsvolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("qualityindex"));
        Assert.Equal(1, PlayerPrefs.GetInt("isfullscreen"));
        // Each binding is stored under its action plus "key"; for example, "forward" + "key" =
        // "forwardkey" holds "W".
        Assert.Equal("W S A D Escape I R", string.Join(" ", new[] { "forward", "back", "left", "right", "pauseresume", "ocib", "ocrlb" }.Select(k => PlayerPrefs.GetString(k + "key"))));
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("levelreached"), PlayerPrefs.GetInt("levelscompleted"), PlayerPrefs.GetInt("bonusgoldstandard")));
        Assert.Equal(0.3f, Find("audiomanager").GetComponent<AudioSource>().volume);

        Play(1);
        var printed = Run("press Escape", "click ExitToLevelSelect", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Coming back to scene 0 must not start the music again, and each object kept across loads
        // must exist exactly once.
        Assert.DoesNotContain("sound Music", printed);
        foreach (var kept in new[] { "audiomanagers", "canvassettings", "startrun" })
            Assert.Single(Engine.Live(), g => g.name == kept);
    }

    [Fact]
    public void LevelsPastTheReachedOneStayLockedAndAnOpenOneFadesIn()
    {
        Run("click Level2", "wait 1.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // With levelreached at 1, clicking Level2 loads nothing, and its button is shown as
        // locked.
        Assert.Contains("Level2(locked)", Show());

        Run("click Level1", "wait 0.9");
        // The load into level 1 is expected between 0.9 s and 1.1 s after the click.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void StatsShowTotalsAndResetOnlyWhenConfirmed()
    {
        PlayerPrefs.SetInt("levelscompleted", 4);
        PlayerPrefs.SetInt("bonusgoldstandard", 2);
        // Seeded prefs appear in the stats texts only after Applyfirststats is clicked.
        var shown = Run("click Applyfirststats", "show");
        Assert.Contains("TotalGold: Total Bonus Gold Collected: 2", shown);
        Assert.Contains("TotalLevels: Total Levels Completed: 4", shown);

        Run("click ResetStats");
        Assert.NotNull(Find("StatsConfirmation"));
        // ResetStats toggles the confirmation, and No closes it without changing the prefs.
        Run("click ResetStats");
        Assert.Null(Find("StatsConfirmation"));
        Run("click ResetStats", "click No");
        Assert.Null(Find("StatsConfirmation"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelscompleted"));

        shown = Run("click ResetStats", "click Yes", "show");
        // Yes resets the prefs to the first-run values (1, 0, 0) and refreshes the shown totals.
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("levelreached"), PlayerPrefs.GetInt("levelscompleted"), PlayerPrefs.GetInt("bonusgoldstandard")));
        Assert.Contains("TotalLevels: Total Levels Completed: 0", shown);
        Assert.Null(Find("StatsConfirmation"));
    }

    [Fact]
    public void ChoosingALevelClosesTheOpenStatsConfirmation()
    {
        Run("click ResetStats", "click Level1");
        Assert.Null(Find("StatsConfirmation"));
        Run("wait 1.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void QuitSavesThePrefsAndTheNextRunStartsWithThem()
    {
        Run("click Settings", "set musicslider 0.7", "click QuitGame");
        Assert.True(Engine.quit);
        // The saved file is expected to hold a line of name, type letter and value separated by
        // tabs: "musicvolume", "f", "0.7".
        Assert.Contains("musicvolume\tf\t0.7", File.ReadAllText(prefs));

        // A new Begin on the same file is expected to restore the pref and apply it to the music
        // source.
        Program.Begin(prefs);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("musicvolume"));
        Assert.Equal(0.7f, Find("audiomanager").GetComponent<AudioSource>().volume);
    }
}
