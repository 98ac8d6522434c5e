using UnityEngine;

/// <summary>
/// Plays the game's named sounds, each through its own AudioSource. Kept across scene loads while
/// it lives; a copy in a newly loaded scene removes itself.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public Sound[] sounds;

    private void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        Sound s = Find(name);
        if (s != null)
        {
            s.source.Play();
        }
    }

    public void Pause(string name)
    {
        Sound s = Find(name);
        if (s != null)
        {
            s.source.Pause();
        }
    }

    /// <summary>
    /// Whether the named sound is playing now.
    /// </summary>
    public bool CheckPlay(string name)
    {
        Sound s = Find(name);
        return s != null && s.source.isPlaying;
    }

    // An unknown name is a warning, not a throw.
    private Sound Find(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound not found: " + name);
        }
        return s;
    }
}

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public bool loop;
    [HideInInspector]
    public AudioSource source;
}
