/*
 * Each frame, locks level-select buttons beyond the saved progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public GameObject confirmationUI;
    public Image confirmationUIImage;
    public bool confirmationUIopen;
    public Button[] levelbuttons;
    void Update()
    {
        // The default of 1 leaves only button 0 open. With levelreached at 3, the buttons from
        // index 3 up are locked. Buttons are never re-enabled here.
        int levelReached = PlayerPrefs.GetInt("levelreached", 1);

        for (int i = 0; i < levelbuttons.Length; i++)
        {
            if (i + 1 > levelReached)
                levelbuttons[i].interactable = false;
        }

    }
}
