using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins from an empty world with a new run, laid out by the example's own scenes
public abstract class RunTest
{
    protected GameManager game;

    protected RunTest()
    {
        GameManager.SetIngredInFridge(false);
        Scenes.Start();
        Host.Step();
        game = GameManager.gc;
    }

    // Loads a scene as the game's menus do, then steps its first frame
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    protected static T Hud<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    // The clip that plays, looping, as the scene's music
    protected string Music()
    {
        AudioSource source = game.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop);
        return source.clip.name;
    }
}
