// The host's part: builds the scenes (Scenes.cs) and plays the game from typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the preferences are read from cuberobber-prefs.txt in the working
        // directory, and Application.Quit writes them back there.
        Begin(args.Length > 0 ? args[0] : "cuberobber-prefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
        // Input ran out without a quit, so Application.Quit is called here, which also saves
        // PlayerPrefs to the file.
        if (!Engine.quit) Application.Quit();
    }

    public static void Begin(string prefsFile)
    {
        Scenes.Register();
        Engine.Start(prefsFile);
        // One frame runs at once so the main menu's scripts get their Start before the first
        // command is read.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Repeated spaces give no empty words, and a blank line does nothing.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Key names match KeyCode members without regard to case, so "press space" gives Space; a
        // name that is no member throws.
        if (w[0] == "press" && w.Length == 2) Play(Enum.Parse<KeyCode>(w[1], true), 0);
        else if (w[0] == "hold" && w.Length == 3) Play(Enum.Parse<KeyCode>(w[1], true), Number(w[2]));
        else if (w[0] == "wait" && w.Length == 2) Play(KeyCode.None, Number(w[1]));
        else if (w[0] == "click" && w.Length == 2) Click(w[1]);
        else if (w[0] == "set" && w.Length >= 3) Set(w[1], string.Join(" ", w.Skip(2)));
        else if (w[0] == "show") Show();
        else Console.WriteLine("commands: press KEY | hold KEY SECONDS | wait SECONDS | click NAME | set NAME VALUE | show");
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A frame is 0.02 s of game time; a key goes down on the first frame and is held for the rest.
    static void Play(KeyCode key, float seconds)
    {
        if (key != KeyCode.None) Engine.Hold(key);
        // The frame count is seconds / 0.02, rounded: "hold W 1" runs 50 frames, and a press or
        // "wait 0" still runs 1 frame because of Math.Max. The loop stops early once something
        // quits.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / 0.02)) && !Engine.quit; i++) Engine.Frame();
        Engine.Release(key);
    }

    /// <summary>
    /// Takes the first active object with this name that has a T, so a same-named object without
    /// one is passed over; inactive objects are never found.
    /// </summary>
    static T Find<T>(string name) => Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    static void Click(string name)
    {
        var button = Find<Button>(name);
        if (button == null) Console.WriteLine("no button " + name + " here");
        else if (button.interactable) button.onClick.Invoke();
        if (!Engine.quit) Engine.Frame();
    }

    static void Set(string name, string value)
    {
        // When objects share the name, a slider wins over a toggle and a toggle over a dropdown; a
        // toggle takes "on" or "true" as on and any other word as off.
        if (Find<Slider>(name) is Slider slider) slider.value = Number(value);
        else if (Find<Toggle>(name) is Toggle toggle) toggle.isOn = value == "on" || value == "true";
        else if (Find<TMP_Dropdown>(name) is TMP_Dropdown dropdown)
        {
            // An option's text is tried first, so "set qualitydropdown Very High" picks index 4;
            // otherwise the value must be an index number, or int.Parse throws.
            int i = dropdown.options.FindIndex(o => o.text == value);
            dropdown.value = i >= 0 ? i : int.Parse(value);
        }
        else Console.WriteLine("nothing to set named " + name);
        // The frame runs even when nothing matched.
        Engine.Frame();
    }

    static void Show()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.buildIndex} {scene.name}{(Time.timeScale == 0 ? ", paused" : "")}, cursor {(Cursor.visible ? "shown" : "hidden")}, screen "
            + $"{Screen.currentResolution.width}X{Screen.currentResolution.height}{(Screen.fullScreen ? " fullscreen" : "")}, quality {QualitySettings.names[QualitySettings.GetQualityLevel()]}");
        var buttons = "";
        foreach (var g in Engine.Live())
        {
            // Each object shows the first of these it has: an enabled Text, an enabled TMP_Text, a
            // slider value with two decimals, a toggle's on or off, or the chosen dropdown option;
            // a dropdown index outside its options gives null, so nothing is printed.
            string shown = g.GetComponent<Text>() is Text t && t.enabled ? t.text
                : g.GetComponent<TMP_Text>() is TMP_Text tmp && tmp.enabled ? tmp.text
                : g.GetComponent<Slider>() is Slider s ? s.value.ToString("0.00", CultureInfo.InvariantCulture)
                : g.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? "on" : "off")
                : g.GetComponent<TMP_Dropdown>() is TMP_Dropdown d ? d.options.ElementAtOrDefault(d.value)?.text
                : null;
            if (shown != null) Console.WriteLine(g.name + ": " + shown);
            if (g.GetComponent<Button>() is Button b) buttons += " " + g.name + (b.interactable ? "" : "(locked)");
        }
        Console.WriteLine("buttons:" + buttons);
        var player = GameObject.Find("Player");
        // Only an active object named Player is found, and it must carry a Renderer with a
        // material set.
        if (player != null) Console.WriteLine($"Player at {player.transform.position}, material {player.GetComponent<Renderer>().sharedMaterial.name}");
    }
}
