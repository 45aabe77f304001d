/*
 * Checks the game manager's score, coin and upgrade arithmetic and how the HUD texts follow it,
 * each test in a freshly loaded Tutorial. Negative coin amounts subtract, game over blocks
 * everything but coins, and an upgrade either is paid in full or changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreAndCoinsTests : RunTest
{
    [Fact]
    public void ScoreAndCoinsAddUpAndShow()
    {
        Load("Tutorial");
        game.AddScore(10);
        game.AddScore(5);
        game.AddCoins(5);
        game.AddCoins(-2);
        Assert.Equal("Score: 15", Hud<Text>("ScoreText").text);
        // AddCoins updates the text at once, with no frame stepped: 5 minus 2 shows 3.
        Assert.Equal("3", Hud<Text>("CoinsText").text);

        game.Coins = 7;
        // A value set straight on Coins is only expected on screen after a frame is stepped.
        Host.Step();
        Assert.Equal("7", Hud<Text>("CoinsText").text);
    }

    [Fact]
    public void AfterGameOverOnlyCoinsCountAndTheGameOverTextShows()
    {
        Load("Tutorial");
        game.gameOver = true;
        game.AddScore(10);
        game.AddJetPack(4);
        game.AddMagnet(3);
        game.AddCoins(5);
        Host.Step();

        Assert.Equal(0, game.Score);
        Assert.Equal(0f, game.JetPacks);
        Assert.Equal(0f, game.GrappleHooks);
        Assert.Equal(5, game.Coins);
        Text gameOver = Hud<Text>("GameOverText");
        Assert.True(gameOver.enabled);
        Assert.True(gameOver.GetComponent<Animator>().GetBool("GameOver"));
    }

    [Fact]
    public void EachUpgradeCosts150CoinsAndChangesItsOffsetOnlyWhenPaid()
    {
        Load("Tutorial");
        game.AddCoins(600);
        Assert.True(game.UpgradeJetPack());
        Assert.True(game.UpgradeImmunity());
        Assert.True(game.UpgradeAntacid());
        Assert.True(game.UpgradeMagnet());
        // Four upgrades at 150 each spend exactly the 600 added.
        Assert.Equal(0, game.Coins);
        Assert.Equal(new[] { 210, 95, 160, 160 }, Offsets());

        game.AddCoins(149);
        // 149 is one coin short of the price, so each upgrade fails, spends nothing and leaves the
        // offsets as they were.
        Assert.False(game.UpgradeJetPack());
        Assert.False(game.UpgradeImmunity());
        Assert.False(game.UpgradeAntacid());
        Assert.False(game.UpgradeMagnet());
        Assert.Equal(149, game.Coins);
        Assert.Equal(new[] { 210, 95, 160, 160 }, Offsets());
    }

    int[] Offsets()
    {
        return new[] { game.jetPackUseOffset, game.slowCounterOffset, game.unSlowCounterOffset, game.magnetCounterOffset };
    }
}
