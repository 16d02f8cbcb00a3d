/*
 * On the first Player collision, sets obstaclesunlocked (polled by UnlockableObstacle to hide
 * obstacles), shows every buttons entry and plays a sound.
 */
using UnityEngine;

public class UnlockableObstacleTrigger : MonoBehaviour
{
    public bool obstaclesunlocked;

    public GameObject[] buttons;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Player")
        {
            // The flag makes this run once, so later Player hits do nothing.
            if (obstaclesunlocked == false)
            {
                Debug.Log("obstacles unlocked");
                obstaclesunlocked = true;

                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].SetActive(true);
                }

                FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
            }
        }
    }

}
