/*
 * Checks the manager's per-slot IngredientsCollected array, which the tests read as 0 for an empty
 * slot, 1 for a needed one and 2 or more for a collected one. It also checks when the level
 * complete screen appears and how the fridge carries one ingredient into the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IngredientTests : RunTest
{
    [Fact]
    public void AShorterNameThanAnEarlierSlotsIsCounted()
    {
        // Level4 needs "Tomatoes" before "Egg"
        Load("Level4");
        // The bare name, without "(Clone)", should still match slot index 1 and not slot 0's
        // longer name.
        game.GoodIngredientCollected("Egg");
        Assert.Equal(2, game.IngredientsCollected[1]);
        Assert.True(game.HasThisBeenCollected("Egg"));
    }

    [Fact]
    public void TheSixthIngredientReportsCollectedAfterItsPickup()
    {
        Load("Level2");
        Assert.False(game.HasThisBeenCollected("Strawberry"));
        // Strawberry is the sixth of Level2's six ingredients, so this checks the last slot, index
        // 5.
        game.GoodIngredientCollected("Strawberry(Clone)");
        Assert.True(game.HasThisBeenCollected("Strawberry"));
    }
}

public class LevelCompletionTests : RunTest
{
    [Fact]
    public void CollectingEveryNeededIngredientShowsTheLevelCompleteScreenOneFrameLate()
    {
        Load("Tutorial");
        Canvas screen = Hud<Canvas>("LevelCompleteCanvas");
        // Before any pickup, slot 1 shows its sprite at alpha 0.8 over a background at 0.2.
        // Collecting it should turn the background green at 0.4.
        Assert.Equal("Bread", Hud<Image>("UIIUngredientSlot1").sprite.name);
        Assert.Equal(new Color(1f, 1f, 1f, 0.8f), Hud<Image>("UIIUngredientSlot1").color);
        Assert.Equal(new Color(1f, 1f, 1f, 0.2f), Hud<Image>("UIIngredientSlotBG1").color);
        Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, game.IngredientsCollected);

        game.GoodIngredientCollected("Bread(Clone)");
        game.GoodIngredientCollected("Tomato(Clone)");
        Host.Step(2);
        Assert.False(screen.enabled);
        Assert.Equal(new Color(0f, 1f, 0f, 0.4f), Hud<Image>("UIIngredientSlotBG1").color);
        Assert.True(game.HasThisBeenCollected("Bread"));
        // Only the bare name counts as collected.
        Assert.False(game.HasThisBeenCollected("Bread(Clone)"));

        game.GoodIngredientCollected("Lettuce(Clone)");
        // The frame after the third pickup still hides the screen; only the next frame shows it.
        Host.Step();
        Assert.False(screen.enabled);
        Host.Step();
        Assert.True(screen.enabled);
        Assert.True(screen.GetComponent<Animator>().GetBool("LevelComplete"));
    }

    [Fact]
    public void ALevelWithNoIngredientsNeverCompletes()
    {
        // Emptied before the load, so Level3 needs no ingredients, and the test expects that never
        // to count as complete.
        game.goodCollectiblesLv3_Set = new GameObject[0];
        game.goodCollectiblesLv3_Images = new Sprite[0];
        Load("Level3");
        Host.Step(2);
        Assert.False(Hud<Canvas>("LevelCompleteCanvas").enabled);
    }

    [Fact]
    public void TheFridgeNeedsAnIngredientAndCoinsAndFillsOneSlotOfTheNextLevelOnce()
    {
        // Trace: 101 coins with no ingredient gives false, 100 with Bread gives false, and 101
        // with Bread gives true.
        Load("Tutorial");
        game.AddCoins(101);
        Assert.False(game.FridgeAvailableCheck());
        game.AddCoins(-1);
        game.GoodIngredientCollected("Bread(Clone)");
        Assert.False(game.FridgeAvailableCheck());
        game.AddCoins(1);
        Assert.True(game.FridgeAvailableCheck());

        GameManager.SetIngredInFridge(true);
        game.GoToNextLevel("Tutorial");
        Load("Level2");
        // Exactly one Level2 slot should start collected from the fridge, and none in Level3, so
        // the fridge fills a single level.
        Assert.Single(game.IngredientsCollected, x => x >= 2);
        Load("Level3");
        Assert.DoesNotContain(game.IngredientsCollected, x => x >= 2);
    }
}
