/*
 * Shows a gold counter only in the scene with build index 20; GoldCheck plays the completion
 * sound, fades out and freezes the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoldCollected : MonoBehaviour
{
    void Awake()
    {
        if (SceneManager.GetActiveScene().buildIndex == 20)
        {
            gameObject.GetComponent<Text>().enabled = true;
            // The count is read from PlayerPrefs, so a saved value of 2 shows "Gold Collected:
            // 2/3", and an unset key shows 0.
            gameObject.GetComponent<Text>().text = "Gold Collected: " + PlayerPrefs.GetInt("bonusgoldstandard") + "/3";
        }
        else
        {
            gameObject.GetComponent<Text>().enabled = false;
        }
    }

    public void GoldCheck()
    {
        FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
        FindObjectOfType<Fade>().FadeToNextLevel();
        FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
    }
}
