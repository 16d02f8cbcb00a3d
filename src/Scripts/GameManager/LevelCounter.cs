/*
 * Writes the active scene's build index into textlevel every frame as the current level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCounter : MonoBehaviour
{
    public Text textlevel;
    public int levelcountervalue;
    // Update is called once per frame
    void Update()
    {
        textlevel.text = "Current Level: " + (SceneManager.GetActiveScene().buildIndex).ToString();
    }
}
