/*
 * Runs a timed button. When the player leaves contact with it, the obstacle is hidden and a
 * one-second countdown shows on the timer text. When the count ends, End flashes the timer and
 * locks the obstacle again. Update matches the obstacle's active state to buttonobstaclesunlocked
 * every frame, and StartEndCoroutine lets other code start the lock sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonTrigger : MonoBehaviour
{
    public bool timeractive;

    public GameObject buttonobstacle;
    private bool buttonobstaclesunlocked = false;


    public int time;
    private int timeremaining;
    public Text timer;
    private float flashtime = 0.2f;

    void Update()
    {
        if (buttonobstaclesunlocked == true)
        {
            buttonobstacle.SetActive(false);
        }
        else if (buttonobstaclesunlocked == false)
        {
            buttonobstacle.SetActive(true);
        }
    }

    public void StartEndCoroutine()
    {
        StartCoroutine(End());
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.tag == "Player")
        {
            if (buttonobstaclesunlocked == false)
            {
                StartCoroutine(UnlockButtonObstacles());
            }
        }
    }

    IEnumerator UnlockButtonObstacles()
    {
        FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
        timeractive = true;
        Debug.Log("button hit");
        buttonobstaclesunlocked = true;
        timer.enabled = true;
        timeremaining = time;
        timer.text = timeremaining.ToString();
        // With time 5 the text reads 5, 4, 3, 2, 1, 0, with one tick sound per second.
        for (int i = 0; i < time; i++)
        {
            FindObjectOfType<audiomanagerEffects>().Play("Timer");
            yield return new WaitForSeconds(1f);
            timeremaining = timeremaining - 1;
            timer.text = timeremaining.ToString();
        }
        timeractive = false;
        StartCoroutine(End());
    }

    IEnumerator End()
    {
        FindObjectOfType<audiomanagerEffects>().Play("TimerEnd");
        // Five on-off flashes at a flashtime of 0.2 s take 2 s and leave the timer hidden.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(flashtime);
            timer.enabled = true;
            yield return new WaitForSeconds(flashtime);
            timer.enabled = false;
        }
        buttonobstaclesunlocked = false;
        StopAllCoroutines();
        FindObjectOfType<audiomanagerEffects>().Play("ObstacleUnlocked/Locked");
    }
}
