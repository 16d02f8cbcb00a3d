/*
 * Fills three how-to-play pages with the saved key names and rebuilds them every frame, so
 * rebinding in settings shows at once.
 */
using UnityEngine;
using TMPro;

public class howtoplaytext : MonoBehaviour
{
    public TMP_Text page3text;
    public TMP_Text page8text;
    public TMP_Text page9text;
    void Update()
    {
        // The names come from the same PlayerPrefs keys that GameManager parses into KeyCodes.
        page3text.text = "The blue cube is you. Use " + PlayerPrefs.GetString("forwardkey") + ", " + PlayerPrefs.GetString("backkey") + ", " + PlayerPrefs.GetString("leftkey") + " and " + PlayerPrefs.GetString("rightkey") + " to move the blue cube around the green platform.";
        page8text.text = "If you press " + PlayerPrefs.GetString("ocibkey") + " during a level, a menu will come up reminding you of what each colour represents for the pack you are currently using.";
        page9text.text = "If you press " + PlayerPrefs.GetString("ocrlbkey") + " during a level, a button will come up to reset the current level you are on. It will restart the level in case you got stuck or glitched.";
    }
}
