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
        game.GoodIngredientCollected("Egg");
        Assert.Equal(2, game.IngredientsCollected[1]);
        Assert.True(game.HasThisBeenCollected("Egg"));
    }

    [Fact]
    public void TheSixthIngredientReportsCollectedAfterItsPickup()
    {
        Load("Level2");
        Assert.False(game.HasThisBeenCollected("Strawberry"));
        game.GoodIngredientCollected("Strawberry(Clone)");
        Assert.True(game.HasThisBeenCollected("Strawberry"));
    }
}
