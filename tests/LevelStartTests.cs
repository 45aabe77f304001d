/*
 * Checks what the manager sets up when a run starts. It should publish its inspector sets as
 * statics, keep one manager across scene loads, reset counters per level and start the scene's
 * music.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelStartTests : RunTest
{
    [Fact]
    public void AwakePublishesTheLevelSetsAndOneManagerIsKeptAcrossScenes()
    {
        // Assert.Same needs the very arrays, not copies.
        Assert.Same(game.backgroundsLv1_Set, GameManager.backgroundsLv1);
        Assert.Same(game.obstacleSetsLv1_Set, GameManager.obstacleSetsLv1);
        Assert.Same(game.collectiblesLv1_Set, GameManager.collectiblesLv1);
        Assert.Same(game.obstaclesLv1_Set, GameManager.obstaclesLv1);
        Assert.Same(game.goodCollectiblesLv4_Set, GameManager.goodCollectiblesLv4);
        Assert.True(GameManager.backgroundsLv1Ordered && GameManager.obstacleSetsLv1Ordered);
        Assert.Equal(2, GameManager.startAfterxLv1);
        Assert.Equal("MainMenu", Music());
        Assert.Equal(0, game.Score);

        game.IncBG();
        game.IncObs();
        Assert.Equal(1, GameManager.currentBG);
        Assert.Equal(1, GameManager.currentObs);

        Load("Tutorial");
        // Loading a level should reset the background counter that IncBG raised to 1.
        Assert.Equal(0, GameManager.currentBG);
        Load("MainMenu");
        Assert.Same(game, GameManager.gc);
        Assert.False(game == null);
    }

    [Fact]
    public void StartInALevelHidesTheScreensAndInvertsGravityInLevel4()
    {
        // EndRun removes the old manager, so gc compares equal to null and Level4's layout builds
        // a fresh one.
        Scenes.Start("Level4");
        Host.Step();
        game = GameManager.gc;

        Assert.True(game.gravInversionActive);
        Assert.False(Hud<Text>("GameOverText").enabled);
        Assert.False(Hud<Animator>("LevelCompleteCanvas").GetBool("LevelComplete"));
        Assert.Equal("Level4", Music());
    }
}
