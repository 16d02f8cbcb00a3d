/*
 * Pauses and resumes play with the key stored in GameManager.GM.pauseresume, and handles the pause
 * menu's buttons. The pause state is kept in static flags and in GameManager's ingame flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public Image fader;
    public static bool SettingsMenuOpen;
    public GameObject PauseMenuUI;
    public GameObject MainMenu;

    void Update()
    {
        // Presses are ignored while the fader image is enabled, so the game can't be paused
        // mid-fade.
        if (Input.GetKeyDown(GameManager.GM.pauseresume) && fader.enabled == false)
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    public void Resume()
    {
        // Settings is closed first, so resuming from inside the settings screen leaves no stray
        // panel open.
        FindObjectOfType<settingsmenuvisible>().CloseSettingsMenu();
        PauseMenuUI.SetActive(false);
        SettingsMenuOpen = false;
        GameIsPaused = false;
        Time.timeScale = 1f;
        FindObjectOfType<GameManager>().ingame = true;
        Cursor.visible = false;
    }

    void Pause()
    {
        // A timeScale of 0 freezes time-based updates and physics, but Update still runs, so the
        // key can resume play.
        Time.timeScale = 0f;
        GameIsPaused = true;
        PauseMenuUI.SetActive(true);
        FindObjectOfType<GameManager>().ingame = false;
        Cursor.visible = true;
    }

    public void Settings()
    {
        FindObjectOfType<settingsmenuvisible>().OpenSettingsMenu();
        SettingsMenuOpen = true;
    }

    public void SettingsBack()
    {
        FindObjectOfType<settingsmenuvisible>().CloseSettingsMenu();
        SettingsMenuOpen = false;
    }

    public void ExitToLevelSelect()
    {
        // timeScale is global and stays set across scene loads, so it is put back to 1 first.
        // Otherwise the loaded scene would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
        FindObjectOfType<GameManager>().ingame = false;
        Cursor.visible = true;
        // The static pause flag also stays set across loads, so it is cleared here.
        GameIsPaused = false;
        MainMenu.SetActive(true);
    }
}
