/*
 * Toggles a reset-level panel with the key stored in GameManager.GM.ocrlb. While the panel is
 * open, the ingame flag is set false and the cursor is shown, and closing it does the reverse.
 * ResetLevel plays the losing sound and starts the same-level fade.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour
{
    public GameObject ResetButtonUI;
    public static bool ResetButtonOpen = false;

    public void OpenResetButton()
    {
        ResetButtonUI.SetActive(true);
        ResetButtonOpen = true;
    }
    public void CloseResetButton()
    {
        ResetButtonUI.SetActive(false);
        ResetButtonOpen = false;
    }
    void Start()
    {
        ResetButtonUI.SetActive(false);
        ResetButtonOpen = false;
    }
    void Update()
    {
        if (Input.GetKeyDown(GameManager.GM.ocrlb))
        {
            if (ResetButtonOpen == false)
            {
                OpenResetButton();
                // Clearing ingame and showing the cursor lets the panel's buttons be clicked.
                FindObjectOfType<GameManager>().ingame = false;
                Cursor.visible = true;
            }
            else
            {
                CloseResetButton();
                FindObjectOfType<GameManager>().ingame = true;
                Cursor.visible = false;
            }
        }
    }
    public void ResetLevel()
    {
        FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
        FindObjectOfType<Fade>().FadeToSameLevel();
    }
}
