// The host's part, which Unity plays in the real game: builds the scene in code as Unity would load
// it, runs frames of simulated time and turns each argument into a tap. The game's work is in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the components that Build creates, so that Screen, the taps and other callers can reach
/// them after loading; these fields stay null until Engine.Load has run Build.
/// </summary>
public class Game
{
    public MoveScript move;
    public BaitScript bait;
    public ButtonScript upgrades;
    public RotatingBar bar;
    public AdsController ads;
    public FishController fishController;
    public FishZone[] zones;
    public FollowScript follow;
    public ParticleScript bubbles;
    public MultiColor sparkles;
    /// <summary>
    /// Maps each command word to its handler and is filled at the end of Build; Main checks every
    /// argument against these keys before it runs any of them.
    /// </summary>
    public Dictionary<string, Action> taps;
    /// <summary>
    /// These are the overlays whose names Screen lists, in this order, while they are active in the
    /// hierarchy.
    /// </summary>
    GameObject[] bars;

    // Unity's part: the scene is built, then its first frame runs.
    public static Game Load()
    {
        // Reset goes first so that objects, statics and PlayerPrefs left by an earlier Load are
        // cleared. Engine.Load runs Build with waking held back, so every field assigned after
        // AddComponent is in place before any Awake. Step then runs Start on every active
        // behaviour.
        Engine.Reset();
        var game = new Game();
        Engine.Load(game.Build);
        Engine.Step();
        return game;
    }

