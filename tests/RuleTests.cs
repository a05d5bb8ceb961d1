/*
 * Checks the rules of progress, level ranges, ad pacing, star counting and the fade callback by
 * calling GameManager, TollgateInfo, DOGlobalAD, GameScene and RawIamgeControl directly, running
 * frames only where time must pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void ProgressKeepsBestStarsOpensLevelsAndBigLevelsAtTheirLimit()
    {
        var gm = GameManager.Singleton;
        gm.SetCompleteLevel(3);
        gm.SetCompleteLevel(1);
        // A later one-star finish keeps the best of three; level 2 opens and the top level becomes
        // 2.
        Assert.True(Player.tollgateList[0].currStar == 3 && Player.tollgateList[1].isOpen && Player.currLevelMax == 2);
        for (int level = 2; level <= 7; level++)
        {
            gm.SetNextLevel();
            gm.SetCompleteLevel(3);
        }
        gm.SetNextLevel();
        gm.SetCompleteLevel(2);
        // Levels 1-7 with three stars give 21; level 8 with two makes 23, below big level 2's
        // limit of 24.
        Assert.Equal(23, Player.getAllStars());
        Assert.False(Player.bigTollgateList[1].isOpen);
        gm.SetCompleteLevel(3);
        // Replaying level 8 with three makes 24 and opens big level 2 only.
        Assert.True(Player.bigTollgateList[1].isOpen && !Player.bigTollgateList[2].isOpen);
        Assert.Equal(24, gm.GetAllStarForBigLevel(1));

        gm.SetSelectLevel(Player.tollgateList[9]);
        gm.SetCompleteLevel(3);
        // Finishing level 10, two past the last one played, leaves the total at 24.
        Assert.Equal(24, Player.getAllStars());

        gm.SelectBigLevel(Player.bigTollgateList[1]);
        Assert.Equal(Enumerable.Range(11, 10), gm.GetSelectBigLevelAllLevel().Select(t => t.level));
        gm.SetSelectLevel(Player.tollgateList[49]);
        // Level 50 is the last: SetNextLevel keeps it selected.
        gm.SetNextLevel();
        Assert.Equal(50, gm.GetSelectLevel().level);
    }

    [Fact]
    public void TollgateRangesAndStarLimits()
    {
        var second = new TollgateInfo { level = 2 };
        Assert.Equal((11, 20, 24), (second.GetMinLevel(), second.GetMaxLevel(), second.GetStarLimit()));
        Assert.Equal(10000, new TollgateInfo { level = 73 }.GetStarLimit());
    }

    [Fact]
    public void InterstitialsFollowTheLevelRuleTheirSpacingAndEveryThirdRetry()
    {
        var ad = DOGlobalAD.Singleton;
        string Shows(int level) => Capture(() => ad.ShowInterstitialAdForLevel(level));
        // Levels 3 and 5 show none, 4 does, and 6 right after it does not; 1200 frames, 20 seconds
        // at 1/60 each, pass before each later check.
        Assert.DoesNotContain("InterstitialAd shows", Shows(3) + Shows(5));
        Assert.Contains("InterstitialAd shows", Shows(4));
        Assert.DoesNotContain("InterstitialAd shows", Shows(6));
        Run("frames 1200");
        Assert.Contains("InterstitialAd shows", Shows(11));
        Run("frames 1200");
        Assert.Contains("InterstitialAd shows", Shows(40));
        Run("frames 1200");
        Assert.DoesNotContain("InterstitialAd shows", Shows(40));
        Run("frames 1200");
        Assert.Contains("InterstitialAd shows", Shows(40));

        Run("frames 2400");
        // On refresh, only the third of four calls shows an ad.
        Assert.Equal(new[] { false, false, true, false }, new[] { 1, 1, 1, 1 }.Select(ad.ShowInterstitialAdForRefresh));
    }

    [Fact]
    public void StarCountStopsAtThreeAndThreeStarsGetNoFullStarsOffer()
    {
        StartLevel();
        // Four additions stop at three stars, so the win screen offers no full stars.
        for (int i = 0; i < 4; i++) GameScene.Singleton.SetStarAdd();
        Assert.Equal(3, GameScene.Singleton.GetStarNum());
        Run($"hit {L}Hero/Hero {L}Finishs/Finish", "frames 140");
        Assert.True(Shown("GameOver/Play") && !Shown("GameOver/AllStar"));
    }

    [Fact]
    public void FadeRunsItsCallbackOnce()
    {
        int calls = 0;
        GameObject.Find("Fade").GetComponent<RawIamgeControl>().EndSceneForRecall(() => calls++);
        // Over 60 frames the fade calls the callback exactly once.
        Run("frames 60");
        Assert.Equal(1, calls);
    }
}
