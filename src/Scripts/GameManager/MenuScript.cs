/*
 * Main menu button handlers that open the settings menu or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public void Settings()
    {
        FindObjectOfType<settingsmenuvisible>().OpenSettingsMenu();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

}
