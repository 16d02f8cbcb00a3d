/*
 * Shows lifetime stats read from PlayerPrefs and runs a yes/no confirmation panel for wiping them.
 * ResetStats toggles the panel and confirmationUIopen together, Yes clears progress and refreshes
 * the labels, and No just closes the panel. Other scripts read confirmationUIopen and call Yes and
 * No directly.
 */
using UnityEngine;
using TMPro;

public class Cuberobberstats : MonoBehaviour
{
    public TMP_Text totalbonusgoldcollected;
    public TMP_Text totallevelscompleted;
    public GameObject confirmationUI;
    /// <summary>
    /// Mirrors the panel's active state, and every method that shows or hides confirmationUI
    /// updates it too.
    /// </summary>
    public bool confirmationUIopen;

    void Start()
    {
        totalbonusgoldcollected.text = "Total Bonus Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard");
        totallevelscompleted.text = "Total Levels Completed: " + PlayerPrefs.GetInt("levelscompleted");
    }

    public void ResetStats()
    {
        if (confirmationUIopen == true)
        {
            confirmationUI.SetActive(false);
            confirmationUIopen = false;
        }
        else
        {
            confirmationUI.SetActive(true);
            confirmationUIopen = true;
        }
    }

    public void Yes()
    {
        // Resets progress to a fresh start with level 1 unlocked and both counters at zero, then
        // rereads them so the labels show 0.
        PlayerPrefs.SetInt("levelreached", 1);
        PlayerPrefs.SetInt("levelscompleted", 0);
        PlayerPrefs.SetInt("bonusgoldstandard", 0);
        confirmationUI.SetActive(false);
        confirmationUIopen = false;
        totalbonusgoldcollected.text = "Total Bonus Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard");
        totallevelscompleted.text = "Total Levels Completed: " + PlayerPrefs.GetInt("levelscompleted");
    }

    public void Applyfirststats()
    {
        confirmationUI.SetActive(false);
        confirmationUIopen = false;
        totalbonusgoldcollected.text = "Total Bonus Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard");
        totallevelscompleted.text = "Total Levels Completed: " + PlayerPrefs.GetInt("levelscompleted");
    }

    public void No()
    {
        confirmationUI.SetActive(false);
        confirmationUIopen = false;
    }
}
