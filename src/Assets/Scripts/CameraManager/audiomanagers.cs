/*
 * Keeps one audiomanagers object alive across scene loads; later copies destroy their own object
 * in Awake before it can persist.
 */
using UnityEngine;
using UnityEngine.UI;

public class audiomanagers : MonoBehaviour
{
    public static audiomanagers instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
