/*
 * Moves the player to the start of the next area, at (100,1,0) or (100,1,100). It first calls
 * Respawnvoid and then resets the player's rotation.
 */
using UnityEngine;

public class Lvl20standardcamera : MonoBehaviour
{
    public Transform player;

    public void p1top2()
    {
        // A running ButtonTrigger timer is ended before leaving the first area.
        if (FindObjectOfType<ButtonTrigger>().timeractive == true)
        {
            FindObjectOfType<ButtonTrigger>().StartEndCoroutine();
        }
        FindObjectOfType<PlayerMovement>().Respawnvoid();
        player.position = new Vector3(100, 1, 0);
        player.eulerAngles = new Vector3(0f, 0f, 0f);
    }

    public void p2top3()
    {
        FindObjectOfType<PlayerMovement>().Respawnvoid();
        player.position = new Vector3(100, 1, 100);
        player.eulerAngles = new Vector3(0f, 0f, 0f);
    }
}
