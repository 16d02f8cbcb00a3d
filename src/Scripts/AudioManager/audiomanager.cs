/*
 * Gives each configured Sound its own AudioSource on this object during Awake, then starts the
 * "Music" entry in Start, and Play looks entries up by name.
 */
using UnityEngine;
using UnityEngine.Audio;

public class audiomanager : MonoBehaviour
{
    public Sound[] sounds;
    public static audiomanager instance;

    void Awake()
    {

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            // Every source takes the saved music volume, defaulting to 0.3, rather than a value
            // from its Sound.
            s.source.volume = PlayerPrefs.GetFloat("musicvolume", 0.3f);
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }
    void Start()
    {
        Play("Music");
    }

    public void Play(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }


}
