/*
 * Keeps one startrun object across scene loads; the first one stores startrun as 0 in PlayerPrefs
 * and hides Startrun.
 */
using UnityEngine;
using UnityEngine.UI;

public class startrun : MonoBehaviour
{
    public static startrun instance;

    public GameObject Startrun;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            // Returning here stops duplicates from resetting the saved value.
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        PlayerPrefs.SetInt("startrun", 0);
        Startrun.SetActive(false);
    }
}
