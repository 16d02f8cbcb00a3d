/*
 * Lets the player collect the second of three golds by touching this object, then starts the
 * camera move to the third area.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl20standardgold2 : MonoBehaviour
{
    public Animator cameraanimator;
    public Text goldcollected;
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Player" && FindObjectOfType<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            // The count must be exactly 1, which means the first gold was taken. If it is 0 or 2
            // or more, the camera moves on and the count stays the same.
            if (PlayerPrefs.GetInt("bonusgoldstandard") == 1)
            {
                FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
                PlayerPrefs.SetInt("bonusgoldstandard", 2);
                goldcollected.text = "Gold Collected: 2/3";
                cameraanimator.SetTrigger("p2top3");
            }
            else
            {
                cameraanimator.SetTrigger("p2top3");
            }
        }
    }
}
