/*
 * On a first run, when the PlayerPrefsInitialized flag is not 1, restores default settings and
 * fresh stats, then sets the flag.
 */
using UnityEngine;

public class PlayerPrefsInitializer : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("PlayerPrefsInitialized") != 1)
        {
            FindObjectOfType<SettingsMenuChanges>().ResetSettingsToDefault();
            FindObjectOfType<Cuberobberstats>().Yes();
            PlayerPrefs.SetInt("PlayerPrefsInitialized", 1);
        }
    }
}
