/*
 * Loads a new game per test with Play.New, taps its buttons through game.taps and advances time
 * with Engine.Step, Engine.Run and Play.Until. It then checks the text from game.Screen(), the
 * scene's objects, PlayerPrefs and the console captured in Play.Log. Prefs strings such as
 * "Money=10" are written to the file that Play.New names in PLAYERPREFS_FILE. The tests share the
 * statics that Play.New resets (seed, ad result, store switch, log), and parallel runs are turned
 * off in Play.cs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, through the example's scene.
public class JobTests
{
    [Fact]
    public void CastSinksTheHookSlowingNearTheDepthThenReels()
    {
        Game game = Play.New();
        // Angle 2 is a Perfect cast. With no LengthValue saved the base depth is 0, so the Perfect
        // bonus of 80 gives -80.
        Play.Cast(game, 2);
        Assert.Contains("bar Perfect!!", game.Screen());
        Assert.Equal(-80, game.move.depth);
        // At depth -80 only the first zone is on; the sea test shows ActivateZones(-120) turning
        // on the second as well.
        Assert.True(game.zones[0].gameObject.activeSelf && !game.zones[1].gameObject.activeSelf);
        Assert.Equal("CharacterThrowing", game.move.character.GetComponent<Animator>().playing);

        // fastest keeps the highest speed seen in any frame of the descent. The checks below need
        // the hook to stop within one unit of -80, with its top speed between 40 and 60.
        float fastest = 0;
        // The hook has to start sinking within 1.1 s of the tap.
        Play.Until(() => game.move.HOOK_STATE == "throwing", 1.1f);
        Play.Until(() => { fastest = System.Math.Max(fastest, game.move.speed); return game.move.HOOK_STATE == "caughting"; }, 10);
        Assert.InRange(game.move.transform.position.y, -81, -80);
        Assert.InRange(fastest, 40, 60);
    }

    [Fact]
    public void CatchHooksFishRisesWithThemAndShowsTheirPrice()
    {
        Game game = Play.New();
        // Angle 0 is a Perfect cast too; the test waits for the first fish to be hooked and keeps
        // it and its price.
        Play.Cast(game, 0);
        Play.Until(() => game.bait.catchCount == 1);
        GameObject fish = game.bait.Catched[0];
        int price = fish.GetComponent<FishScript>().price;
        // One more frame lets the hooked fish move with the hook, to within half a unit.
        Engine.Step();
        Assert.Equal(game.move.transform.position.y, fish.transform.position.y, 0.5);
        // Every spawned fish has to be at or above -80 or already destroyed.
        Assert.True(FishController.instance.Spawned.All(f => f.transform.position.y >= -80 || f == null));
        // These are the unhooked fish worth 45 at this point; by the end all of them are destroyed
        // and 10 new ones exist.
        GameObject[] zoneFish = Object.FindObjectsOfType<FishScript>().Where(f => f.price == 45 && !f.baited).Select(f => f.gameObject).ToArray();

        // The reward reads "+ $" and the price, with an optional RARE or SHINY tag. Half a second
        // in it is part faded, and a second later it is destroyed.
        Play.Until(() => Object.FindObjectsOfType<Text>().Any(t => t.text.StartsWith("+ $")));
        Text reward = Object.FindObjectsOfType<Text>().Single(t => t.text.StartsWith("+ $"));
        Assert.Matches("^\\+ \\$" + price + "( RARE| SHINY)?$", reward.text);
        Engine.Run(0.5f);
        Assert.InRange(reward.color.a, 0.1, 0.9);
        Engine.Run(1);
        Assert.True(reward == null);
        // Once the collect bar shows, the catch total equals the fish's price, the bait's hinge
        // has let go of the fish, and its gravity scale of 10 makes it fall.
        Play.Until(() => game.move.collectCatchBar.activeSelf);
        Assert.Equal("$" + price, game.move.totalEarnedText.text);
        Assert.Equal(price, game.bait.totalEarningSingleCatch);
        Assert.Null(game.bait.GetComponent<HingeJoint2D>().connectedBody);
        Assert.Equal(10, fish.GetComponent<Rigidbody2D>().gravityScale);
        Assert.All(zoneFish, f => Assert.True(f == null));
        Assert.Equal(10, Object.FindObjectsOfType<FishScript>().Count(f => f.price == 45 && !f.baited));
    }

    [Fact]
    public void CollectPaysTheCatchAndEnablesWhatItAffords()
    {
        Game game = Play.New("Money=10");
        game.bait.totalEarningSingleCatch = 15;
        // Money 10 plus a catch of 15 gives 25, which covers each of the three $20 upgrades that
        // the screen marks ok a second later.
        game.taps["collect"]();
        Assert.Equal(25, PlayerPrefs.GetInt("Money"));
        Engine.Run(1);
        Assert.StartsWith("t=1.02 | $ 25 |", game.Screen());
        Assert.Contains("length $20 ok | strength $20 ok | offline $20 ok", game.Screen());

        game.taps["collect"](); // an empty catch; the next one is still paid in full
        game.bait.totalEarningSingleCatch = 5;
        Engine.Run(1);
        game.taps["collect"]();
        // 25 + 0 for the empty catch + 5 = 30.
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void CollectX2PaysDoubleAfterTheVideo()
    {
        Game game = Play.New();
        game.bait.totalEarningSingleCatch = 15;
        // Play.New leaves the ad stub answering Finished, so the 15 is paid twice: 30.
        game.taps["collect2"]();
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Unity Ads video shown: rewardedVideo", Play.Log);
    }

    [Fact]
    public void OfflineEarningsAreOfferedAndCollected()
    {
        // 10.5 minutes away at 3 per minute offers $30, that is 10 whole minutes times 3;
        // RuleTests checks part minutes.
        Game game = Play.New(Play.MinutesAgo(10.5), "EarnPerMinValue=3");
        Assert.Contains("shown: collectEarningBar |", game.Screen());
        Assert.Equal("$30", game.move.collectEarningBar.GetComponentInChildren<Text>().text);
        // Collecting pays the 30, and a second later the screen shows the money and the main ui in
        // place of the bar.
        game.taps["earnings"]();
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Engine.Run(1);
        Assert.Contains("| $ 30 |", game.Screen());
        Assert.Contains("shown: ui |", game.Screen());
    }

    [Fact]
    public void UpgradesAreBoughtSavedAppliedAndDearer()
    {
        Game game = Play.New("Money=60");
        // $60 buys length and strength at $20 each, leaving 20. Both then cost $40 and show no,
        // and catch 0/2 reflects the new strength.
        game.taps["length"]();
        game.taps["strength"]();
        Engine.Step();
        Assert.EndsWith("| $ 20 | hook idle y=0.0 | catch 0/2 | bar - | total - | shown: ui | length $40 no | strength $40 no | offline $20 ok", game.Screen());
        // Offline at $20 brings money to 0 and its own price to $40. The depth -10 comes from
        // LengthValue 10, and strength and earnings per minute reach 2.
        game.taps["offline"]();
        Assert.Equal(-10, game.move.depth);
        Assert.Equal(2, game.bait.earnPerMin);
        Assert.Equal(new[] { 0, 10 }, new[] { PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("LengthValue") });
        Assert.Equal(new[] { 2f, 2f }, new[] { PlayerPrefs.GetFloat("StrengthValue"), PlayerPrefs.GetFloat("EarnPerMinValue") });
        Assert.EndsWith("length $40 no | strength $40 no | offline $40 no", game.Screen());
    }

    [Fact]
    public void TheSeaSpawnsByDepthActivatesZonesAndFishSwim()
    {
        Game game = Play.New();
        // 101 fish are spawned at load. The first 31 are the three shallow kinds, and shiny and
        // rare ones appear among them.
        var spawned = game.fishController.Spawned.ToArray();
        Assert.Equal(101, spawned.Length);
        Assert.All(spawned.Take(31), f => Assert.Contains(f.GetComponent<FishScript>().fishName, new[] { "nemo", "greenfish", "yellownemo" }));
        Assert.Contains(spawned, f => f.GetComponent<FishScript>().fishCategory == FishScript.FishCategory.SHINY);
        Assert.Contains(spawned, f => f.GetComponent<FishScript>().fishCategory == FishScript.FishCategory.RARE);
        float x = spawned[0].transform.position.x;
        // After a second the first fish has moved sideways.
        Engine.Run(1);
        Assert.NotEqual(x, spawned[0].transform.position.x);

        // Activating to -120 turns on the first two zones, and fish worth 90 sit between -150 and
        // -100.
        FishZoneActivator.instance.ActivateZones(-120);
        Engine.Step();
        Assert.Equal(new[] { true, true, false }, game.zones.Select(z => z.gameObject.activeSelf));
        Assert.All(Object.FindObjectsOfType<FishScript>().Where(f => f.price == 90), f => Assert.InRange(f.transform.position.y, -150, -100));
        // Fish priced at a multiple of 45 are taken as the zone fish. Respawning the active zones
        // destroys these and makes 20 new ones.
        FishScript[] zoneFish = Object.FindObjectsOfType<FishScript>().Where(f => f.price % 45 == 0).ToArray();
        FishZoneActivator.instance.RespawnActiveZones();
        Assert.All(zoneFish, f => Assert.True(f == null));
        Assert.Equal(20, Object.FindObjectsOfType<FishScript>().Count(f => f.price % 45 == 0));

        // ClearFish destroys every spawned fish but leaves the Spawned list at 101 entries.
        game.fishController.ClearFish();
        Assert.All(spawned, f => Assert.True(f == null));
        Assert.Equal(101, game.fishController.Spawned.Count);
    }

    [Fact]
    public void AdsAreRequestedAfter20SecondsAndRequestedAgainWhenClosed()
    {
        Game game = Play.New();
        new GameObject("AdsController").AddComponent<AdsController>(); // a second one, as after a scene reload, loads nothing
        // Nothing loads in the first 19 s. By 21 s one banner and one interstitial have loaded, so
        // only one controller loaded them.
        Engine.Run(19);
        Assert.DoesNotContain("loaded", Play.Log);
        Engine.Run(2);
        Assert.Equal(1, Play.Count("Banner loaded"));
        Assert.Equal(1, Play.Count("Interstitial loaded"));
        // Showing the interstitial loads the next one, so the load count reaches 2.
        game.ads.ShowInterstitial();
        Assert.Equal(1, Play.Count("Interstitial shown"));
        Assert.Equal(2, Play.Count("Interstitial loaded"));
        game.ads.ShowBanner();
        game.ads.HideBanner();
        Assert.Contains("Banner shown", Play.Log);
        Assert.Contains("Banner hidden", Play.Log);
    }

    [Fact]
    public void RemoveAdsOptionsPurchaseAndRestore()
    {
        Game game = Play.New();
        // Options shows the remove-ads and restore buttons. Play.New leaves storePays false, so
        // the purchase is declined and YesPurchased stays unset.
        game.taps["options"]();
        Assert.Contains("shown: ui removeAdsButton restorePurchase |", game.Screen());
        game.taps["removeads"]();
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'removeADS', PurchaseFailureReason: PaymentDeclined", Play.Log);
        Assert.False(PlayerPrefs.HasKey("YesPurchased"));
        // Restore is refused on the default LinuxPlayer. On IPhonePlayer it goes through the Apple
        // extension, which the stub answers with true, and a second options tap hides both
        // buttons.
        game.taps["restore"]();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Play.Log);
        Application.platform = RuntimePlatform.IPhonePlayer;
        game.taps["restore"]();
        Assert.Contains("RestorePurchases continuing: True", Play.Log);
        game.taps["options"]();
        Assert.Contains("shown: ui |", game.Screen());
    }

    [Fact]
    public void PushNotificationsStartAfter45Seconds()
    {
        Play.New();
        // OneSignal starts between 44 and 46 s, with the app id and a handler for opened
        // notifications.
        Engine.Run(44);
        Assert.DoesNotContain("OneSignal", Play.Log);
        Engine.Run(2);
        Assert.Contains("OneSignal initialised: stand-in-app-id, handling opened notifications", Play.Log);
        Assert.Contains("OneSignal in-focus display: Notification", Play.Log);
    }

    [Fact]
    public void SaveWritesItsKeysAndLoadReadsThemBack()
    {
        Game game = Play.New("Money=70", "LengthValue=40", "StrengthValue=3", "EarnPerMinValue=2");
        // Save writes LengthValue 40 as DepthValue -40 and Money 70 as EarningsValue, all read
        // back as floats. After the fields are zeroed, load restores the four values.
        game.taps["save"]();
        Assert.Equal(new[] { -40f, 3, 2, 70 }, new[] { "DepthValue", "StrengthValue", "EarnPerMinValue", "EarningsValue" }.Select(key => PlayerPrefs.GetFloat(key)));
        game.move.depth = game.bait.maxCatch = game.bait.earnPerMin = game.bait.earnings = 0;
        game.taps["load"]();
        Assert.Equal(new[] { -40f, 3, 2, 70 }, new[] { game.move.depth, game.bait.maxCatch, game.bait.earnPerMin, game.bait.earnings });
    }

    [Fact]
    public void EffectsFollowTheHookStartBubblesColourParticlesAndFadeTheDepth()
    {
        // LengthValue 40 plus the Perfect bonus of 80 from the cast at 0 gives the 120m shown once
        // reeling starts.
        Game game = Play.New("LengthValue=40");
        Engine.Run(2);
        Assert.False(game.bubbles.GetComponent<ParticleSystem>().isPlaying);
        ParticleSystem sparkles = game.sparkles.GetComponent<ParticleSystem>();
        sparkles.particleCount = 30; // more are alive than at start
        Engine.Step();
        var particles = new ParticleSystem.Particle[30];
        // All 30 particles come back, and more than 5 distinct red values show the colours were
        // varied.
        Assert.Equal(30, sparkles.GetParticles(particles));
        Assert.True(particles.Select(p => p.startColor.r).Distinct().Count() > 5);
        Play.Cast(game, 0);
        Play.Until(() => game.move.HOOK_STATE == "caughting");
        // The follower sits one unit below the hook.
        Assert.Equal(game.move.transform.position.y - 1, game.follow.transform.position.y, 0.01);
        Assert.Equal("120m", game.move.baitDepthText.text);
        // The depth text is fully opaque a second in and fully faded three seconds later, by which
        // time the bubbles play.
        Engine.Run(1);
        Assert.True(game.move.baitDepthText.color.a >= 1);
        Engine.Run(3);
        Assert.True(game.move.baitDepthText.color.a <= 0);
        Assert.True(game.bubbles.GetComponent<ParticleSystem>().isPlaying);
    }
}
