/*
 * Hides this object each frame once the scene's UnlockableObstacleTrigger reports unlocked;
 * inactive objects get no Update, so it stays hidden.
 */
using UnityEngine;

public class UnlockableObstacle : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<UnlockableObstacleTrigger>().obstaclesunlocked)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
