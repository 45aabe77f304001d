/*
 * Runs one persistent game manager that carries level data, power-up timers, ingredient progress
 * and the HUD across scene loads. Awake keeps the first instance in the static gc and copies the
 * inspector arrays for backgrounds, obstacles and collectibles into static fields that are read
 * through the class name. Each frame, Update turns jetpack and grapple amounts into active states,
 * runs frame-counted timers for the grapple, slow and un-slow effects, and refreshes the game-over
 * and level-complete screens. The ingredient slots use IngredientsCollected, where 1 marks a
 * needed ingredient and 2 or more marks one collected; LevelCompleteCheck reads that array.
 * OnSceneLoaded resets per-level state, and it rebuilds the ingredient slots only when the scene
 * name differs from the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Prime31.TransitionKit;
using System;

/// <summary>
/// Singleton MonoBehaviour that outlives scene changes, so other scripts reach it through gc rather
/// than through scene references.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set to the first instance that runs Awake; any later instance destroys its own GameObject.
	/// </summary>
	public static GameManager gc;

    AudioManager audio;

    public Text scoreText;
    public Text coinsText;
    public Text jetpacksText;
    public Text magnetsText;

    public bool gameOver;
    public bool isTutorial;
    public bool levelComplete;
    public bool isPaused;
    /// <summary>
    /// Static so it survives independently of any instance. SetUpGoodCollectibles reads it once and
    /// clears it after marking one random slot as collected.
    /// </summary>
    public static bool IngredInFridge;

    public Text GameOverText;
    public Canvas LevelCompleteCanvas;

    // Level Backgrounds
    public GameObject[] backgroundsLv1_Set;
    public bool BG_lv1_Ordered;
    public GameObject[] backgroundsLv2_Set;
    public bool BG_lv2_Ordered;
    public GameObject[] backgroundsLv3_Set;
    public bool BG_lv3_Ordered;
    public GameObject[] backgroundsLv4_Set;
    public bool BG_lv4_Ordered;
    public GameObject[] backgroundsProto_Set;
    public bool BG_Proto_Ordered;

    // Obstacles
    public GameObject[] obstacleSetsLv1_Set;
    public bool OS_lv1_Ordered;
    public int startAfterx2Lv1;
    public GameObject[] obstacleSetsLv2_Set;
    public bool OS_lv2_Ordered;
    public int startAfterx2Lv2;
    public GameObject[] obstacleSetsLv3_Set;
    public bool OS_lv3_Ordered;
    public int startAfterx2Lv3;
    public GameObject[] obstacleSetsLv4_Set;
    public bool OS_lv4_Ordered;
    public int startAfterx2Lv4;
    public GameObject[] obstacleSetsProto_Set;
    public bool OS_Proto_Ordered;
    public int startAfterx2Proto;

    // Filled from the _set objects above, which are edited in edit mode
    public static GameObject[] backgroundsLv1;
    public static GameObject[] obstacleSetsLv1;
    public static GameObject[] backgroundsLv2;
    public static GameObject[] obstacleSetsLv2;
    public static GameObject[] backgroundsLv3;
    public static GameObject[] obstacleSetsLv3;
    public static GameObject[] backgroundsLv4;
    public static GameObject[] obstacleSetsLv4;
    public static GameObject[] backgroundsProto;
    public static GameObject[] obstacleSetsProto;
    public static bool backgroundsLv1Ordered;
    public static bool backgroundsLv2Ordered;
    public static bool backgroundsLv3Ordered;
    public static bool backgroundsLv4Ordered;
    public static bool backgroundsProtoOrdered;
    public static bool obstacleSetsLv1Ordered;
    public static bool obstacleSetsLv2Ordered;
    public static bool obstacleSetsLv3Ordered;
    public static bool obstacleSetsLv4Ordered;
    public static bool obstacleSetsProtoOrdered;
    public static int startAfterxLv1;
    public static int startAfterxLv2;
    public static int startAfterxLv3;
    public static int startAfterxLv4;
    public static int startAfterxProto;

    public GameObject[] collectiblesLv1_Set;
    public GameObject[] goodCollectiblesLv1_Set;
    public GameObject[] collectiblesLv2_Set;
    public GameObject[] goodCollectiblesLv2_Set;
    public GameObject[] collectiblesLv3_Set;
    public GameObject[] goodCollectiblesLv3_Set;
    public GameObject[] collectiblesLv4_Set;
    public GameObject[] goodCollectiblesLv4_Set;
    public GameObject[] collectiblesProto_Set;
    public GameObject[] goodCollectiblesProto_Set;
    public Sprite[] goodCollectiblesLv1_Images;
    public Sprite[] goodCollectiblesLv2_Images;
    public Sprite[] goodCollectiblesLv3_Images;
    public Sprite[] goodCollectiblesLv4_Images;
    public Sprite[] goodCollectiblesProto_Images;
    public Image[] UIIngredientsNeeded;
    public Image[] UIIngredientsCollect;

    public static GameObject[] collectiblesLv1;
    /// <summary>
    /// Six entries, one per UI ingredient slot. SetUpGoodCollectibles overwrites them with the
    /// level's good collectible object names, and both GoodIngredientCollected and
    /// HasThisBeenCollected look up incoming names here to find a slot index.
    /// </summary>
    private string[] goodCollectiblesLv1_Names = new string[] { "", "", "", "", "", "" };
    public static GameObject[] collectiblesLv2;
    private string[] goodCollectiblesLv2_Names = new string[] { "", "", "", "", "", "" };
    public static GameObject[] collectiblesLv3;
    private string[] goodCollectiblesLv3_Names = new string[] { "", "", "", "", "", "" };
    public static GameObject[] collectiblesLv4;
    private string[] goodCollectiblesLv4_Names = new string[] { "", "", "", "", "", "" };
    public static GameObject[] collectiblesProto;
    private string[] goodCollectiblesProto_Names = new string[] { "", "", "", "", "", "" };
    public static GameObject[] goodCollectiblesLv1;
    public static GameObject[] goodCollectiblesLv2;
    public static GameObject[] goodCollectiblesLv3;
    public static GameObject[] goodCollectiblesLv4;
    public static GameObject[] goodCollectiblesProto;
    /// <summary>
    /// Per-slot state: 0 means the slot has no ingredient image, 1 means needed but not collected,
    /// and 2 or more means collected. For example, a slot set to 1 at setup becomes 2 when
    /// GoodCollectibleAdd increments it.
    /// </summary>
    public int[] IngredientsCollected = new int[6];

    public GameObject[] obstaclesLv1_Set;
    public GameObject[] obstaclesLv2_Set;
    public GameObject[] obstaclesLv3_Set;
    public GameObject[] obstaclesLv4_Set;
    public GameObject[] obstaclesProto_Set;

    public static GameObject[] obstaclesLv1;
    public static GameObject[] obstaclesLv2;
    public static GameObject[] obstaclesLv3;
    public static GameObject[] obstaclesLv4;
    public static GameObject[] obstaclesProto;

    /// <summary>
    /// Reset to 0 in Awake, Start and on every scene load; IncBG and IncObs advance them.
    /// </summary>
    public static int currentBG = 0;
    public static int currentObs = 0;
    public static bool reloaded = true;

    /// <summary>
    /// Fractional pickup total. Each AddJetPack call adds i times jetPackOffset, and Update treats
    /// any value of at least 1 as an active jetpack.
    /// </summary>
    public float JetPacks;
    public int Coins;
    public int Score;

    /// <summary>
    /// With the default 0.25, four AddJetPack(1) calls raise JetPacks from 0 to 1 and activate the
    /// jetpack. The default magnetOffset of one third needs three grapple pickups to reach roughly
    /// 1.
    /// </summary>
    public float jetPackOffset = 0.25f;
    public float magnetOffset = 1f/3f;

    public float GrappleHooks;
    public bool jetPackActive;
    public bool magnetActive;
    public bool gravInversionActive;
    public bool isSlowed;
    public bool isUnSlowed;

    /// <summary>
    /// Timers count Update frames, not seconds. At the targeted 50 fps, an offset of 250 lasts
    /// about five seconds.
    /// </summary>
    bool magnetCounterStarted;
    bool slowCounterStarted;
    bool unSlowCounterStarted;
    int slowCounter;
    int magnetCounter;
    int unSlowCounter;
    /// <summary>
    /// Durations in frames for the slow, un-slow and grapple effects. The Upgrade methods change
    /// these values at runtime.
    /// </summary>
    public int slowCounterOffset;
    public int jetPackUseOffset;
    public int unSlowCounterOffset;
    public int magnetCounterOffset;

    public float speed;
    public float scrollSpeed;
    public float BGscrollSpeedSlowest;
    public float BGscrollSpeedSlow;
    public float BGscrollSpeedMiddle;
    public float BGscrollSpeedFront;
    public float difficulty = 1;
    public float offset;
    public float offset2;
    public float offset3;

    public Animator magnetCounterAnim;
    public Animator magnetInnerAnim;
    public Animator jetpackCounterAnim;
    public Animator jetpackInnerAnim;

    string sceneName;

    /// <summary>
    /// Makes this instance the singleton, publishes the inspector arrays through the static fields,
    /// and clears all power-up flags before any Start runs.
    /// </summary>
    private void Awake()
    {
        // Limit to the fps you can see on screen
        Application.targetFrameRate = 50;

        // Keep a single GameManager across scenes
        if(gc == null)
            gc = this;
        else if(gc != this)
            Destroy(gameObject);

        // Keeps it alive throughout the game
        DontDestroyOnLoad(gameObject);

        // Scroll positions restart from the first background and obstacle set whenever a manager
        // is created.
        currentBG = 0;
        currentObs = 0;
        reloaded = true;

        // Fills the collectibles "UI ingredient counter"
        SetUpGoodCollectibles();

        // Background and obstacle sets
        backgroundsLv1 = backgroundsLv1_Set;
        backgroundsLv2 = backgroundsLv2_Set;
        backgroundsLv3 = backgroundsLv3_Set;
        backgroundsLv4 = backgroundsLv4_Set;
        backgroundsProto = backgroundsProto_Set;
        obstacleSetsLv1 = obstacleSetsLv1_Set;
        obstacleSetsLv2 = obstacleSetsLv2_Set;
        obstacleSetsLv3 = obstacleSetsLv3_Set;
        obstacleSetsLv4 = obstacleSetsLv4_Set;
        obstacleSetsProto = obstacleSetsProto_Set;
        backgroundsLv1Ordered = BG_lv1_Ordered;
        backgroundsLv2Ordered = BG_lv2_Ordered;
        backgroundsLv3Ordered = BG_lv3_Ordered;
        backgroundsLv4Ordered = BG_lv4_Ordered;
        backgroundsProtoOrdered = BG_Proto_Ordered;
        obstacleSetsLv1Ordered = OS_lv1_Ordered;
        obstacleSetsLv2Ordered = OS_lv2_Ordered;
        obstacleSetsLv3Ordered = OS_lv3_Ordered;
        obstacleSetsLv4Ordered = OS_lv4_Ordered;
        obstacleSetsProtoOrdered = OS_Proto_Ordered;
        startAfterxLv1 = startAfterx2Lv1;
        startAfterxLv2 = startAfterx2Lv2;
        startAfterxLv3 = startAfterx2Lv3;
        startAfterxLv4 = startAfterx2Lv4;
        startAfterxProto = startAfterx2Proto;

        // Level collectibles sets
        collectiblesLv1 = collectiblesLv1_Set;
        collectiblesLv2 = collectiblesLv2_Set;
        collectiblesLv3 = collectiblesLv3_Set;
        collectiblesLv4 = collectiblesLv4_Set;
        collectiblesProto = collectiblesProto_Set;
        goodCollectiblesLv1 = goodCollectiblesLv1_Set;
        goodCollectiblesLv2 = goodCollectiblesLv2_Set;
        goodCollectiblesLv3 = goodCollectiblesLv3_Set;
        goodCollectiblesLv4 = goodCollectiblesLv4_Set;
        goodCollectiblesProto = goodCollectiblesProto_Set;

        // Obstacles
        obstaclesLv1 = obstaclesLv1_Set;
        obstaclesLv2 = obstaclesLv2_Set;
        obstaclesLv3 = obstaclesLv3_Set;
        obstaclesLv4 = obstaclesLv4_Set;
        obstaclesProto = obstaclesProto_Set;

        // scrollSpeed is the negated speed, so a positive inspector speed scrolls content in the
        // negative direction.
        scrollSpeed = -speed;
        jetPackActive = false;
        magnetActive = false;
        gravInversionActive = false;
        isSlowed = false;
        isUnSlowed = false;

        slowCounterStarted = false;
        magnetCounterStarted = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        currentBG = 0;
        currentObs = 0;
        reloaded = true;

        // The game-over text is hidden only outside the main menu, because that scene is not
        // expected to have the text object.
        if(SceneManager.GetActiveScene().name != "MainMenu")
        {
            GameOverText.enabled = false;
            GameOverText.GetComponent<Animator>().SetBool("GameOver", false);
            sceneName = SceneManager.GetActiveScene().name;
        }

        if(SceneManager.GetActiveScene().name == "Level4")
        {
            gravInversionActive = true;
        }

        currentBG = 0;
        currentObs = 0;
        reloaded = true;

        // Registered here and removed in OnDisable, so the handler stays active only while this
        // object is enabled.
        SceneManager.sceneLoaded += OnSceneLoaded;

        gameOver = false;

        levelComplete = false;
        // LevelCompleteCanvas must have an Animator in its children; this call does not check for
        // null.
        LevelCompleteCanvas.GetComponentInChildren<Animator>().SetBool("LevelComplete", false);

        isPaused = false;

        Score = 0;

        sceneName = SceneManager.GetActiveScene().name;
        AudioManager.PlayThisLevelBGM(sceneName);
    }

    // Update is called once per frame
    void Update()
    {
        // The main menu and any scene whose name contains "intro" skip all gameplay logic.
        bool ignore = SceneManager.GetActiveScene().name == "MainMenu" || SceneManager.GetActiveScene().name.Contains("intro" );
        isTutorial = SceneManager.GetActiveScene().name == "Tutorial";

        if(!ignore)
        {
            // Precautional
            if(magnetCounterAnim == null)
            {
                // A scene load destroys the previous scene's UI, so the cached Animators compare
                // equal to null and are found again by tag in the new scene.
                magnetCounterAnim = GameObject.FindGameObjectWithTag("GrappleUICounter").GetComponent<Animator>();
            }
            
            if(magnetInnerAnim == null)
            {
                magnetInnerAnim = GameObject.FindGameObjectWithTag("GrappleUICounterInner").GetComponent<Animator>();
            }

            if(jetpackCounterAnim == null)
            {
                jetpackCounterAnim = GameObject.FindGameObjectWithTag("JetpackUICounter").GetComponent<Animator>();
            }

            if(jetpackInnerAnim == null)
            {
                jetpackInnerAnim = GameObject.FindGameObjectWithTag("JetpackUICounterInner").GetComponent<Animator>();
            }

            // When any listed UI reference is lost, the game-over text, level-complete canvas,
            // score text and coins text are found again by tag, and the game-over text is hidden
            // again.
            if (GameOverText == null || scoreText == null || coinsText == null || jetpacksText == null || magnetsText == null || LevelCompleteCanvas == null)
            {
                // Precautional reset
                GameOverText = GameObject.FindGameObjectWithTag("GameOverText").GetComponent<Text>();
                LevelCompleteCanvas = GameObject.FindGameObjectWithTag("LevelCompleteCanvas").GetComponent<Canvas>();

                GameOverText.enabled = false;
                GameOverText.GetComponent<Animator>().SetBool("GameOver", false);

                scoreText = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>();
                coinsText = GameObject.FindGameObjectWithTag("CoinsText").GetComponent<Text>();
            }

            // Runs every frame while the total is at least 1, not just once. Once the grapple
            // timer ends, DeactivateGrappleHook sets GrappleHooks to 0 and this branch stops
            // firing.
            if(GrappleHooks >= 1)
            {
                ActivateGrappleHook();
            }

            if(JetPacks >= 1)
            {
                ActivateJetpack();
            }

            // JetPacks between 0 and 1 matches neither branch, so the jetpack keeps its current
            // state. For example, 0.5 left after use stays active until it drops to 0 or below.
            if(JetPacks <= 0)
            {
                DeactivateJetpack();
            }

            // Each timer starts only on the frame its flag first becomes true, because the Started
            // bool blocks a restart until the Stop method clears it.
            if(magnetActive && !magnetCounterStarted)
            {
                StartGrappleCounter();
            }

            if(isSlowed && !slowCounterStarted)
            {
                StartSlowCounter();
            }

            if(isUnSlowed && !unSlowCounterStarted)
            {
                StartUnSlowCounter();
            }

            // When the counter reaches the offset, it resets to 0, the effect stops, and the
            // counter then increments to 1. A later Start resets it to 0 before counting again.
            // For example, an offset of 100 ends the grapple on the 101st counted frame.
            if(magnetCounterStarted)
            {
                if(magnetCounter >= magnetCounterOffset)
                {
                    magnetCounter = 0;
                    StopGrappleCounter();
                }
                magnetCounter+=1;
            }

            if(slowCounterStarted)
            {
                if(slowCounter >= slowCounterOffset)
                {
                    slowCounter = 0;
                    StopSlowCounter();
                }
                slowCounter+=1;
            }

            if(unSlowCounterStarted)
            {
                if(unSlowCounter >= unSlowCounterOffset)
                {
                    unSlowCounter = 0;
                    StopUnSlowCounter();
                }
                unSlowCounter+=1;
            }

            // Level check on update
            if(gameOver)
            {
                GameOverText.enabled = true;
                GameOverText.gameObject.GetComponent<Animator>().SetBool("GameOver", true);
            }
            else
            {
                GameOverText.enabled = false;
                GameOverText.GetComponent<Animator>().SetBool("GameOver", false);
            }

            // The screen shows the levelComplete value from before this frame's check, so a
            // completed level appears one frame after the last ingredient is counted.
            if (levelComplete)
            {
                ShowFinishedLevelScreen(true);
            }
            else
            {
                ShowFinishedLevelScreen(false);
            }

            // Overwritten every frame from the ingredient array, so setting levelComplete from
            // outside lasts only until the next Update.
            levelComplete = LevelCompleteCheck();

            // Text management
            coinsText.text = Coins.ToString();
        }
    }


    // Extended Powerup system methods from here on
    void ActivateJetpack()
    {
        jetPackActive = true;
        jetpackInnerAnim.SetBool("Active", true);
        jetpackCounterAnim.SetBool("JetpackFull", true);
    }

    void DeactivateJetpack()
    {
        jetPackActive = false;
        jetpackInnerAnim.SetBool("Active", false);
        jetpackCounterAnim.SetBool("JetpackFull", false);
    }

    /// <summary>
    /// Drives only the inner UI animation; it does not change JetPacks.
    /// </summary>
    public void UsingJetPack(bool b)
    {
        jetpackInnerAnim.SetBool("InUse", b);
    }

    /// <summary>
    /// Negative i consumes fuel. A positive i fires the increment animation, while zero or negative
    /// fires decrement. Calls are ignored after game over.
    /// </summary>
    public void AddJetPack(int i)
    {
        if(gameOver) {
            return;
        }
        
        JetPacks += i * jetPackOffset;
        if(jetpacksText != null)
        {
            jetpacksText.text = "JetPacks: " + JetPacks.ToString();
        }

        if(i > 0)
        {
            jetpackCounterAnim.SetTrigger("increment");
        }
        else
        {
            jetpackCounterAnim.SetTrigger("decrement");
        }
    }

    /// <summary>
    /// Also tells the scene's Player to turn its magnet effect on, so a Player component must exist
    /// in the scene.
    /// </summary>
    void ActivateGrappleHook()
    {
        magnetActive = true;
        FindObjectOfType<Player>().ActivateMagnetEffect(magnetActive);
        magnetInnerAnim.SetBool("Active", true);
        magnetCounterAnim.SetBool("GrappleFull", true);
    }

    /// <summary>
    /// Zeroing GrappleHooks is what stops Update from reactivating the grapple on the next frame.
    /// </summary>
    void DeactivateGrappleHook()
    {
        magnetActive = false;
        GrappleHooks = 0;
        magnetInnerAnim.SetBool("Active", false);
        magnetCounterAnim.SetBool("GrappleFull", false);
        FindObjectOfType<Player>().ActivateMagnetEffect(magnetActive);
    }

    public void UsingGrapple()
    {
        magnetInnerAnim.SetTrigger("InUse");
    }

    /// <summary>
    /// Calls are ignored after game over. Each call fires the increment animation whatever the sign
    /// of i.
    /// </summary>
    public void AddMagnet(int i)
    {
        if(gameOver) {
            return;
        }

        GrappleHooks += i * magnetOffset;
        if(magnetsText != null)
        {
            magnetsText.text = "Grapples: " + GrappleHooks.ToString();
        }

        magnetCounterAnim.SetTrigger("increment");
    }

    // Counter is more a duration in this case than a counter
    void StartGrappleCounter()
    {
        magnetCounter = 0;
        magnetCounterStarted = true;
    }

    void StopGrappleCounter()
    {
        magnetCounterStarted = false;
        DeactivateGrappleHook();
    }

    /// <summary>
    /// Calls are ignored after game over. scoreText must be assigned, since the text is updated
    /// without a null check.
    /// </summary>
    public void AddScore(int i)
    {
        if(gameOver) {
            return;
        }

        Score += i;
        scoreText.text = "Score: " + Score.ToString();
    }

    /// <summary>
    /// Unlike the score and pickup methods, this still applies after game over, and the Upgrade
    /// methods pass -150 through it to spend coins.
    /// </summary>
    public void AddCoins(int i)
    {
        Coins += i;
        coinsText.text = Coins.ToString();
    }

    /// <summary>
    /// Slow and un-slow cancel each other: turning slow on stops any running un-slow effect and
    /// resets its counter. This does not recurse, because StopUnSlowCounter calls SetUnSlow(false),
    /// which skips this branch.
    /// </summary>
    public void SetSlow(bool s) 
    {
        if (s)
        {
            StopUnSlowCounter();
            unSlowCounter = 0;
        }
        isSlowed = s;
        // Finds the player by object name here, while the un-slow methods find it by the "Player"
        // tag.
        GameObject.Find("Player").SendMessage("SetFatAnimation",s);
    }

    internal void IncBG()
    {
        currentBG++;
    }

    internal void IncObs()
    {
        currentObs++;
    }

    /// <summary>
    /// Mirror of SetSlow: turning un-slow on stops any running slow effect and resets its counter.
    /// </summary>
    public void SetUnSlow(bool s)
    {
        if(s)
        {
            StopSlowCounter();
            slowCounter = 0;
        }
        isUnSlowed = s;
    }

    void StartSlowCounter()
    {
        slowCounter = 0;
        slowCounterStarted = true;
    }

    void StartUnSlowCounter()
    {
        unSlowCounter = 0;
        unSlowCounterStarted = true;
        // The trail effect lasts for the whole un-slow period and is switched off in
        // StopUnSlowCounter.
        GameObject.FindGameObjectWithTag("Player").SendMessage("SetTrailEffect", true);
    }

    void StopSlowCounter()
    {
        slowCounterStarted = false;
        SetSlow(false);
    }

    void StopUnSlowCounter()
    {
        unSlowCounterStarted = false;
        SetUnSlow(false);
        GameObject.FindGameObjectWithTag("Player").SendMessage("SetTrailEffect", false);
    }


    // Good Ingredients //
    public void GoodIngredientCollected(string goName)
    {
        // The names of the good ingredients come from the ingredient objects themselves.
        switch(SceneManager.GetActiveScene().buildIndex)
        {
            case 1:
                for(int i = 0; i < goodCollectiblesLv1_Names.Length; i++)
                {
                    // Names are matched by prefix, so an instance named like its prefab plus a
                    // suffix (such as "(Clone)") still matches.
                    if(goName.StartsWith(goodCollectiblesLv1_Names[i], StringComparison.Ordinal))
                    {
                        GoodCollectibleAdd(1,i);
                        break;
                    }
                }
            break;
            case 2:
                for(int i = 0; i < goodCollectiblesLv2_Names.Length; i++)
                {
                    if(goName.StartsWith(goodCollectiblesLv2_Names[i], StringComparison.Ordinal))
                    {
                        GoodCollectibleAdd(2,i);
                        break;
                    }
                }
            break;
            case 3:
                for(int i = 0; i < goodCollectiblesLv3_Names.Length; i++)
                {
                    if(goName.StartsWith(goodCollectiblesLv3_Names[i], StringComparison.Ordinal))
                    {
                        GoodCollectibleAdd(3,i);
                        break;
                    }
                }
            break;
            case 4:
                for(int i = 0; i < goodCollectiblesLv4_Names.Length; i++)
                {
                    if(goName.StartsWith(goodCollectiblesLv4_Names[i], StringComparison.Ordinal))
                    {
                        GoodCollectibleAdd(4,i);
                        break;
                    }
                }
            break;
        }

        // Checked separately from the build-index switch, so the prototype scene is matched
        // whatever index it has in the build.
        if(SceneManager.GetActiveScene().name == "Core-Gameplay-Proto")
        {
            for(int i = 0; i < goodCollectiblesProto_Names.Length; i++)
            {
                if(goName.StartsWith(goodCollectiblesProto_Names[i], StringComparison.Ordinal))
                {
                    GoodCollectibleAdd(5,i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// level is not read here; only pos matters. If the slot Image was destroyed by a scene reload,
    /// all slots are looked up again before the colours and count change.
    /// </summary>
    void GoodCollectibleAdd(int level, int pos)
    {
        if(UIIngredientsNeeded[pos] == null)
        {
            GetUIIngredients();
        }
        // Full opacity on the ingredient icon and a translucent green background mark the slot as
        // collected.
        UIIngredientsNeeded[pos].color = new Color(1f,1f,1f,1f);
        UIIngredientsCollect[pos].color = new Color(0,1,0,0.4f);
        IngredientsCollected[pos] ++;
    }
    // Good Ingredients end //

    // UI Ingredients //
    void GetUIIngredients()
    {
        UIIngredientsNeeded[0] = GameObject.Find("Slot1").GetComponent<Image>();
        UIIngredientsNeeded[1] = GameObject.Find("Slot2").GetComponent<Image>();
        UIIngredientsNeeded[2] = GameObject.Find("Slot3").GetComponent<Image>();
        UIIngredientsNeeded[3] = GameObject.Find("Slot4").GetComponent<Image>();
        UIIngredientsNeeded[4] = GameObject.Find("Slot5").GetComponent<Image>();
        UIIngredientsNeeded[5] = GameObject.Find("Slot6").GetComponent<Image>();

        UIIngredientsCollect[0] = GameObject.Find("Slot1BG").GetComponent<Image>();
        UIIngredientsCollect[1] = GameObject.Find("Slot2BG").GetComponent<Image>();
        UIIngredientsCollect[2] = GameObject.Find("Slot3BG").GetComponent<Image>();
        UIIngredientsCollect[3] = GameObject.Find("Slot4BG").GetComponent<Image>();
        UIIngredientsCollect[4] = GameObject.Find("Slot5BG").GetComponent<Image>();
        UIIngredientsCollect[5] = GameObject.Find("Slot6BG").GetComponent<Image>();

        // The slots are set up again, but a reload of the same level keeps the ingredients already
        // collected and shows them on the new slots.
        int[] kept = IngredientsCollected;
        SetUpGoodCollectibles();
        for(int i = 0; i < kept.Length; i++)
        {
            if(kept[i] >= 2)
            {
                IngredientsCollected[i] = kept[i];
                UIIngredientsNeeded[i].color = new Color(1f,1f,1f,1f);
                UIIngredientsCollect[i].color = new Color(0,1,0,0.4f);
            }
        }
    }

    /// <summary>
    /// Resets all six counts to 0, then fills the name list, icon sprites and counts for the active
    /// scene. A slot with an image starts at 1 (needed), and a slot without one stays at 0. The
    /// Tutorial scene uses the Lv1 sets.
    /// </summary>
    void SetUpGoodCollectibles()
    {
        // Proto for testing inline between future levels changes.
        IngredientsCollected = new int[6];

        if(SceneManager.GetActiveScene().name != "MainMenu" && !SceneManager.GetActiveScene().name.Contains("intro"))
        {
            if(SceneManager.GetActiveScene().name == "Tutorial")
            {
                // Loops over the Set length, so the inspector must not give more entries than the
                // six-slot name and UI arrays, and the image array must be at least as long.
                for(int i = 0; i < goodCollectiblesLv1_Set.Length; i++)
                {
                    FindUIIngredientSlot(i);

                    goodCollectiblesLv1_Names[i] = goodCollectiblesLv1_Set[i].name;
                    UIIngredientsNeeded[i].sprite = goodCollectiblesLv1_Images[i];
                    // Only slots with a sprite count as required. A slot left at 0 makes
                    // LevelCompleteCheck return false as soon as the loop reaches it.
                    if(goodCollectiblesLv1_Images[i]!=null)
                    {
                        UIIngredientsNeeded[i].color = new Color(1f,1f,1f,0.8f);
                        UIIngredientsCollect[i].color = new Color(1f,1f,1f,0.2f);
                        IngredientsCollected[i] = 1;
                    }
                }
                if(IngredInFridge)
                {
                    // Integer Random.Range excludes the upper bound, so any slot index of the set
                    // can be chosen. The slot is set to 2, and GoodCollectibleAdd then raises it
                    // to 3; both count as collected.
                    int randomSlot = UnityEngine.Random.Range(0,goodCollectiblesLv1_Set.Length);
                    IngredientsCollected[randomSlot] = 2;
                    GoodCollectibleAdd(1, randomSlot);
                    // Clearing the flag means a stored ingredient is applied to only one level
                    // setup.
                    SetIngredInFridge(false);
                }
            }
            else if(SceneManager.GetActiveScene().name == "Level2")
            {
                for(int i = 0; i < goodCollectiblesLv2_Set.Length; i++)
                {
                    FindUIIngredientSlot(i);

                    goodCollectiblesLv2_Names[i] = goodCollectiblesLv2_Set[i].name;
                    UIIngredientsNeeded[i].sprite = goodCollectiblesLv2_Images[i];
                    if(goodCollectiblesLv2_Images[i]!=null)
                    {
                        UIIngredientsNeeded[i].color = new Color(1f,1f,1f,0.8f);
                        UIIngredientsCollect[i].color = new Color(1f,1f,1f,0.2f);
                        IngredientsCollected[i] = 1;
                    }
                }
                if(IngredInFridge)
                {
                    int randomSlot = UnityEngine.Random.Range(0,goodCollectiblesLv2_Set.Length);
                    IngredientsCollected[randomSlot] = 2;
                    GoodCollectibleAdd(2, randomSlot);
                    SetIngredInFridge(false);
                }
            }
            else if(SceneManager.GetActiveScene().name == "Level3")
            {
                for(int i = 0; i < goodCollectiblesLv3_Set.Length; i++)
                {
                    FindUIIngredientSlot(i);

                    goodCollectiblesLv3_Names[i] = goodCollectiblesLv3_Set[i].name;
                    UIIngredientsNeeded[i].sprite = goodCollectiblesLv3_Images[i];
                    if(goodCollectiblesLv3_Images[i]!=null)
                    {
                        UIIngredientsNeeded[i].color = new Color(1f,1f,1f,0.8f);
                        UIIngredientsCollect[i].color = new Color(1f,1f,1f,0.2f);
                        IngredientsCollected[i] = 1;
                    }
                }
                if(IngredInFridge)
                {
                    int randomSlot = UnityEngine.Random.Range(0,goodCollectiblesLv3_Set.Length);
                    IngredientsCollected[randomSlot] = 2;
                    GoodCollectibleAdd(3, randomSlot);
                    SetIngredInFridge(false);
                }
            }
            else if(SceneManager.GetActiveScene().name == "Level4")
            {
                for(int i = 0; i < goodCollectiblesLv4_Set.Length; i++)
                {
                    FindUIIngredientSlot(i);

                    goodCollectiblesLv4_Names[i] = goodCollectiblesLv4_Set[i].name;
                    UIIngredientsNeeded[i].sprite = goodCollectiblesLv4_Images[i];
                    if(goodCollectiblesLv4_Images[i]!=null)
                    {
                        UIIngredientsNeeded[i].color = new Color(1f,1f,1f,0.8f);
                        UIIngredientsCollect[i].color = new Color(1f,1f,1f,0.2f);
                        IngredientsCollected[i] = 1;
                    }
                }
                if(IngredInFridge)
                {
                    int randomSlot = UnityEngine.Random.Range(0,goodCollectiblesLv4_Set.Length);
                    IngredientsCollected[randomSlot] = 2;
                    GoodCollectibleAdd(4, randomSlot);
                    SetIngredInFridge(false);
                }
            }

            else if(SceneManager.GetActiveScene().name == "Core-Gameplay-Proto")
            {
                for(int i = 0; i < goodCollectiblesProto_Set.Length; i++)
                {
                    FindUIIngredientSlot(i);

                    goodCollectiblesProto_Names[i] = goodCollectiblesProto_Set[i].name;
                    UIIngredientsNeeded[i].sprite = goodCollectiblesProto_Images[i];
                    if(goodCollectiblesProto_Images[i]!=null)
                    {
                        UIIngredientsNeeded[i].color = new Color(1f,1f,1f,0.8f);
                        UIIngredientsCollect[i].color = new Color(1f,1f,1f,0.2f);
                        IngredientsCollected[i] = 1;
                    }
                }
                if(IngredInFridge)
                {
                    int randomSlot = UnityEngine.Random.Range(0,goodCollectiblesProto_Set.Length);
                    IngredientsCollected[randomSlot] = 2;
                    GoodCollectibleAdd(5, randomSlot);
                    SetIngredInFridge(false);
                }
            }
        }
    }

    /// <summary>
    /// Tags are numbered from 1, so slot index 0 uses the tags ending in 1.
    /// </summary>
    void FindUIIngredientSlot(int i)
    {
        UIIngredientsNeeded[i] = GameObject.FindGameObjectWithTag("UIIUngredientSlot"+ (i + 1)).GetComponent<Image>();
        UIIngredientsCollect[i] = GameObject.FindGameObjectWithTag("UIIngredientSlotBG"+ (i + 1)).GetComponent<Image>();
    }
    // UI Ingredients end //

    public bool FridgeAvailableCheck()
    {
        foreach(int x in IngredientsCollected)
        {
            if(x >= 2)
            {
                return Coins > 100; // available once an ingredient is collected and Coins is above 100
            }
        }
        return false;
    }

    internal static void SetIngredInFridge(bool v)
    {
        IngredInFridge = v;
    }

    /// <summary>
    /// Each upgrade costs 150 coins and returns false without change when Coins is below 150. This
    /// one raises jetPackUseOffset by 10.
    /// </summary>
    internal bool UpgradeJetPack()
    {
        if(Coins >= 150)
        {
            jetPackUseOffset = jetPackUseOffset + 10;
            AddCoins(-150);
            return true;
        }
        return false;
    }

    internal bool UpgradeImmunity()
    {
        if(Coins >= 150)
        {
            // Lowering the slow duration shortens the slow effect. For example, 100 frames becomes
            // 95 after one purchase.
            slowCounterOffset = slowCounterOffset - 5;
            AddCoins(-150);
            return true;
        }
        return false;
    }

    internal bool UpgradeAntacid()
    {
        if(Coins >= 150)
        {
            // Longer un-slow and grapple durations follow the same pattern, adding 10 frames per
            // purchase.
            unSlowCounterOffset = unSlowCounterOffset + 10;
            AddCoins(-150);
            return true;
        }
        return false;
    }

    internal bool UpgradeMagnet()
    {
        if(Coins >= 150)
        {
            magnetCounterOffset = magnetCounterOffset + 10;
            AddCoins(-150);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only when every slot holds 2 or more. The first slot at 0 or 1 ends the check
    /// with false, so {2,2,2,2,1,2} fails at index 4 and {3,2,2,2,2,2} passes.
    /// </summary>
    bool LevelCompleteCheck()
    {
        bool complete = false;
        foreach(int x in IngredientsCollected)
        {
            if(x <= 0)
            {
                return complete;
            }
            else if(x == 1)
            {
                complete = false;
                return complete;
            }
            else if(x >= 2)
            {
                complete = true;
            }
        }
        return complete;
    }

    /// <summary>
    /// Switches both the canvas and its animator together, and Update calls it every frame.
    /// </summary>
    void ShowFinishedLevelScreen(bool v)
    {
        LevelCompleteCanvas.enabled = v;
        LevelCompleteCanvas.GetComponentInChildren<Animator>().SetBool("LevelComplete", v);
    }

    /// <summary>
    /// Resets per-level flags for each loaded scene and sets gravity inversion. The ingredient
    /// slots are rebuilt only when the scene name changes, so reloading the same level keeps
    /// IngredientsCollected while the new UI is repaired through GetUIIngredients.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode aMode)
    {

        if(SceneManager.GetActiveScene().name != "MainMenu" && !SceneManager.GetActiveScene().name.Contains("intro" ))
        {
            // Start Level intro
            
            currentBG = 0;
            currentObs = 0;
            reloaded = true;

            gameOver = false;
            levelComplete = false;
            isPaused = false;
            Score = 0;

            // sceneName is updated right after the rebuild, so the later identical check does
            // nothing when this branch has already run.
            if(sceneName != SceneManager.GetActiveScene().name)
            {
                SetUpGoodCollectibles();
                sceneName = SceneManager.GetActiveScene().name;
            }
        }

        // Only Level4 turns on gravity inversion. Any other scene turns it off again.
        if(SceneManager.GetActiveScene().name == "Level4")
        {
            gravInversionActive = true;
        }
        else
        {
            gravInversionActive = false;
        }

        currentBG = 0;
        currentObs = 0;
        reloaded = true;

        gameOver = false;

        levelComplete = false;

        if(sceneName != SceneManager.GetActiveScene().name)
        {
            SetUpGoodCollectibles();
            sceneName = SceneManager.GetActiveScene().name;
        }

        isPaused = false;

        // Uses the loaded scene's name for the music, so the menu and intro scenes also get their
        // tracks.
        AudioManager.PlayThisLevelBGM(scene.name);
    }

    private void OnDisable()
    {
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

    public void GoToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Maps the finished level's name to a build index for the next scene: Tutorial to 5, Level2 to
    /// 6, Level3 to 7, Level4 to 8. Any other name gives 0.
    /// </summary>
    public void GoToNextLevel(String name)
    {
        int index = 0;

        if(name == "Tutorial")
        {
            index = 5;
        }
        else if(name == "Level2")
        {
            index = 6;
        }
        else if(name == "Level3")
        {
            index = 7;
        }
        else if (name == "Level4")
        {
            index = 8;
        }

        // Integer Random.Range(20, 20) returns 20, so the transition always uses 20 slices.
        VerticalSlicesTransition transition = new VerticalSlicesTransition()
        {
            nextScene = index,
            divisions = UnityEngine.Random.Range(20, 20)
        };

        TransitionKit.instance.transitionWithDelegate(transition);
    }

    /// <summary>
    /// Reports whether the named ingredient's slot is already collected. It uses an exact name
    /// match, unlike the prefix match in GoodIngredientCollected, and returns false when no
    /// non-empty slot name matches.
    /// </summary>
    public bool HasThisBeenCollected(String goName)
    {
        switch(SceneManager.GetActiveScene().buildIndex)
        {
            case 1:
                for(int i = 0; i < goodCollectiblesLv1_Names.Length; i++)
                {
                    if(goodCollectiblesLv1_Names[i].Length > 0)
                    if(goodCollectiblesLv1_Names[i] == goName)
                    {
                        return IngredientsCollected[i] >= 2;
                    }
                }
            break;
            case 2:
                for(int i = 0; i < goodCollectiblesLv2_Names.Length; i++)
                {
                    if(goodCollectiblesLv2_Names[i].Length > 0)
                    if(goodCollectiblesLv2_Names[i] == goName)
                    {
                        return IngredientsCollected[i] >= 2;
                    }
                }
            break;
            case 3:
                for(int i = 0; i < goodCollectiblesLv3_Names.Length; i++)
                {
                    if(goodCollectiblesLv3_Names[i].Length > 0)
                    if(goodCollectiblesLv3_Names[i] == goName)
                    {
                        return IngredientsCollected[i] >= 2;
                    }
                }
            break;
            case 4:
                for(int i = 0; i < goodCollectiblesLv4_Names.Length; i++)
                {
                    if(goodCollectiblesLv4_Names[i].Length > 0)
                    if(goodCollectiblesLv4_Names[i] == goName)
                    {
                        return IngredientsCollected[i] >= 2;
                    }
                }
            break;
        }

        if(SceneManager.GetActiveScene().name == "Core-Gameplay-Proto")
        {
            for(int i = 0; i < goodCollectiblesProto_Names.Length; i++)
            {
                if(goodCollectiblesProto_Names[i].Length > 0)
                if(goodCollectiblesProto_Names[i] == goName)
                {
                    Debug.Log("<color=red>" + goName + " " + (IngredientsCollected[i] >= 2) + "</color>");
                    return IngredientsCollected[i] >= 2;
                }
            }
        }

        return false;
    }
}
