// The host's part: the scenes as the Unity editor's scene files would hold them, built in code. Materials and
// sounds are blank placeholders; buttons, sliders, toggles and dropdowns are wired as the scenes wire them.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Build index 0 is the menu, 1 to 19 all share the Level layout, 20 is the gold level and 21
    /// its ending; scene loads go by these numbers.
    /// </summary>
    public static void Register()
    {
        Engine.Scene(0, "MainMenu", Menu);
        for (int i = 1; i < 20; i++) Engine.Scene(i, "Level" + i, Level);
        Engine.Scene(20, "LVL20Standard", Level20);
        Engine.Scene(21, "LVL20StandardEnd", End);
    }

    /// <summary>
    /// An object made inactive here is left out of Engine.Live, and so are its children, so their
    /// scripts get no Awake and their buttons can't be clicked until it is activated.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, Action click)
    {
        var b = Add<Button>(name, parent);
        b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// Boxes are root objects with a BoxCollider; the position is the centre and the three scale
    /// numbers stretch the box along x, y and z.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, float sx = 1, float sy = 1, float sz = 1, string tag = "Untagged")
    {
        var g = Go(name);
        g.tag = tag;
        g.transform.position = new Vector3(x, y, z);
        g.transform.localScale = new Vector3(sx, sy, sz);
        g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>
    /// Each sound's clip carries the same name and a length in seconds; volume and pitch start at
    /// 1.
    /// </summary>
    static Sound Sound(string name, float length, bool loop = false) =>
        new Sound { name = name, clip = new AudioClip { name = name, length = length }, volume = 1, pitch = 1, loop = loop };

    static void Menu()
    {
        var menu = Go("MainMenu");
        var fader = Go("Fader", menu);
        fader.AddComponent<FadeToSelectedLevel>();
        var fade = fader.AddComponent<Animator>();
        // On this animator, SetTrigger("FadeToSelectedLevel") calls FadeComplete one second later
        // on every script of the Fader object, and the only script there is FadeToSelectedLevel.
        fade.events["FadeToSelectedLevel"] = (1f, "FadeComplete");
        // The GameManager is a root object outside MainMenu and holds the same fade animator.
        var gm = Add<GameManager>("GameManager");
        gm.animator = fade;

        var select = Add<LevelSelect>("LevelSelect", menu);
        // Buttons Level1 to Level20 each call LoadSelectedLevel with their own number, so Level20
        // passes 20; n is the Select parameter, so every lambda keeps its own value.
        select.levelbuttons = Enumerable.Range(1, 20).Select(n => Btn("Level" + n, select.gameObject, () => gm.LoadSelectedLevel(n))).ToArray();

        var stats = Add<Cuberobberstats>("Stats", menu);
        stats.totalbonusgoldcollected = Add<TMP_Text>("TotalGold", stats.gameObject);
        stats.totallevelscompleted = Add<TMP_Text>("TotalLevels", stats.gameObject);
        Btn("ResetStats", stats.gameObject, stats.ResetStats);
        Btn("Applyfirststats", stats.gameObject, stats.Applyfirststats);
        // The confirmation starts inactive, so Yes and No can't be clicked until something
        // activates it.
        stats.confirmationUI = Go("StatsConfirmation", stats.gameObject, false);
        Label("StatsQuestion", stats.confirmationUI, "Reset all stats?");
        Btn("Yes", stats.confirmationUI, stats.Yes);
        Btn("No", stats.confirmationUI, stats.No);

        // Scripts wake and start in the order their objects were made and then in the order they
        // were added, so on MainMenu the PlayerPrefsInitializer gets Awake and Start before
        // MenuScript.
        menu.AddComponent<PlayerPrefsInitializer>();
        var script = menu.AddComponent<MenuScript>();
        Btn("Settings", menu, script.Settings);
        Btn("QuitGame", menu, script.QuitGame);
        var howto = Add<howtoplaytext>("HowToPlay", menu);
        howto.page3text = Add<TMP_Text>("Page3", howto.gameObject);
        howto.page8text = Add<TMP_Text>("Page8", howto.gameObject);
        howto.page9text = Add<TMP_Text>("Page9", howto.gameObject);

        // Kept across scenes by their own scripts.
        var audio = Go("audiomanagers");
        audio.AddComponent<audiomanagers>();
        // The music is one looping 120-second sound.
        Add<audiomanager>("audiomanager", audio).sounds = new[] { Sound("Music", 120, true) };
        Add<audiomanagerEffects>("audiomanagerEffects", audio).sounds = new[]
        {
            Sound("LevelComplete", 2), Sound("LevelLost", 1), Sound("ObstacleUnlocked/Locked", 0.5f), Sound("Timer", 0.1f), Sound("TimerEnd", 0.5f)
        };
        // The settings canvas is built inside the menu scene as its own root object.
        SettingsCanvas();
        var run = Add<startrun>("startrun");
        run.Startrun = Go("Startrun", run.gameObject);
    }

    static void SettingsCanvas()
    {
        var canvas = Go("canvassettings");
        canvas.AddComponent<canvassettings>();
        var s = canvas.AddComponent<SettingsMenuChanges>();
        var visible = canvas.AddComponent<settingsmenuvisible>();
        // The panel starts inactive and every control below sits in it, so none can be set or
        // clicked until the panel is shown.
        var panel = visible.SettingsMenu = Go("SettingsMenu", canvas, false);
        s.message = Label("Message", panel, "Press a key for this action");
        // The message Text is disabled, so show prints nothing for it until it is enabled.
        s.message.enabled = false;
        s.musicslider = Add<Slider>("musicslider", panel);
        s.musicslider.onValueChanged.AddListener(s.MusicVolume);
        s.effectsslider = Add<Slider>("effectsslider", panel);
        s.effectsslider.onValueChanged.AddListener(s.EffectsVolume);
        s.qualitydropdown = Add<TMP_Dropdown>("qualitydropdown", panel);
        // The options are the quality names in order, so option index n is quality level n.
        s.qualitydropdown.AddOptions(QualitySettings.names.ToList());
        s.qualitydropdown.onValueChanged.AddListener(s.SetQuality);
        s.resolutiondropdown = Add<TMP_Dropdown>("resolutiondropdown", panel);
        // The resolution dropdown gets no options here.
        s.resolutiondropdown.onValueChanged.AddListener(s.SetResolution);
        s.fullscreentoggle = Add<Toggle>("fullscreentoggle", panel);
        s.fullscreentoggle.onValueChanged.AddListener(s.SetFullscreen);
        s.fullscreencheckmark = Add<Image>("Checkmark", s.fullscreentoggle.gameObject);

        // Each key button is named after its action and has a label child named action plus "key";
        // a click first passes that label to SendText, then starts the assignment for the action.
        Button Bind(string key)
        {
            var b = Add<Button>(key, panel);
            var label = Add<TMP_Text>(key + "key", b.gameObject);
            b.onClick.AddListener(() => { s.SendText(label); s.StartAssignment(key); });
            return b;
        }
        // Seven actions get buttons: the four moves, pauseresume, ocib and ocrlb.
        s.keybindingbuttonforward = Bind("forward");
        s.keybindingbuttonback = Bind("back");
        s.keybindingbuttonleft = Bind("left");
        s.keybindingbuttonright = Bind("right");
        s.keybindingbuttonpauseresume = Bind("pauseresume");
        s.keybindingbuttonocib = Bind("ocib");
        s.keybindingbuttonocrlb = Bind("ocrlb");

        Btn("ToggleConfirmationUI", panel, s.ToggleConfirmationUI);
        // The reset confirmation starts inactive inside the panel, so ResetSettingsToDefault and
        // SettingsNo are reachable only once something activates it.
        s.ConfirmationUI = Go("SettingsConfirmation", panel, false);
        Label("SettingsQuestion", s.ConfirmationUI, "Reset all settings to default?");
        Btn("ResetSettingsToDefault", s.ConfirmationUI, s.ResetSettingsToDefault);
        Btn("SettingsNo", s.ConfirmationUI, s.No);
        Btn("TestEffectsVolume", panel, s.TestEffectsVolume);
        Btn("CancelAssignment", panel, s.CancelAssignment);
        Btn("Applyfirstsettings", panel, s.Applyfirstsettings);
        Btn("CloseSettingsMenu", panel, visible.CloseSettingsMenu);
    }

    /// <summary>
    /// Common sets these two on each level build, and Level20 reads them right after calling it;
    /// they always point into the scene being built.
    /// </summary>
    static Text goldText;
    static Transform player;

    // What every level holds: the platform, the cube, the fader, the pause menu, the boxes and the texts.
    static void Common()
    {
        // The platform's top is at y 0.5, and the 1-unit cube centred at y 1 has its bottom at
        // 0.5, so the player starts resting on it.
        Box("Platform", 0, 0, 0, 20, 1, 20);
        var cube = Box("Player", 0, 1, 0, tag: "Player");
        player = cube.transform;
        var movement = cube.AddComponent<PlayerMovement>();
        movement.rb = cube.AddComponent<Rigidbody>();
        cube.AddComponent<Renderer>();
        movement.Force = 1000;
        // The materials come in the order visible, invisible, caught, respawning, at indices 0 to
        // 3.
        movement.material = new[] { new Material("visible"), new Material("invisible"), new Material("caught"), new Material("respawning") };

        var fader = Go("Fader");
        var fade = fader.AddComponent<Fade>();
        fade.animator = fader.AddComponent<Animator>();
        // SetTrigger("FadeOut") calls LevelComplete one second later and "FadeSameLevel" calls
        // RestartLevel, each on the Fader's scripts, here only Fade.
        fade.animator.events["FadeOut"] = (1f, "LevelComplete");
        fade.animator.events["FadeSameLevel"] = (1f, "RestartLevel");
        var image = fader.AddComponent<Image>();
        // The fade image starts disabled, and the pause menu gets this same Image.
        image.enabled = false;
        // GameManager gets the same animator as Fade.
        Add<GameManager>("GameManager").animator = fade.animator;

        var pause = Add<PauseMenu>("PauseMenu");
        pause.fader = image;
        // This MainMenu is a new, inactive object in the level, not the menu scene's object.
        pause.MainMenu = Go("MainMenu", null, false);
        // The pause panel starts inactive, so Resume, Settings, SettingsBack and ExitToLevelSelect
        // can't be clicked until it is shown.
        var panel = pause.PauseMenuUI = Go("PausePanel", pause.gameObject, false);
        Btn("Resume", panel, pause.Resume);
        Btn("Settings", panel, pause.Settings);
        Btn("SettingsBack", panel, pause.SettingsBack);
        Btn("ExitToLevelSelect", panel, pause.ExitToLevelSelect);

        var info = Add<InfoBoxOpenClose>("InfoBox");
        // The info box and the reset box start shown.
        info.InfoBoxUI = Go("InfoBoxUI", info.gameObject);
        Label("InfoText", info.InfoBoxUI, "Blue: you, invisible while still. Red: guards. Yellow: the goal. Grey: obstacles.");
        var reset = Add<ResetButton>("ResetBox");
        reset.ResetButtonUI = Go("ResetButtonUI", reset.gameObject);
        Btn("ResetLevel", reset.ResetButtonUI, reset.ResetLevel);
        var counter = Add<LevelCounter>("LevelCounter");
        // The level counter's Text sits on its own object.
        counter.textlevel = counter.gameObject.AddComponent<Text>();
        goldText = Add<Text>("GoldText");
        // GoldCollected sits on the GoldText object; Level20 reaches it through goldText.
        goldText.gameObject.AddComponent<GoldCollected>();
    }

    static void Level()
    {
        Common();
        // The goal stands 8 units along x from the player's start.
        Box("Goal", 8, 1, 0).AddComponent<LevelComplete>();
        // The guard starts on its first waypoint and runs between x -6 and 6 along the line z 3,
        // at MoveSpeed 3.
        var patrol = Box("Guard", -6, 1, 3, tag: "Guard").AddComponent<PatrolSlow>();
        patrol.MoveSpeed = 3;
        patrol.waypoints = new[] { Go("Waypoint1").transform, Go("Waypoint2").transform };
        patrol.waypoints[0].position = new Vector3(-6, 1, 3);
        patrol.waypoints[1].position = new Vector3(6, 1, 3);
        // A 4 by 0.5 bar at (5, 1, -5) with MoveSpeed 90.
        Box("RotatingObstacle", 5, 1, -5, 4, 1, 0.5f).AddComponent<obstaclerotator>().MoveSpeed = 90;
        // The pad sits at the platform's own height, 5 units behind the start; its two buttons
        // start inactive, one on each side of the obstacle at z -8.
        var trigger = Box("UnlockTrigger", 0, 0, -5, 2, 1, 2).AddComponent<UnlockableObstacleTrigger>();
        trigger.buttons = new[] { Box("UnlockedButton1", -3, 0, -8, 1, 1, 1), Box("UnlockedButton2", 3, 0, -8, 1, 1, 1) };
        Array.ForEach(trigger.buttons, b => b.SetActive(false));
        Box("UnlockableObstacle", 0, 1, -8, 4, 1, 1).AddComponent<UnlockableObstacle>();
    }

    // The gold level: part 1 at the start, part 2 around (100, 1, 0) under the guard rain, part 3 around (100, 1, 100).
    static void Level20()
    {
        Common();
        // The camera gets the player transform that Common has just set.
        var camera = Add<Lvl20standardcamera>("Camera");
        camera.player = player;
        var moves = camera.gameObject.AddComponent<Animator>();
        // Each camera move calls the method of the same name on the camera's scripts half a second
        // after its trigger.
        moves.events["p1top2"] = (0.5f, "p1top2");
        moves.events["p2top3"] = (0.5f, "p2top3");

        // Time is 5 and the timer Text starts disabled; the obstacle it belongs to stands 5 units
        // further on, at z 9.
        var button = Box("TimerButton", 0, 0, 4, 2, 1, 2).AddComponent<ButtonTrigger>();
        button.time = 5;
        button.timer = Label("Timer", null, "");
        button.timer.enabled = false;
        button.buttonobstacle = Box("ButtonObstacle", 0, 1, 9, 4, 1, 1);
        button.buttonobstacle.AddComponent<ButtonObstacle>();
        // Gold1 stands where other levels put the Goal, at x 8, and gets the camera animator and
        // the gold text.
        var gold1 = Box("Gold1", 8, 1, 0).AddComponent<Lvl20standardgold1>();
        gold1.cameraanimator = moves;
        gold1.goldcollected = goldText;

        // Part 2's platform spans x 80 to 120 and z -20 to 20.
        Box("Platform2", 100, 0, 0, 40, 1, 40);
        // The guard template hangs under an inactive Prefabs object, so it never wakes or counts
        // as live, while Instantiate makes its copies as active root objects.
        var guard = Box("Guard", 0, 0, 0, tag: "Guard");
        guard.AddComponent<Rigidbody>();
        guard.AddComponent<lifetimeguardphysics>();
        guard.transform.parent = Go("Prefabs", null, false).transform;
        Add<LVL20StandardSpecialFeatures>("GuardRain").guardprefab = guard;
        var gold2 = Box("Gold2", 102, 1, 0).AddComponent<Lvl20standardgold2>();
        gold2.cameraanimator = moves;
        gold2.goldcollected = goldText;

        // Part 3's platform spans x 90 to 110 and z 90 to 110.
        Box("Platform3", 100, 0, 100, 20, 1, 20);
        Box("Gold3", 103, 1, 100).AddComponent<Lvl20standardgold3>().goldcollected = goldText;
        // GoldCheck sits on a root GoldPanel and calls GoldCheck on the GoldCollected that Common
        // made in this same build.
        Btn("GoldCheck", Go("GoldPanel"), goldText.GetComponent<GoldCollected>().GoldCheck);
    }

    static void End()
    {
        var gm = Add<GameManager>("GameManager");
        // The Animator shares the End object with Lvl20standardend, so that script receives
        // CursorVisible.
        var opening = Add<Lvl20standardend>("End").gameObject.AddComponent<Animator>();
        opening.events["Opening"] = (0.5f, "CursorVisible");
        // The trigger fires while the scene is being built, so CursorVisible is due half a second
        // after the load.
        opening.SetTrigger("Opening");
        Label("EndText", null, "You got away with it all!");
        Btn("BackToMainMenuFromFinish", null, gm.BackToMainMenuFromFinish);
    }
}
