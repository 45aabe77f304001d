/*
 * Checks the timed power-ups. Four jetpack quarters should activate the jetpack, three magnet
 * pickups should last magnetCounterOffset frames, and slow and antacid should each last their
 * offset and cancel each other.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests : RunTest
{
    [Fact]
    public void FourQuartersActivateTheJetpackAndSpendingThemDeactivatesIt()
    {
        Load("Tutorial");
        // Scenes lays out no jetpacks text, so the test attaches one.
        game.jetpacksText = new GameObject("JetPacksText").AddComponent<Text>();
        Animator counter = Hud<Animator>("JetpackUICounter");
        Animator inner = Hud<Animator>("JetpackUICounterInner");

        game.AddJetPack(1);
        game.AddJetPack(1);
        game.AddJetPack(1);
        Host.Step();
        Assert.False(game.jetPackActive);

        game.AddJetPack(1);
        Host.Step();
        Assert.True(game.jetPackActive && inner.GetBool("Active") && counter.GetBool("JetpackFull"));
        Assert.Equal("JetPacks: 1", game.jetpacksText.text);
        game.UsingJetPack(true);
        Assert.True(inner.GetBool("InUse"));

        game.AddJetPack(-4);
        Host.Step();
        Assert.False(game.jetPackActive || inner.GetBool("Active") || counter.GetBool("JetpackFull"));
        // The counter gets one trigger for each AddJetPack call: increment for the four positive
        // calls, decrement for the one negative call.
        Assert.Equal(new[] { "increment", "increment", "increment", "increment", "decrement" }, counter.triggers);
    }

    [Fact]
    public void ThreeMagnetPickupsActivateItUntilItsOffsetInFramesHasPassed()
    {
        Load("Tutorial");
        Player player = GameObject.FindObjectOfType<Player>();
        Animator inner = Hud<Animator>("GrappleUICounterInner");

        game.AddMagnet(1);
        game.AddMagnet(1);
        Host.Step();
        Assert.False(game.magnetActive);

        game.AddMagnet(1);
        Host.Step();
        Assert.True(game.magnetActive && inner.GetBool("Active") && player.magnetEffect.activeSelf);
        game.UsingGrapple();
        Assert.Contains("InUse", inner.triggers);

        // With 150, the magnet should still be on 149 frames after its activating frame and off on
        // the 150th; GrappleHooks should return to 0.
        Host.Step(game.magnetCounterOffset - 1);
        Assert.True(game.magnetActive && player.magnetEffect.activeSelf);
        Host.Step();
        Assert.False(game.magnetActive || inner.GetBool("Active") || player.magnetEffect.activeSelf);
        Assert.Equal(0f, game.GrappleHooks);
    }

    [Fact]
    public void SlowAndAntacidEachEndAfterTheirOffsetAndCancelEachOther()
    {
        Load("Tutorial");
        Animator body = GameObject.Find("Player").GetComponent<Animator>();
        GameObject trail = GameObject.FindObjectOfType<Player>().trailEffect;

        game.SetSlow(true);
        // With 100, the player should still be fat after 100 frames and back to normal on the
        // 101st.
        Host.Step(game.slowCounterOffset);
        Assert.True(body.GetBool("Fat"));
        Host.Step();
        Assert.False(game.isSlowed || body.GetBool("Fat"));

        game.SetUnSlow(true);
        Host.Step(game.unSlowCounterOffset);
        Assert.True(trail.activeSelf);
        Host.Step();
        Assert.False(game.isUnSlowed || trail.activeSelf);

        game.SetSlow(true);
        Host.Step();
        // An antacid during a slow should end it by the next frame and show the trail.
        game.SetUnSlow(true);
        Host.Step();
        Assert.False(game.isSlowed || body.GetBool("Fat"));
        Assert.True(trail.activeSelf);

        // A slow during an antacid should end it at once, with no frame stepped, and make the
        // player fat.
        game.SetSlow(true);
        Assert.False(game.isUnSlowed || trail.activeSelf);
        Assert.True(body.GetBool("Fat"));
    }
}
