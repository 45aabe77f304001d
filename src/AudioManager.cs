using UnityEngine;

public class AudioManager : MonoBehaviour
{
    static AudioManager instance;

    // One background clip per scene, each named after its scene
    public AudioClip[] levelMusic;

    AudioSource source;

    void Awake()
    {
        // The first one is kept; it lives on an object that survives scene loads
        if(instance == null)
        {
            instance = this;
        }
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the scene's clip, looping. A scene without a clip leaves the music as it is.
    /// </summary>
    public static void PlayThisLevelBGM(string sceneName)
    {
        foreach(AudioClip clip in instance.levelMusic)
        {
            if(clip.name == sceneName)
            {
                instance.source.clip = clip;
                instance.source.loop = true;
                instance.source.Play();
                return;
            }
        }
    }
}
