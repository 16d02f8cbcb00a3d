/*
 * Keeps one copy of this object alive across scene loads.
 */
using UnityEngine;

public class canvassettings : MonoBehaviour
{
    public static canvassettings instance;
    private void Awake()
    {
        // The first instance is stored in the static field and kept. Any later copy destroys
        // itself and returns before DontDestroyOnLoad.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
