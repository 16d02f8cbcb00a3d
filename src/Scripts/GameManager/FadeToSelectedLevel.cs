/*
 * Passes a fade-complete notice on to the scene's GameManager when called.
 */
using UnityEngine;

public class FadeToSelectedLevel : MonoBehaviour
{
    public void FadeComplete()
    {
        FindObjectOfType<GameManager>().FadeComplete();
    }
}
