/*
 * Each collect method should add its own clip to the manager's AudioSource as a one-shot, in call
 * order. The looping music clip must stay untouched.
 */
using UnityEngine;
using Xunit;

public class CollectibleSoundsTests : RunTest
{
    [Fact]
    public void EachPickupKindPlaysItsOwnClipOverTheMusic()
    {
        CollectibleSounds sounds = game.GetComponent<CollectibleSounds>();
        sounds.PlayBasicCollectClip();
        sounds.PlayCoinCollectClip();
        sounds.PlayJetPackCollectClip();
        sounds.PlayGrappleCollectClip();
        sounds.PlayBadIngredientCollectClip();
        sounds.PlayGoodIngredientCollectClip();
        sounds.PlayAntacidCollectClip();

        AudioSource source = game.GetComponent<AudioSource>();
        // The order of oneShots must match the order of the seven calls above.
        Assert.Equal(new[] { sounds.basicClip, sounds.coinClip, sounds.jetPackClip, sounds.grappleHookClip,
            sounds.badIngredientClip, sounds.goodIngredientClip, sounds.antacidClip }, source.oneShots);
        Assert.Equal("MainMenu", source.clip.name);
    }
}
