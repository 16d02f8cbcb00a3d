/*
 * Opens the settings menu from the main menu before each test and checks that each control saves
 * its pref and applies it. The volume sliders set the music and effect sources. The quality and
 * resolution dropdowns and the fullscreen toggle set QualitySettings and Screen. The key buttons
 * set GameManager.GM and the How To Play text. It also covers the reset-to-defaults confirmation
 * and loading saved values back into the controls.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    public SettingsTests() => Run("click Settings");

    [Fact]
    public void VolumesAreSavedAndTheSourcesFollow()
    {
        Run("set musicslider 0.8");
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicvolume"));
        Assert.Equal(0.8f, Find("audiomanager").GetComponent<AudioSource>().volume);

        Run("set effectsslider 0.2");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("effectsvolume"));
        // Every effect source is expected to follow the slider. The test sound plays at that
        // volume, and closing the menu stops it.
        Assert.All(Find("audiomanagerEffects").GetComponent<audiomanagerEffects>().sounds, s => Assert.Equal(0.2f, s.source.volume));
        Assert.Contains("sound LevelComplete (volume 0.20)", Run("click TestEffectsVolume"));
        Assert.Contains("sound LevelComplete stops", Run("click CloseSettingsMenu"));
        Assert.Null(Find("SettingsMenu"));
    }

    [Fact]
    public void QualityFullscreenAndResolutionApply()
    {
        Run("set qualitydropdown High");
        // The dropdown entry "High" is expected to map to index 3, both in the pref and in the
        // applied quality level.
        Assert.Equal((3, 3), (PlayerPrefs.GetInt("qualityindex"), QualitySettings.GetQualityLevel()));

        Run("set fullscreentoggle off");
        Assert.Equal(0, PlayerPrefs.GetInt("isfullscreen"));
        Assert.False(Screen.fullScreen);
        // Turning fullscreen off is also expected to hide the toggle's Checkmark image.
        Assert.False(Find("Checkmark").GetComponent<Image>().enabled);

        var resolutions = Find("resolutiondropdown").GetComponent<TMP_Dropdown>();
        Assert.Equal(new[] { "1280X720", "1920X1080", "2560X1440" }, resolutions.options.Select(o => o.text));
        // Index 1 is "1920X1080", the entry expected to be selected at first.
        Assert.Equal(1, resolutions.value);
        Run("set resolutiondropdown 1280X720");
        Assert.Equal(1280, Screen.currentResolution.width);
        Run("set resolutiondropdown 1920X1080");
    }

    [Fact]
    public void ResetToDefaultsIsBehindItsConfirmationBox()
    {
        // Changes several settings and rebinds forward to UpArrow, so the reset has something to
        // undo.
        Run("set musicslider 0.9", "set qualitydropdown 4", "set fullscreentoggle off", "click forward", "press UpArrow", "wait 0.1");
        Run("click ToggleConfirmationUI");
        Assert.NotNull(Find("SettingsConfirmation"));
        Run("click ToggleConfirmationUI");
        Assert.Null(Find("SettingsConfirmation"));
        // Changing the effects slider while the confirmation is open is expected to close it.
        Run("click ToggleConfirmationUI", "set effectsslider 0.4");
        Assert.Null(Find("SettingsConfirmation"));

        Run("click ToggleConfirmationUI", "click ResetSettingsToDefault");
        Assert.Null(Find("SettingsConfirmation"));
        // A confirmed reset is expected to restore the first-run values, the W binding in the
        // pref, in GameManager.GM and on screen, and fullscreen.
        Assert.Equal((0.3f, 0.5f, 1, 1), (PlayerPrefs.GetFloat("musicvolume"), PlayerPrefs.GetFloat("effectsvolume"), PlayerPrefs.GetInt("qualityindex"), PlayerPrefs.GetInt("isfullscreen")));
        Assert.Equal("W", PlayerPrefs.GetString("forwardkey"));
        Assert.Equal(KeyCode.W, GameManager.GM.forward);
        Assert.Contains("forwardkey: W", Show());
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void ApplyfirstsettingsShowsTheSavedValues()
    {
        PlayerPrefs.SetFloat("musicvolume", 0.6f);
        PlayerPrefs.SetInt("qualityindex", 5);
        var shown = Run("click Applyfirstsettings", "show");
        // Seeded prefs show only after Applyfirstsettings is clicked; the slider is shown with two
        // decimals, and index 5 as "Ultra".
        Assert.Contains("musicslider: 0.60", shown);
        Assert.Contains("qualitydropdown: Ultra", shown);
    }

    [Fact]
    public void ABindingTakesTheNextKeyAndTheNextSceneAndHowToPlayFollow()
    {
        Assert.Contains("Message: Press a key", Run("click forward", "show"));
        var shown = Run("press UpArrow", "wait 0.1", "show");
        Assert.Contains("forwardkey: UpArrow", shown);
        Assert.DoesNotContain("Message:", shown);
        Assert.Equal(KeyCode.UpArrow, GameManager.GM.forward);
        Assert.Equal("UpArrow", PlayerPrefs.GetString("forwardkey"));
        // The How To Play pages are expected to follow the new binding: page 3 names UpArrow in
        // place of W.
        Assert.Contains("Page3: The blue cube is you. Use UpArrow, S, A and D", shown);
        Assert.Contains("Page8: If you press I during a level", shown);
        Assert.Contains("Page9: If you press R during a level", shown);

        Run("click CloseSettingsMenu");
        Play(1);
        // The binding is expected to stay in effect after a level loads.
        Assert.Equal(KeyCode.UpArrow, GameManager.GM.forward);
    }

    [Fact]
    public void ACancelledBindingIgnoresTheNextKey()
    {
        var shown = Run("click forward", "click CancelAssignment", "press J", "wait 0.1", "show");
        Assert.DoesNotContain("Message:", shown);
        Assert.Contains("forwardkey: W", shown);
        Assert.Equal(KeyCode.W, GameManager.GM.forward);
        // After a cancelled binding, a later binding still takes the next key; here back becomes
        // J.
        Assert.Contains("backkey: J", Run("click forward", "click CancelAssignment", "click back", "press J", "wait 0.1", "show"));
    }

    [Fact]
    public void SettingsOpenFromTheMenuAndClose()
    {
        Assert.NotNull(Find("SettingsMenu"));
        Run("click CloseSettingsMenu");
        Assert.Null(Find("SettingsMenu"));
    }
}
