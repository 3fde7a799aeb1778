using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// The rules the jobs rest on.
public class RuleTests
{
    [Theory]
    [InlineData(3, "Perfect!!", 80)]
    [InlineData(350, "Nice!!", 50)]
    [InlineData(20, "Good!", 30)]
    [InlineData(60, " ", 0)]
    public void TheBarsAngleGivesTheBonusDepth(float angle, string text, int bonus)
    {
        // With LengthValue 10 the base depth is -10, so Good at 20 degrees gives -10 - 30 = -40.
        // An angle of 60 gets a blank text and no bonus.
        Game game = Play.New("LengthValue=10");
        Play.Cast(game, angle);
        Assert.Contains("bar " + text + " |", game.Screen());
        Assert.Equal(-10 - bonus, game.move.depth);
    }

    [Fact]
    public void EveryThirdCollectShowsAnAdUntilAdsAreRemoved()
    {
        Game game = Play.New();
        // Running 21 s passes the time before ads load. Six collects then show two ads, one per
        // third collect.
        Engine.Run(21);
        for (int tap = 0; tap < 6; tap++) game.taps["collect"]();
        Assert.Equal(2, Play.Count(" shown: "));

        // Once the paid purchase removes ads and hides the banner, six more collects add no ad, so
        // the count stays 2.
        UnityPurchasing.storePays = true;
        game.taps["removeads"]();
        Assert.Contains("ProcessPurchase: PASS. Product: Remove Ads", Play.Log);
        Assert.Contains("Banner hidden", Play.Log);
        Assert.True(PlayerPrefs.HasKey("YesPurchased"));
        for (int tap = 0; tap < 6; tap++) game.taps["collect"]();
        Assert.Equal(2, Play.Count(" shown: "));
        game.taps["options"]();
        Assert.DoesNotContain("removeAdsButton", game.Screen());
    }

    [Fact]
    public void AnUnfinishedVideoPaysTheNormalAmount()
    {
        Game game = Play.New();
        game.bait.totalEarningSingleCatch = 15;
        // A skipped video pays the plain 15 instead of 30.
        Advertisement.showResult = ShowResult.Skipped;
        game.taps["collect2"]();
        Assert.Equal(15, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Video was skipped", Play.Log);
    }

    [Theory]
    [InlineData(ShowResult.Finished, 60)]
    [InlineData(ShowResult.Failed, 30)]
    public void OfflineEarningsX2PaysDoubleOnlyForAFinishedVideo(ShowResult result, int paid)
    {
        Game game = Play.New(Play.MinutesAgo(10.5), "EarnPerMinValue=3");
        // 10 whole minutes at 3 per minute is 30, doubled to 60 only for Finished. The bar closes
        // either way.
        Advertisement.showResult = result;
        game.taps["earnings2"]();
        Assert.Equal(paid, PlayerPrefs.GetInt("Money"));
        Assert.DoesNotContain("collectEarningBar", game.Screen());
    }

    [Theory]
    [InlineData(0.5, "")]
    [InlineData(2.5, "collectEarningBar")]
    public void OnlyWholeMinutesAwayEarn(double minutes, string shown)
    {
        // 0.5 minutes holds no whole minute, so no bar shows and nothing is earned; 2.5 minutes
        // gives 2 × 3 = 6.
        Game game = Play.New(Play.MinutesAgo(minutes), "EarnPerMinValue=3");
        Assert.Contains("shown: " + (shown == "" ? "ui" : shown) + " |", game.Screen());
        Assert.Equal(shown == "" ? 0 : 6, OfflineEarningTimer.totalEarned);
    }

    [Fact]
    public void TheCatchStopsAtMaxCatchAndOnlyWhileReeling()
    {
        // StrengthValue 2 caps the catch at 2.
        Game game = Play.New("StrengthValue=2");
        GameObject prefab = game.fishController.Normal30[0];
        Play.Cast(game, 0);
        Play.Until(() => game.move.HOOK_STATE == "throwing");
        // A fish placed at the bait while the hook sinks is not hooked. Of three placed while
        // reeling, only two are.
        GameObject passed = Object.Instantiate(prefab, game.bait.transform.position, Quaternion.identity);
        Play.Until(() => game.move.HOOK_STATE == "caughting");
        Assert.False(passed.GetComponent<FishScript>().baited);

        var fish = Enumerable.Range(0, 3).Select(i => Object.Instantiate(prefab, game.bait.transform.position, Quaternion.identity)).ToArray();
        Engine.Step();
        Assert.Equal(2, game.bait.catchCount);
        Assert.Equal(2, fish.Count(f => f.GetComponent<FishScript>().baited));
    }

    [Fact]
    public void AnUpgradeThatCannotBePaidChangesNothing()
    {
        // Money 19 is one short of the $20 price. Each tap leaves the screen, the saved money and
        // length unchanged, and writes no strength or offline key.
        Game game = Play.New("Money=19", "LengthValue=10");
        string before = game.Screen();
        game.taps["length"]();
        game.taps["strength"]();
        game.taps["offline"]();
        Assert.Equal(before, game.Screen());
        Assert.Equal(new[] { 19, 10 }, new[] { PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("LengthValue") });
        Assert.False(PlayerPrefs.HasKey("StrengthValue") || PlayerPrefs.HasKey("EarnPerMinValue"));
        Assert.Equal(-10, game.move.depth);
    }
}
