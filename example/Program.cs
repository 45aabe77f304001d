// The start: one short run through the game's own scripts, with Scenes and the engine stand-in
// doing the engine's part. After each step it prints what the HUD and the player show and what
// was played, read from the scene's objects.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Index of the first one-shot in the manager's AudioSource not yet printed. Show moves it to
    /// the end of the list, so each step lists only the sounds played since the previous Show.
    /// </summary>
    static int soundsShown;

    public static void Main()
    {
        // Empties the world and loads MainMenu, whose layout builds the manager object and runs
        // its scripts' Awake.
        Scenes.Start();
        // One frame, so every script has run Start before the first Show reads the music.
        Host.Step();
        Show("The main menu");
        // The same manager serves the whole run; LevelStartTests checks that gc is still this
        // object after scenes are reloaded.
        GameManager game = GameManager.gc;
        CollectibleSounds sounds = game.GetComponent<CollectibleSounds>();

        // Build index 1: unkept objects are removed, the level HUD and player are laid out, their
        // Awake runs, then sceneLoaded is raised.
        SceneManager.LoadScene("Tutorial");
        Host.Step();
        Show("Into the tutorial");

        for(int i = 0; i < 12; i++)
        {
            game.AddCoins(10);
            sounds.PlayCoinCollectClip();
        }
        game.AddScore(250);
        sounds.PlayBasicCollectClip();
        Host.Step();
        Show("Twelve coins and some score");

        for(int i = 0; i < 4; i++)
        {
            game.AddJetPack(1);
            sounds.PlayJetPackCollectClip();
        }
        Host.Step();
        Show("Four jetpack pickups");

        for(int i = 0; i < 3; i++)
        {
            game.AddMagnet(1);
            sounds.PlayGrappleCollectClip();
        }
        Host.Step();
        Show("Three magnet pickups");
        // PowerUpTests shows the magnet still on for magnetCounterOffset - 1 frames after its
        // activating frame and off on the next. With 150, these frames after the step above reach
        // exactly that point.
        Host.Step(game.magnetCounterOffset);
        Show(game.magnetCounterOffset + " frames later the magnet has run out");

        game.SetSlow(true);
        sounds.PlayBadIngredientCollectClip();
        Host.Step();
        Show("A bad ingredient slows the player");
        game.SetUnSlow(true);
        sounds.PlayAntacidCollectClip();
        Host.Step();
        Show("An antacid ends the slow");
        // The step above plus these 150 make 151 frames after SetUnSlow. PowerUpTests shows the
        // trail still on after unSlowCounterOffset frames and off one frame later.
        Host.Step(game.unSlowCounterOffset);
        Show(game.unSlowCounterOffset + " frames later the antacid has worn off");

        foreach(string ingredient in Scenes.TutorialIngredients)
        {
            // Pickups carry their spawned clone names; IngredientTests shows HasThisBeenCollected
            // taking the bare name.
            game.GoodIngredientCollected(ingredient + "(Clone)");
            sounds.PlayGoodIngredientCollectClip();
            Host.Step();
            Show(ingredient + " collected");
        }
        // The last ingredient's own step leaves the level complete screen hidden;
        // LevelCompletionTests shows it appearing one frame later.
        Host.Step();
        Show("One frame later");

        // LevelCompletionTests expects true once an ingredient is held and more than 100 coins;
        // 120 were added above.
        Console.WriteLine("FridgeAvailableCheck: " + game.FridgeAvailableCheck());
        GameManager.SetIngredInFridge(true);
        Show("An ingredient put in the fridge");

        game.GoToNextLevel("Tutorial");
        Host.Step();
        Show("GoToNextLevel(\"Tutorial\")");
        SceneManager.LoadScene("Level2");
        Host.Step();
        Show("On into Level2");

        game.gameOver = true;
        game.AddScore(100);
        game.AddCoins(40);
        Host.Step();
        Show("Game over, then 100 score and 40 coins");

        game.GoToMainMenu();
        Host.Step();
        Show("GoToMainMenu()");

        Console.WriteLine("UpgradeJetPack: " + game.UpgradeJetPack() + ", jetPackUseOffset " + game.jetPackUseOffset);
        Console.WriteLine("UpgradeMagnet: " + game.UpgradeMagnet() + ", magnetCounterOffset " + game.magnetCounterOffset);
        Show("An upgrade bought and one refused");
    }

    static void Show(string step)
    {
        GameManager game = GameManager.gc;
        AudioSource source = game.GetComponent<AudioSource>();
        Console.WriteLine("== " + step + " (scene " + SceneManager.GetActiveScene().name + ")");
        Console.Write("   music: " + source.clip.name + "; coins held: " + game.Coins + "; sounds:");
        for(; soundsShown < source.oneShots.Count; soundsShown++)
        {
            Console.Write(" " + source.oneShots[soundsShown].name + ",");
        }
        Console.WriteLine();

        GameObject score = GameObject.FindGameObjectWithTag("ScoreText");
        // Only levels (build indices 1 to 4) lay out a HUD, so in the main menu Show stops after
        // the music line.
        if(score == null)
        {
            return;
        }
        Console.WriteLine("   HUD: " + score.GetComponent<Text>().text
            + "; coins " + Hud<Text>("CoinsText").text
            + "; game over shown " + Hud<Text>("GameOverText").enabled
            + "; level complete shown " + Hud<Canvas>("LevelCompleteCanvas").enabled
            + "; jetpack active " + Hud<Animator>("JetpackUICounterInner").GetBool("Active")
            + "; magnet active " + Hud<Animator>("GrappleUICounterInner").GetBool("Active"));
        Console.Write("   slots:");
        for(int i = 1; i <= 6; i++)
        {
            // Slots without a sprite are unused and skipped; the Tutorial fills three of the six.
            Image slot = GameObject.Find("Slot" + i).GetComponent<Image>();
            if(slot.sprite != null)
            {
                Console.Write(" " + slot.sprite.name + " " + GameObject.Find("Slot" + i + "BG").GetComponent<Image>().color + ",");
            }
        }
        Console.WriteLine();
        Player player = GameObject.FindObjectOfType<Player>();
        Console.WriteLine("   player: fat " + player.GetComponent<Animator>().GetBool("Fat")
            + "; magnet effect shown " + player.magnetEffect.activeSelf
            + "; trail shown " + player.trailEffect.activeSelf);
    }

    /// <summary>
    /// Throws a NullReferenceException when no live object has the tag; Show calls it only after a
    /// ScoreText was found.
    /// </summary>
    static T Hud<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }
}
