/*
 * Lets the player collect the third and last gold by touching this object, then fades out to end
 * the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold3 : MonoBehaviour
{
    public Text goldcollected;
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // The count goes from 2 to 3 only if both earlier golds were taken. If it is any other
            // value, the level still ends and the count stays the same.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 2)
            {
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 3);
                goldcollected.text = "Gold Collected: 3/3";
                FindObjectOfType<Fade>().FadeToNextLevel();
            }
            else
            {
                FindObjectOfType<Fade>().FadeToNextLevel();
            }
        }
    }
}
