// The engine's part: lays out in code what the game's scenes hold (no scene files are written)
// and sets the inspector fields before Awake. The tests lay out their scenes through it too.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // 1 to 4 are the levels, 5 to 8 the scenes that follow each level
    public static readonly string[] BuildList =
    {
        "MainMenu", "Tutorial", "Level2", "Level3", "Level4",
        "Level2_intro", "Level3_intro", "Level4_intro", "Ending_intro"
    };

    // Each level's good ingredients
    public static readonly string[] TutorialIngredients = { "Bread", "Tomato", "Lettuce" };
    public static readonly string[] Level2Ingredients = { "Flour", "Egg", "Milk", "Sugar", "Butter", "Strawberry" };
    public static readonly string[] Level3Ingredients = { "Rice", "Salmon", "Seaweed", "Avocado" };
    public static readonly string[] Level4Ingredients = { "Tomatoes", "Egg", "Cheese", "Basil" };

    // Starts a run in an empty world with its first scene, the main menu as the engine does or a
    // level played on its own
    public static void Start(string firstScene = "MainMenu")
    {
        Host.EndRun();
        Host.buildScenes = BuildList;
        Host.layOut = LayOut;
        SceneManager.LoadScene(firstScene);
    }

    static void LayOut(Scene scene)
    {
        bool level = scene.buildIndex >= 1 && scene.buildIndex <= 4;
        if(level)
        {
            LayOutLevel();
        }
        if(scene.name == "MainMenu" || (level && GameManager.gc == null))
        {
            LayOutManagers();
        }
    }

    // The object holding GameManager, AudioManager and CollectibleSounds
    static void LayOutManagers()
    {
        GameObject managers = new GameObject("GameManager");
        GameManager manager = managers.AddComponent<GameManager>();
        AudioManager audioManager = managers.AddComponent<AudioManager>();
        managers.AddComponent<AudioSource>();
        CollectibleSounds sounds = managers.AddComponent<CollectibleSounds>();

        // In a level the fields point at its HUD; the main menu has a canvas of its own
        GameObject canvas = GameObject.Find("LevelCompleteCanvas");
        if(canvas == null)
        {
            canvas = new GameObject("LevelCompleteCanvas");
            canvas.AddComponent<Animator>();
            canvas.AddComponent<Canvas>();
        }
        else
        {
            manager.GameOverText = GameObject.Find("GameOverText").GetComponent<Text>();
        }
        manager.LevelCompleteCanvas = canvas.GetComponent<Canvas>();

        manager.backgroundsLv1_Set = Prefabs("Kitchen", "Pantry");
        manager.BG_lv1_Ordered = true;
        manager.obstacleSetsLv1_Set = Prefabs("KnifeRack", "PotStack");
        manager.OS_lv1_Ordered = true;
        manager.startAfterx2Lv1 = 2;
        manager.collectiblesLv1_Set = Prefabs("Coin", "JetPack", "Grapple", "Antacid", "Donut");
        manager.obstaclesLv1_Set = Prefabs("Knife", "Pot");
        manager.goodCollectiblesLv1_Set = Prefabs(TutorialIngredients);
        manager.goodCollectiblesLv1_Images = Assets<Sprite>(TutorialIngredients);
        manager.goodCollectiblesLv2_Set = Prefabs(Level2Ingredients);
        manager.goodCollectiblesLv2_Images = Assets<Sprite>(Level2Ingredients);
        manager.goodCollectiblesLv3_Set = Prefabs(Level3Ingredients);
        manager.goodCollectiblesLv3_Images = Assets<Sprite>(Level3Ingredients);
        manager.goodCollectiblesLv4_Set = Prefabs(Level4Ingredients);
        manager.goodCollectiblesLv4_Images = Assets<Sprite>(Level4Ingredients);
        manager.UIIngredientsNeeded = new Image[6];
        manager.UIIngredientsCollect = new Image[6];
        manager.magnetCounterOffset = 150;
        manager.slowCounterOffset = 100;
        manager.unSlowCounterOffset = 150;
        manager.jetPackUseOffset = 200;

        audioManager.levelMusic = Assets<AudioClip>("MainMenu", "Tutorial", "Level2", "Level3", "Level4");

        sounds.basicClip = new AudioClip { name = "basic" };
        sounds.coinClip = new AudioClip { name = "coin" };
        sounds.jetPackClip = new AudioClip { name = "jetpack" };
        sounds.grappleHookClip = new AudioClip { name = "grapple" };
        sounds.badIngredientClip = new AudioClip { name = "bad ingredient" };
        sounds.goodIngredientClip = new AudioClip { name = "good ingredient" };
        sounds.antacidClip = new AudioClip { name = "antacid" };
    }

    // A level's HUD, found by tag, and the player
    static void LayOutLevel()
    {
        Tagged<Text>("ScoreText", "ScoreText");
        Tagged<Text>("CoinsText", "CoinsText");
        Tagged<Text>("GameOverText", "GameOverText").gameObject.AddComponent<Animator>();
        Tagged<Canvas>("LevelCompleteCanvas", "LevelCompleteCanvas").gameObject.AddComponent<Animator>();
        Tagged<Animator>("GrappleUICounter", "GrappleUICounter");
        Tagged<Animator>("GrappleUICounterInner", "GrappleUICounterInner");
        Tagged<Animator>("JetpackUICounter", "JetpackUICounter");
        Tagged<Animator>("JetpackUICounterInner", "JetpackUICounterInner");
        for(int i = 1; i <= 6; i++)
        {
            Tagged<Image>("Slot" + i, "UIIUngredientSlot" + i);
            Tagged<Image>("Slot" + i + "BG", "UIIngredientSlotBG" + i);
        }

        Player player = Tagged<Player>("Player", "Player");
        player.gameObject.AddComponent<Animator>();
        player.magnetEffect = new GameObject("MagnetEffect");
        player.magnetEffect.SetActive(false);
        player.trailEffect = new GameObject("Trail");
        player.trailEffect.SetActive(false);
    }

    static T Tagged<T>(string name, string tag) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        return gameObject.AddComponent<T>();
    }

    // Prefabs are assets, not scene objects: they outlive every scene
    static GameObject[] Prefabs(params string[] names)
    {
        GameObject[] prefabs = new GameObject[names.Length];
        for(int i = 0; i < names.Length; i++)
        {
            prefabs[i] = new GameObject(names[i]);
            UnityEngine.Object.DontDestroyOnLoad(prefabs[i]);
        }
        return prefabs;
    }

    // Sprites and clips, named after what they show or play
    static T[] Assets<T>(params string[] names) where T : UnityEngine.Object, new()
    {
        T[] assets = new T[names.Length];
        for(int i = 0; i < names.Length; i++)
        {
            assets[i] = new T { name = names[i] };
        }
        return assets;
    }
}