    /// <summary>
    /// Objects made with active = false are skipped by the engine's Awake, Start, Update and
    /// trigger passes until something activates them.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent.transform);
        made.SetActive(active);
        return made;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    // How Unity's loader sets an inspector field, private [SerializeField] ones too.
    static void Set(object target, string field, object value)
    {
        // If the field name does not exist, GetField returns null and SetValue then throws a
        // NullReferenceException, so a misspelt name stops the load.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Builds a fish template only: isPrefab keeps the root out of activeInHierarchy, so the
    /// template gets no Awake, Update or trigger, and only its Instantiate copies swim.
    /// </summary>
    static GameObject Fish(string fishName, int price, FishScript.FishCategory category)
    {
        GameObject fish = Make(fishName);
        fish.isPrefab = true;
        FishScript script = fish.AddComponent<FishScript>();
        script.fishName = fishName;
        script.price = price;
        script.fishCategory = category;
        fish.AddComponent<SpriteRenderer>().sprite = new Sprite();
        fish.AddComponent<Rigidbody2D>();
        fish.AddComponent<Collider2D>();
        // Only shiny fish get a Shine child; Instantiate copies children too, so every shiny copy
        // gets its own.
        if (category == FishScript.FishCategory.SHINY) Make("Shine", fish);
        return fish;
    }

    void Build()
    {
        GameObject hook = Make("Hook");
        // BaitScript.Start reads MoveScript from its parent, so the bait must stay a child of this
        // hook. ButtonScript and OfflineEarningTimer find the bait by the Bait tag.
        hook.tag = "Hook";
        hook.transform.position = new Vector3(0, 0, -.2130866f);
        move = hook.AddComponent<MoveScript>();
        GameObject baitObject = Make("Bait", hook);
        baitObject.tag = "Bait";
        // This is set after parenting: the setter takes a world position and stores it as an
        // offset from the hook, so the bait moves with the hook afterwards.
        baitObject.transform.position = new Vector3(0, .2f, 0);
        bait = baitObject.AddComponent<BaitScript>();
        // The engine's trigger test checks this collider against each fish's collider, which is
        // how BaitScript.OnTriggerEnter2D gets called.
        baitObject.AddComponent<Collider2D>();
        baitObject.AddComponent<Rigidbody2D>();

        GameObject ui = Make("Canvas");
        Canvas canvas = ui.AddComponent<Canvas>();
        upgrades = ui.AddComponent<ButtonScript>();
        GameObject upgradeBar = Make("ui", ui);
        upgrades.lengthButton = Make<Button>("lengthButton", upgradeBar);
        upgrades.strengthButton = Make<Button>("strengthButton", upgradeBar);
        upgrades.offlineEarnButton = Make<Button>("offlineEarnButton", upgradeBar);
        GameObject catchBar = Make("catchBar", ui);
        Make<Image>("fishImage", catchBar);
        Make<Text>("catchCount", catchBar);
        // Starts hidden; OfflineEarningTimer shows it when the minutes away have earned more than
        // 0.
        GameObject collectEarningBar = Make("collectEarningBar", ui, false);
        Make<Text>("earned", collectEarningBar);

        // All of MoveScript's fields are set inside Build while loading is on, so they are in
        // place before MoveScript's Awake and Start run.
        move.collectEarningBar = collectEarningBar;
        move.collectCatchBar = Make("collectCatchBar", ui, false);
        move.CatchedBar = catchBar;
        move.money = Make<Text>("money", ui);
        move.caughtspeed = 10;
        move.line = Make("Line");
        move.line.AddComponent<LineRenderer>();
        move.ui = upgradeBar;
        move.baitDepthText = Make<TextMesh>("depthText");
        // The chained assignment fills both MoveScript's field and Game's own; the rotating bar
        // below is set the same way.
        move.fishController = fishController = Make<FishController>("FishController");
        move.lengthButton = upgrades.lengthButton.gameObject;
        move.strengthButton = upgrades.strengthButton.gameObject;
        move.earningsButton = upgrades.offlineEarnButton.gameObject;
        move.textBar = Make<Text>("textBar", ui, false).gameObject;
        move.rotatingBar = bar = Make<RotatingBar>("RotatingBar");
        move.niceFishing = Make("niceFishing", ui, false);
        move.totalEarnedText = Make<Text>("totalEarned", ui, false);
        move.fishRewardPrefab = Make("FishReward");
        // Template for reward rows, kept out of the scene as the fish templates are.
        move.fishRewardPrefab.isPrefab = true;
        Make<Image>("fishImage", move.fishRewardPrefab);
        Make<Text>("reward", move.fishRewardPrefab);
        move.fishRewardCanvas = canvas;
        move.character = Make("Character");
        move.character.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "CharacterThrowing", length = 1f } }
        };
        move.fishZone = Make("FishZoneBackground");
        move.fishZone.transform.localScale = new Vector3(6, 250, 1);

        // The rotating bar works on the same button objects as MoveScript, not on copies.
        bar.lengthButton = move.lengthButton;
        bar.strengthButton = move.strengthButton;
        bar.earningsButton = move.earningsButton;
        bar.textBar = move.textBar;
        bar.ui = upgradeBar;
        bar.money = move.money.gameObject;

        // Each depth band gets a regular, a rare and a shiny kind; rare pays 3 times, shiny 8 times.
        string[,] kinds = { { "nemo", "greenfish", "yellownemo" }, { "mackerel", "shrimp", "yellowshrimp" }, { "redfish", "crab", "yellowcrab" }, { "blueredfish", "lobster", "yellowblueredfish" }, { "nemo", "lobster", "yellowcrab" } };
        // Worked example for band 2: price 9 and depth 50, so the fields Normal50, Rare50 and
        // Shiny50 each get one fish, worth 9, 27 and 72. The field names are built from depths 30
        // to 70 in steps of 10, and each name must exist in FishController.
        for (int band = 0; band < 5; band++)
        {
            int price = 5 + 2 * band, depth = 30 + 10 * band;
            Set(fishController, "Normal" + depth, new[] { Fish(kinds[band, 0], price, FishScript.FishCategory.REGULAR) });
            Set(fishController, "Rare" + depth, new[] { Fish(kinds[band, 1], 3 * price, FishScript.FishCategory.RARE) });
            Set(fishController, "Shiny" + depth, new[] { Fish(kinds[band, 2], 8 * price, FishScript.FishCategory.SHINY) });
        }
        fishController.move = move;

        // Zone i covers depths 50(i+1) to 50(i+2), giving 50–100, 100–150 and 150–200, with
        // lobsters worth 45, 90 and 135. The zones are created inactive, so FishZone.Start, which
        // spawns the fish, waits until a zone is activated.
        zones = new FishZone[3];
        for (int i = 0; i < zones.Length; i++)
        {
            zones[i] = Make<FishZone>("FishZone" + i, null, false);
            zones[i].minDepth = 50 * (i + 1);
            zones[i].maxDepth = 50 * (i + 2);
            zones[i].fishPrefabs = new[] { Fish("lobster", 45 * (i + 1), FishScript.FishCategory.RARE) };
        }
        // Set goes through reflection, so the field may be private.
        Set(Make<FishZoneActivator>("FishZoneActivator"), "listOfZones", zones);
        Make<FishCleaner>("FishCleaner");
        Make<OfflineEarningTimer>("OfflineEarningTimer");

        ads = Make<AdsController>("AdsController");
        ads.CollectEarningBar = collectEarningBar;
        ads.CollectMoneyBar = move.collectCatchBar;
        IAPController iap = Make<IAPController>("IAPController");
        iap.removeAdsButton = Make("removeAdsButton", ui, false);
        iap.restorePuchase = Make("restorePurchase", ui, false);
        iap.googlePlayProductID = iap.AppleStoreProductID = "remove_ads";
        Make<OneSignalController>("OneSignalController").AppID = "stand-in-app-id";
        SaveData saveData = Make<SaveData>("SaveData");

        GameObject camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, -1, -10);
        follow = camera.AddComponent<FollowScript>();
        follow.hook = hook;
        GameObject bubbleObject = Make("Bubbles");
        bubbleObject.AddComponent<ParticleSystem>();
        bubbles = bubbleObject.AddComponent<ParticleScript>();
        bubbles.delayTime = 1;
        GameObject sparkleObject = Make("Sparkles");
        // Setting the count fills the particle list with 20 default particles, so GetParticles has
        // 20 to hand back.
        sparkleObject.AddComponent<ParticleSystem>().particleCount = 20;
        sparkles = sparkleObject.AddComponent<MultiColor>();

        bars = new[] { upgradeBar, move.textBar, move.niceFishing, move.collectCatchBar, collectEarningBar, iap.removeAdsButton, iap.restorePuchase };
        // Each delegate is bound to an instance made above, so a tap calls that handler directly,
        // with no check of whether its button is shown or interactable.
        taps = new Dictionary<string, Action>
        {
            { "cast", bar.onStopRotating },
            { "collect", ads.CollectButtonClicked },
            { "collect2", ads.CollectX2ButtonClicked },
            { "earnings", move.CollectEarnings },
            { "earnings2", ads.CollectX2EarningClicked },
            { "length", upgrades.LengthButtonClicked },
            { "strength", upgrades.StrengthButtonClicked },
            { "offline", upgrades.OfflineEarnButtonClicked },
            { "options", iap.OnOptionsButtonClicked },
            { "removeads", iap.BuyRemoveAdsProduct },
            { "restore", iap.RestorePurchases },
            { "save", saveData.Save },
            { "load", saveData.Load },
        };
    }

    // One line of what the screen shows.
    public string Screen()
    {
        // Shows ok when the button is interactable. ButtonScript sets that from the money at its
        // last price update, which may differ from the current money.
        string Price(string name, int price, Button button) { return name + " $" + price + (button.interactable ? " ok" : " no"); }
        // The invariant culture keeps the decimal point fixed. The catch column is catchCount, the
        // first Text found depth first under catchBar, because the bar itself has no Text. This
        // needs catchBar to be active, since the engine's GetComponentInChildren gives null on an
        // inactive object.
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} | {1} | hook {2} y={3:0.0} | catch {4} | bar {5} | total {6} | shown: {7} | {8} | {9} | {10}",
            Time.time, move.money.text, move.HOOK_STATE, move.transform.position.y, move.CatchedBar.GetComponentInChildren<Text>().text,
            move.textBar.activeInHierarchy ? move.textBar.GetComponent<Text>().text : "-", move.totalEarnedText.gameObject.activeInHierarchy ? move.totalEarnedText.text : "-",
            string.Join(" ", bars.Where(b => b.activeInHierarchy).Select(b => b.name)),
            Price("length", upgrades.lengthPrice, upgrades.lengthButton), Price("strength", upgrades.strengthPrice, upgrades.strengthButton),
            Price("offline", upgrades.offlineEarnPrice, upgrades.offlineEarnButton));
    }

    public static int Main(string[] args)
    {
        UnityEngine.Random.InitState(3); // the same sea on each run, so the README's start is the same
        Game game = Load();
        // Every argument is checked before any of them runs. A word that is neither a tap nor an
        // invariant-culture number ends the run with exit code 2, before any tap or quit-time
        // save; "1,5", for example, is not a number here.
        string unknown = args.FirstOrDefault(arg => !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float _) && !game.taps.ContainsKey(arg));
        if (unknown != null)
        {
            Console.WriteLine("unknown word '" + unknown + "'; the words are: a number of seconds, " + string.Join(", ", game.taps.Keys));
            return 2;
        }
        foreach (string arg in args)
        {
            // A number means seconds of simulated time, rounded to whole 0.02 s frames: 1.5 runs
            // 75 frames, while 0.005 and any negative value run none.
            if (game.taps.ContainsKey(arg)) game.taps[arg]();
            else Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
            Console.WriteLine(arg + ": " + game.Screen());
        }
        // Sends OnApplicationQuit, in which OfflineEarningTimer stores the time, then writes
        // PlayerPrefs to their file, so the next run sees the saved values and the time away.
        Engine.Quit();
        return 0;
    }
}
