/*
 * Plays named sound effects. Awake gives each Sound its own AudioSource, and Update re-reads the
 * stored effects volume every frame so slider changes apply at once. Play and Stop look sounds up
 * by name and set soundisplaying.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class audiomanagerEffects : MonoBehaviour
{
    public bool soundisplaying;

    public Sound[] sounds;

    public static audiomanagerEffects instance;

    private void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            // Uses the stored effects volume with a 0.5 default; each Sound's own volume field is
            // not used here.
            s.source.volume = PlayerPrefs.GetFloat("effectsvolume", 0.5f);
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Sound s in sounds)
        {
            s.source.volume = PlayerPrefs.GetFloat("effectsvolume");
        }
    }

    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
        soundisplaying = true;

        // Clears soundisplaying after the clip's length in seconds, e.g. 2.5 seconds for a
        // 2.5-second clip.
        Invoke("ClipEnded", s.source.clip.length);
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
        soundisplaying = false;
    }

    public void ClipEnded()
    {
        soundisplaying = false;
    }
}
