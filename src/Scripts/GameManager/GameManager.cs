/*
 * Holds the scene-level game state: the GM instance, the in-game flag that drives cursor hiding,
 * the player's key bindings, and the scene changes for restarting, advancing and picking levels.
 * Awake claims GM, sets ingame from the active scene and loads each binding from PlayerPrefs, so
 * scripts such as PlayerMovement read bindings through GameManager.GM. Picking a level starts a
 * fade animation and a coroutine that waits for FadeComplete before loading the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public bool ingame;
    public Animator animator;


    private void Awake()
    {
        // The first GameManager to wake becomes GM, and any later one destroys its own GameObject.
        if (GM == null)
        {
            GM = this;
        }
        else if (GM != null)
        {
            Destroy(gameObject);
        }
        // In game means any scene other than build index 0, EndMenu or LVL20StandardEnd.
        if (SceneManager.GetActiveScene().buildIndex != 0 && SceneManager.GetActiveScene().name != "EndMenu" && SceneManager.GetActiveScene().name != "LVL20StandardEnd")
        {
            ingame = true;
        }
        else
        {
            ingame = false;
        }
        // Bindings are stored as KeyCode names, and Enum.Parse throws if a stored string matches
        // no KeyCode name.
        forward = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("forwardkey", "W"));
        back = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("backkey", "S"));
        left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("leftkey", "A"));
        right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rightkey", "D"));
        pauseresume = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pauseresumekey", "Escape"));
        ocib = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocibkey", "I"));
        ocrlb = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ocrlbkey", "R"));
    }

    void Update()
    {
        // Holding the right mouse button shows the cursor during play.
        if (ingame == true && Input.GetMouseButton(1) == false)
        {
            Cursor.visible = false;
        }
        else
        {
            Cursor.visible = true;
        }
    }

    public KeyCode forward { get; set; }
    public KeyCode back { get; set; }
    public KeyCode left { get; set; }
    public KeyCode right { get; set; }
    public KeyCode pauseresume { get; set; }
    public KeyCode ocib { get; set; }
    public KeyCode ocrlb { get; set; }


    public void RestartLevel()
    {
        GameObject.Find("Player").GetComponent<PlayerMovement>().playercanmove = true;
        GameObject.Find("Player").GetComponent<PlayerMovement>().playerdieing = false;

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void LevelComplete()
    {
        int levelReached = PlayerPrefs.GetInt("levelreached");
        int levelsCompleted = PlayerPrefs.GetInt("levelscompleted");

        // Progress only advances when finishing the furthest unlocked level: on scene 3 with
        // levelreached 3 it becomes 4 and levelscompleted goes up by one, while replaying scene 2
        // changes nothing.
        if (SceneManager.GetActiveScene().buildIndex == levelReached)
        {
            PlayerPrefs.SetInt("levelreached", levelReached + 1);
            PlayerPrefs.SetInt("levelscompleted", levelsCompleted + 1);
        }
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void BackToMainMenuFromFinish()
    {
        SceneManager.LoadScene(0);
        Cursor.visible = true;
    }

    public bool fadecompletecheckrunning;
    public bool fadecomplete;

    public void FadeComplete()
    {
        fadecomplete = true;
    }

    /// <summary>
    /// Polls once per frame until FadeComplete has set fadecomplete, then loads the chosen level
    /// and hides the cursor.
    /// </summary>
    IEnumerator WaitUntilAnimationFinish(int level)
    {
        while (true)
        {
            if (fadecomplete == true)
            {
                SceneManager.LoadScene(level);
                ingame = true;
                Cursor.visible = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    public static GameManager GM;
    public void LoadSelectedLevel(int level)
    {
        // An open reset confirmation is closed first, and the fade and load happen either way.
        if (FindObjectOfType<Cuberobberstats>().confirmationUIopen == false)
        {
            animator.SetTrigger("FadeToSelectedLevel");
            StartCoroutine(WaitUntilAnimationFinish(level));
        }
        else
        {
            FindObjectOfType<Cuberobberstats>().No();
            animator.SetTrigger("FadeToSelectedLevel");
            StartCoroutine(WaitUntilAnimationFinish(level));
        }
    }
}
