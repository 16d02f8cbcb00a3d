/*
 * Shows or hides the assigned SettingsMenu object; closing also stops the LevelComplete sound on
 * the first audiomanagerEffects found.
 */
using UnityEngine;

public class settingsmenuvisible : MonoBehaviour
{
    public GameObject SettingsMenu;

    public void OpenSettingsMenu()
    {
        SettingsMenu.SetActive(true);
    }

    public void CloseSettingsMenu()
    {
        FindObjectOfType<audiomanagerEffects>().Stop("LevelComplete");
        SettingsMenu.SetActive(false);
    }
}
