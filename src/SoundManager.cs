using UnityEngine;

/// <summary>
/// A single instance that survives scene changes, as InfoManager does; it plays the music and mutes
/// or unmutes it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    // Singleton instance settings 
    public static SoundManager instance;

    // Music player
    private AudioSource Music;

    // True while the music is muted
    public bool IsMuted
    {
        get { return Music.mute; }
    }

    private void Start()
    {
        // A second copy loaded with a later scene destroys itself, so the music plays on
        if (instance == null)
        {
            instance = this;
            Music = GetComponent<AudioSource>();
            // Don't destroy it on load so it stays active between scenes 
            DontDestroyOnLoad(instance.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Function to mute or unmute the music
    public void ChangeSoundSetting(bool Mute)
    {
        Music.mute = Mute;
    }
}
