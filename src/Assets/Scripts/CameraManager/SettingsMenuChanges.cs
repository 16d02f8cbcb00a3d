/*
 * Drives a settings menu: UI callbacks save each choice to PlayerPrefs and apply it to Unity
 * (music volume, quality level, fullscreen, resolution). Start, Applyfirstsettings and
 * ResetSettingsToDefault push stored or default values back into the widgets. Key rebinding takes
 * three steps: SendText remembers the button label and shows the prompt, StartAssignment launches
 * the AssignKey coroutine, and OnGUI captures the next key event into newKey. AssignKey then
 * writes that key to GameManager.GM and to PlayerPrefs. Many of the callbacks call No first, which
 * hides the confirmation panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class SettingsMenuChanges : MonoBehaviour
{
    /// <summary>
    /// Panel that ToggleConfirmationUI flips and No hides; it stays hidden after most setting
    /// changes and after a reset.
    /// </summary>
    public GameObject ConfirmationUI;
    /// <summary>
    /// Prompt shown by SendText while a key is awaited; it is disabled again when AssignKey stores
    /// a key or when CancelAssignment runs.
    /// </summary>
    public Text message;

    /// <summary>
    /// Label of the button being rebound, set by SendText. AssignKey writes the new key name into
    /// it, so SendText must run before AssignKey reaches its switch.
    /// </summary>
    private TMP_Text buttonText;

    /// <summary>
    /// Written by OnGUI from the first key event after waitingforkey turns true, and read by
    /// AssignKey once WaitForKey returns.
    /// </summary>
    private KeyCode newKey;

    /// <summary>
    /// Latest GUI event captured in OnGUI, which WaitForKey polls each frame.
    /// </summary>
    private Event keyevent;

    /// <summary>
    /// True from the start of AssignKey until OnGUI captures a key or CancelAssignment runs; while
    /// it is true, StartAssignment will not start a second assignment.
    /// </summary>
    private bool waitingforkey;

    public static SettingsMenuChanges instance;

    public Button keybindingbuttonforward;
    public Button keybindingbuttonback;
    public Button keybindingbuttonleft;
    public Button keybindingbuttonright;
    public Button keybindingbuttonpauseresume;
    public Button keybindingbuttonocib;
    public Button keybindingbuttonocrlb;

    public Toggle fullscreentoggle;

    public Image fullscreencheckmark;

    public Slider musicslider;
    public Slider effectsslider;

    public TMP_Dropdown resolutiondropdown;
    public TMP_Dropdown qualitydropdown;

    /// <summary>
    /// Snapshot of Screen.resolutions whose order matches the dropdown option indices, so
    /// SetResolution can index it with the dropdown value.
    /// </summary>
    private Resolution[] resolutions;

    public void MusicVolume(float musicvolume)
    {
        No();
        PlayerPrefs.SetFloat("musicvolume", musicvolume);
        // Music volume is applied at once to the AudioSource on the first audiomanager found.
        // Effects volume is only stored, because audiomanagerEffects reads it from PlayerPrefs
        // every frame.
        FindObjectOfType<audiomanager>().GetComponent<AudioSource>().volume = musicvolume;
    }
    public void EffectsVolume(float effectsvolume)
    {
        No();
        PlayerPrefs.SetFloat("effectsvolume", effectsvolume);
    }

    public void TestEffectsVolume()
    {
        No();
        // Plays "LevelComplete" through audiomanagerEffects so the current effects volume can be
        // heard.
        FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
    }

    public void SetQuality(int qualityindex)
    {
        No();
        QualitySettings.SetQualityLevel(qualityindex);
        // The stored index is what Start and Applyfirstsettings restore, with 1 as the default.
        PlayerPrefs.SetInt("qualityindex", qualityindex);
    }

    public void SetFullscreen(bool isfullscreen)
    {
        No();
        // Stored as 1 or 0, then read back, so the toggle, the screen mode and the checkmark all
        // match the saved value.
        PlayerPrefs.SetInt("isfullscreen", (isfullscreen) ? 1 : 0);
        fullscreentoggle.isOn = PlayerPrefs.GetInt("isfullscreen") != 0;
        Screen.fullScreen = fullscreentoggle.isOn;
        fullscreencheckmark.enabled = fullscreentoggle.isOn;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Runs only while the stored startrun flag is not 1; the block ends by setting it to 1, so
        // a later Start skips all of it.
        if (PlayerPrefs.GetInt("startrun") != 1)
        {
            // key bindings
            waitingforkey = false;
            keybindingbuttonforward.GetComponentInChildren<TMP_Text>().text = GameManager.GM.forward.ToString();
            keybindingbuttonback.GetComponentInChildren<TMP_Text>().text = GameManager.GM.back.ToString();
            keybindingbuttonleft.GetComponentInChildren<TMP_Text>().text = GameManager.GM.left.ToString();
            keybindingbuttonright.GetComponentInChildren<TMP_Text>().text = GameManager.GM.right.ToString();
            keybindingbuttonpauseresume.GetComponentInChildren<TMP_Text>().text = GameManager.GM.pauseresume.ToString();
            keybindingbuttonocib.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocib.ToString();
            keybindingbuttonocrlb.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocrlb.ToString();

            // music
            float musicvolume = PlayerPrefs.GetFloat("musicvolume", 0.3f);
            musicslider.value = musicvolume;

            // effects
            float effectsvolume = PlayerPrefs.GetFloat("effectsvolume", 0.5f);
            effectsslider.value = effectsvolume;

            // graphics quality
            int qualityindex = PlayerPrefs.GetInt("qualityindex", 1);
            qualitydropdown.value = qualityindex;
            QualitySettings.SetQualityLevel(qualityindex);

            // fullscreen toggle
            int isfullscreen = PlayerPrefs.GetInt("isfullscreen", 1);
            fullscreentoggle.isOn = isfullscreen != 0;
            Screen.fullScreen = fullscreentoggle.isOn;
            fullscreencheckmark.enabled = fullscreentoggle.isOn;

            // resolution
            resolutions = Screen.resolutions;

            resolutiondropdown.ClearOptions();

            List<string> options = new List<string>();

            // Stays 0 if no listed resolution matches the current one.
            int currentResolutionIndex = 0;
            for (int i = 0; i < resolutions.Length; i++)
            {
                // Width 1920 and height 1080 give the label "1920X1080".
                string option = resolutions[i].width + "X" + resolutions[i].height;
                options.Add(option);

                // Only width and height are compared, so when several entries share a size (for
                // example 1920X1080 at two refresh rates), the last match's index wins.
                if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResolutionIndex = i;
                }
            }

            resolutiondropdown.AddOptions(options);
            resolutiondropdown.value = currentResolutionIndex;
            // Needed so the dropdown caption shows the label at the new value.
            resolutiondropdown.RefreshShownValue();

            PlayerPrefs.SetInt("startrun", 1);
        }
    }

    public void No()
    {
        ConfirmationUI.SetActive(false);
    }

    public void ToggleConfirmationUI()
    {
        if (!ConfirmationUI.activeSelf)
        {
            ConfirmationUI.SetActive(true);
        }
        else
        {
            ConfirmationUI.SetActive(false);
        }
    }

    public void ResetSettingsToDefault()
    {
        // music
        PlayerPrefs.SetFloat("musicvolume", 0.3f);
        // Each default is written first and then read back, so the widgets show exactly what is
        // now stored.
        musicslider.value = PlayerPrefs.GetFloat("musicvolume");

        // effects
        PlayerPrefs.SetFloat("effectsvolume", 0.5f);
        effectsslider.value = PlayerPrefs.GetFloat("effectsvolume");

        // graphics quality
        PlayerPrefs.SetInt("qualityindex", 1);
        qualitydropdown.value = PlayerPrefs.GetInt("qualityindex");
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualityindex"));

        // fullscreen toggle
        PlayerPrefs.SetInt("isfullscreen", 1);
        fullscreentoggle.isOn = PlayerPrefs.GetInt("isfullscreen") != 0;
        Screen.fullScreen = fullscreentoggle.isOn;
        fullscreencheckmark.enabled = fullscreentoggle.isOn;

        // resolution
        resolutions = Screen.resolutions;

        resolutiondropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "X" + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        resolutiondropdown.AddOptions(options);
        resolutiondropdown.value = currentResolutionIndex;
        resolutiondropdown.RefreshShownValue();

        // keybindings
        PlayerPrefs.SetString("forwardkey", "W");
        PlayerPrefs.SetString("backkey", "S");
        PlayerPrefs.SetString("leftkey", "A");
        PlayerPrefs.SetString("rightkey", "D");
        PlayerPrefs.SetString("pauseresumekey", "Escape");
        PlayerPrefs.SetString("ocibkey", "I");
        PlayerPrefs.SetString("ocrlbkey", "R");
        // GameManager.GM is updated alongside PlayerPrefs so the new bindings apply without
        // reloading them.
        GameManager.GM.forward = KeyCode.W;
        GameManager.GM.back = KeyCode.S;
        GameManager.GM.left = KeyCode.A;
        GameManager.GM.right = KeyCode.D;
        GameManager.GM.pauseresume = KeyCode.Escape;
        GameManager.GM.ocib = KeyCode.I;
        GameManager.GM.ocrlb = KeyCode.R;
        keybindingbuttonforward.GetComponentInChildren<TMP_Text>().text = GameManager.GM.forward.ToString();
        keybindingbuttonback.GetComponentInChildren<TMP_Text>().text = GameManager.GM.back.ToString();
        keybindingbuttonleft.GetComponentInChildren<TMP_Text>().text = GameManager.GM.left.ToString();
        keybindingbuttonright.GetComponentInChildren<TMP_Text>().text = GameManager.GM.right.ToString();
        keybindingbuttonpauseresume.GetComponentInChildren<TMP_Text>().text = GameManager.GM.pauseresume.ToString();
        keybindingbuttonocib.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocib.ToString();
        keybindingbuttonocrlb.GetComponentInChildren<TMP_Text>().text = GameManager.GM.ocrlb.ToString();

        // Hides the confirmation panel once everything has been reset.
        No();
    }

    // doesn't allow keybinding change or display disconfirmation box when applying initial settings
    public void Applyfirstsettings()
    {
        // music
        float musicvolume = PlayerPrefs.GetFloat("musicvolume", 0.3f);
        musicslider.value = musicvolume;

        // effects
        float effectsvolume = PlayerPrefs.GetFloat("effectsvolume", 0.5f);
        effectsslider.value = effectsvolume;

        // graphics quality
        int qualityindex = PlayerPrefs.GetInt("qualityindex", 1);
        qualitydropdown.value = qualityindex;
        QualitySettings.SetQualityLevel(qualityindex);

        // fullscreen toggle
        int isfullscreen = PlayerPrefs.GetInt("isfullscreen", 1);
        fullscreentoggle.isOn = isfullscreen != 0;
        Screen.fullScreen = fullscreentoggle.isOn;
        fullscreencheckmark.enabled = fullscreentoggle.isOn;

        // resolution
        resolutions = Screen.resolutions;

        resolutiondropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "X" + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        resolutiondropdown.AddOptions(options);
        resolutiondropdown.value = currentResolutionIndex;
        resolutiondropdown.RefreshShownValue();
    }

    public void CancelAssignment()
    {
        message.enabled = false;
        waitingforkey = false;
        // Stopping coroutines ends any pending AssignKey before it stores a key, and clearing
        // waitingforkey lets StartAssignment start again.
        StopAllCoroutines();
    }

    private void OnGUI()
    {
        // Event.current is only meaningful inside OnGUI, so the event is captured here for
        // WaitForKey to see.
        keyevent = Event.current;

        // The first key event seen while waiting is taken, and clearing the flag keeps later
        // events from overwriting newKey.
        if (keyevent.isKey && waitingforkey)
        {
            newKey = keyevent.keyCode;
            waitingforkey = false;
        }
    }

    /// <summary>
    /// KeyName should match one of AssignKey's seven cases; any other string still waits for a key
    /// but changes no binding.
    /// </summary>
    public void StartAssignment(string KeyName)
    {
        No();
        if (!waitingforkey)
        {
            StartCoroutine(AssignKey(KeyName));
        }
    }

    public void SendText(TMP_Text text)
    {
        // Shows the prompt and remembers which label AssignKey will overwrite.
        message.enabled = true;
        buttonText = text;
    }

    /// <summary>
    /// Resumes every frame until the latest captured event is a key event.
    /// </summary>
    IEnumerator WaitForKey()
    {
        while (!keyevent.isKey)
            yield return null;


    }

    /// <summary>
    /// Sets the waiting flag that OnGUI checks, then waits for a key and stores newKey under the
    /// binding named by KeyName.
    /// </summary>
    public IEnumerator AssignKey(string KeyName)
    {
        waitingforkey = true;

        yield return WaitForKey();

        // With no matching case, nothing is bound and the prompt stays visible.
        switch (KeyName)
        {
            case ("forward"):
                GameManager.GM.forward = newKey;
                buttonText.text = GameManager.GM.forward.ToString();
                // Saved as the KeyCode name, so KeyCode.UpArrow is stored as "UpArrow".
                PlayerPrefs.SetString("forwardkey", GameManager.GM.forward.ToString());
                message.enabled = false;
                break;

            case ("back"):
                GameManager.GM.back = newKey;
                buttonText.text = GameManager.GM.back.ToString();
                PlayerPrefs.SetString("backkey", GameManager.GM.back.ToString());
                message.enabled = false;
                break;

            case ("left"):
                GameManager.GM.left = newKey;
                buttonText.text = GameManager.GM.left.ToString();
                PlayerPrefs.SetString("leftkey", GameManager.GM.left.ToString());
                message.enabled = false;
                break;

            case ("right"):
                GameManager.GM.right = newKey;
                buttonText.text = GameManager.GM.right.ToString();
                PlayerPrefs.SetString("rightkey", GameManager.GM.right.ToString());
                message.enabled = false;
                break;

            case ("pauseresume"):
                GameManager.GM.pauseresume = newKey;
                buttonText.text = GameManager.GM.pauseresume.ToString();
                PlayerPrefs.SetString("pauseresumekey", GameManager.GM.pauseresume.ToString());
                message.enabled = false;
                break;

            case ("ocib"):
                GameManager.GM.ocib = newKey;
                buttonText.text = GameManager.GM.ocib.ToString();
                PlayerPrefs.SetString("ocibkey", GameManager.GM.ocib.ToString());
                message.enabled = false;
                break;

            case ("ocrlb"):
                GameManager.GM.ocrlb = newKey;
                buttonText.text = GameManager.GM.ocrlb.ToString();
                PlayerPrefs.SetString("ocrlbkey", GameManager.GM.ocrlb.ToString());
                message.enabled = false;
                break;
        }

        yield return null;
    }

    public void SetResolution(int resolutionindex)
    {
        No();

        // resolutionindex indexes the array filled by Start, Applyfirstsettings or
        // ResetSettingsToDefault, and the current fullscreen state is kept.
        Resolution resolution = resolutions[resolutionindex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
}
