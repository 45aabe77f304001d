/*
 * Checks, against the example's own scenes, how the game manager moves between scenes and what
 * each load resets or keeps. Every test starts from the fresh run the base class builds, so
 * assertions see the state after a scene's first stepped frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests : RunTest
{
    [Fact]
    public void GoToNextLevelLoadsTheSceneThatFollowsTheLevel()
    {
        // Each call loads the scene that follows the named level: Tutorial leads to build index 5,
        // Level4 to 8, and Level5 wraps back to 0.
        game.GoToNextLevel("Tutorial");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        game.GoToNextLevel("Level4");
        Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
        game.GoToNextLevel("Level5");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EachLoadResetsTheRunFindsTheHudAndPlaysTheScenesMusic()
    {
        Load("Tutorial");
        game.AddScore(10);
        game.GoodIngredientCollected("Bread(Clone)");
        game.gameOver = true;
        game.isPaused = true;
        game.levelComplete = true;

        // A reload of the same level keeps its ingredients
        Load("Tutorial");
        Assert.Equal(0, game.Score);
        Assert.False(game.gameOver || game.isPaused || game.levelComplete);
        Assert.True(game.HasThisBeenCollected("Bread"));
        // and the first pickup on the new slots keeps them too
        game.GoodIngredientCollected("Tomato(Clone)");
        Assert.True(game.HasThisBeenCollected("Bread") && game.HasThisBeenCollected("Tomato"));
        game.AddScore(5);
        Assert.Equal("Score: 5", Hud<Text>("ScoreText").text);
        Assert.Equal("Tutorial", Music());

        // A new level sets up its own
        Load("Level4");
        // Level4 sets its own ingredient flags in place of the Bread and Tomato pickups kept from
        // Tutorial.
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 0 }, game.IngredientsCollected);
        Assert.True(game.gravInversionActive);
        Assert.Equal("Level4", Music());

        // Any other scene turns gravity inversion off again
        Load("Tutorial");
        Assert.False(game.gravInversionActive);
    }

    [Fact]
    public void GoToMainMenuKeepsCoinsAndUpgrades()
    {
        Load("Tutorial");
        game.AddCoins(160);
        game.UpgradeMagnet();
        game.GoToMainMenu();
        // The menu load takes effect only once a frame is stepped.
        Host.Step();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // 160 coins less the 150 the magnet upgrade costs leaves 10, and both the coins and the
        // offset survive the trip to the menu.
        Assert.Equal(10, game.Coins);
        Assert.Equal(160, game.magnetCounterOffset);
        Assert.Equal("MainMenu", Music());
    }
}
