/*
 * Completes the level when the object named "Player" collides with this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
    private void OnCollisionEnter(Collision collisionInfo)
    {
        // The contact counts only while the player can move and no effect sound is playing, so
        // repeated touches during the fade do nothing.
        if (collisionInfo.collider.name == "Player" && GameObject.Find("Player").GetComponent<PlayerMovement>().playercanmove == true && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
        {
            FindObjectOfType<audiomanagerEffects>().Play("LevelComplete");
            FindObjectOfType<Fade>().FadeToNextLevel();
            FindObjectOfType<PlayerMovement>().ImmobilizePlayer();
        }
    }
}
