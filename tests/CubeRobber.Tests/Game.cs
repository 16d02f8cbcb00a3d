using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example on a fresh prefs file (a first run) and types commands, as a player would.
public abstract class Game
{
    /// <summary>
    /// Each test gets a new file, because xUnit builds a new instance per test, so no saved
    /// progress leaks between tests.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "cuberobber-" + Guid.NewGuid() + ".txt");
    readonly StringWriter output = new StringWriter();

    protected Game()
    {
        Console.SetOut(output);
        PauseMenu.GameIsPaused = false; // a static of src/ that a new run of the game starts without
        Program.Begin(prefs);
    }

    // Runs the commands and returns what they printed.
    protected string Run(params string[] commands)
    {
        // Marks where this call's output starts, so text from construction or earlier calls is
        // left out.
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) Program.Run(c);
        return output.ToString().Substring(from);
    }

    protected string Show() => Run("show");
    protected static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    protected static Vector3 Player => GameObject.Find("Player").transform.position;
    /// <summary>
    /// A split gives one more piece than there are matches: "a,b" split on "," gives 2 pieces for 1
    /// match.
    /// </summary>
    protected static int Count(string text, string part) => text.Split(part).Length - 1;

    // Opens a level from the menu (reloaded with the level reached, as after finishing the one before) and waits
    // out the fade and the cube's respawn blink.
    protected void Play(int level)
    {
        // The menu is reloaded only when progress must rise. A level already reached is clicked
        // from the menu as it stands.
        if (level > PlayerPrefs.GetInt("levelreached"))
        {
            PlayerPrefs.SetInt("levelreached", level);
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            Run("wait 0.02");
        }
        Run("click Level" + level, "wait 1.1", "wait 1.2");
    }
}
