/*
 * Sets fade animator triggers, and passes restart and level-complete requests on to whichever
 * GameManager is found in the scene at the time of the call.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    public Animator animator;
    public void FadeToNextLevel()
    {
        animator.SetTrigger("FadeOut");
    }
    public void FadeToSameLevel()
    {
        animator.SetTrigger("FadeSameLevel");
    }
    public void RestartLevel()
    {
        FindObjectOfType<GameManager>().RestartLevel();
    }
    public void LevelComplete()
    {
        FindObjectOfType<GameManager>().LevelComplete();
    }
}
