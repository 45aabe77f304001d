/*
 * Plays a one-shot sound for each kind of collectible through the AudioSource on the same
 * GameObject. Each Play method passes its clip to PlayOneShot, so sounds from quick successive
 * pickups overlap instead of cutting each other off.
 */
using UnityEngine;

public class CollectibleSounds : MonoBehaviour
{
    AudioSource audio;
    /// <summary>
    /// Each clip is set in the Inspector and played by its matching Play method below.
    /// </summary>
    public AudioClip basicClip;
    public AudioClip coinClip;
    public AudioClip jetPackClip;
    public AudioClip grappleHookClip;
    public AudioClip badIngredientClip;
    public AudioClip goodIngredientClip;
    public AudioClip antacidClip;

    // Start is called before the first frame update
    void Start()
    {
        // The Play methods use this cached reference, so they need Start to have run first.
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayCoinCollectClip()
    {
        audio.PlayOneShot(coinClip);
    }
    public void PlayBasicCollectClip()
    {
        audio.PlayOneShot(basicClip);
    }
    internal void PlayJetPackCollectClip()
    {
        audio.PlayOneShot(jetPackClip);
    }

    internal void PlayGrappleCollectClip()
    {
        audio.PlayOneShot(grappleHookClip);
    }

    internal void PlayBadIngredientCollectClip()
    {
        audio.PlayOneShot(badIngredientClip);
    }

    internal void PlayGoodIngredientCollectClip()
    {
        audio.PlayOneShot(goodIngredientClip);
    }
    internal void PlayAntacidCollectClip()
    {
        audio.PlayOneShot(antacidClip);
    }
}
