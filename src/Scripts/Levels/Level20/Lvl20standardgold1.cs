/*
 * Lets the player collect the first of three golds by touching this object, then starts the camera
 * move to the second area.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold1 : MonoBehaviour
{
    public Animator cameraanimator;
    public Text goldcollected;

    private void OnCollisionEnter(Collision collisionInfo)
    {
        // The player is found by tag here. Touches don't count while the player is frozen or an
        // effect sound is playing.
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // Gold is awarded only if the saved count is 0. On a replay with a count of 1 or more,
            // the camera still moves on, but no gold is added.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 0)
            {
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 1);
                goldcollected.text = "Gold Collected: 1/3";
                cameraanimator.SetTrigger("p1top2");
            }
            else
            {
                cameraanimator.SetTrigger("p1top2");
            }
        }
    }
}
