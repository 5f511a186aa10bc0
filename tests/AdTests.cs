using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// reward videos, interstitials, banner and app pause through the ad SDK's stand-in
public class AdTests
{
    const string VideoLoads = "frames 200";

    static int Count(string line) => Regex.Matches(Play.Log.ToString(), Regex.Escape(line)).Count;

    // ends the game at the end screen, or at the video offer when one is made
    static void Lose()
    {
        if (Ball.Instance.gameObject.activeSelf) Play.Die();
        Play.Run("click cancelReviveButton");
    }

    [Fact]
    public void RewardVideoGivesCoinsAndTheButtonWaitsForTheNext()
    {
        Play.Start();
        Play.Run(VideoLoads, "click adsButtons");
        Assert.Equal(1, Count("load Video"));
        Assert.Equal(80, Play.Profile.TotalCoins);
        Assert.Equal(1, Play.Profile.totalCoinsAds);
        Assert.Equal(1, Play.Profile.totalWatchedRewardAds);
        Assert.True(Play.Shows("text unlockedItText: 恭喜你获得了 40 硬币"));
        Assert.True(Play.Shows("text TotalCoinsText: 80"));
        Assert.False(Play.Shows("button adsButtons"));
        Play.Run(VideoLoads);
        Assert.True(Play.Shows("button adsButtons"));
    }

    [Fact]
    public void ReviveVideoBringsTheBallBack()
    {
        Play.Start();
        Play.Run("click startButton", VideoLoads);
        Play.Die();
        Assert.True(Play.Shows("button confirmReviveButton"));
        Play.Run("click confirmReviveButton");
        Assert.True(Ball.Instance.gameObject.activeSelf);
        Assert.True(Ball.Instance.Push);
        Assert.False(Play.Shows("button confirmReviveButton"));
        Assert.True(Play.Shows("button PauseButton"));
        Assert.True(Play.Shows("button shieldButton"));
        Assert.Equal(1, Play.Profile.totalReviveAds);
    }

    [Fact]
    public void WithoutAVideoACoinsReviveIsOffered()
    {
        Play.Start();
        Play.Run(VideoLoads, "click adsButtons", "click startButton", "frames 2");
        Play.Die();
        Assert.True(Play.Shows("text coinsReviveText: 继续 60 硬币？"));
        Play.Run("click confirmCoinsReviveButton");
        Assert.True(Ball.Instance.gameObject.activeSelf);
        Assert.Equal(20, Play.Profile.TotalCoins);
        Assert.False(Play.Shows("button confirmCoinsReviveButton"));
    }

    [Fact]
    public void DoubleCoinsOfferDoublesTheCoinsOfTheGameOnce()
    {
        Play.Start();
        Play.Profile.gameNumberForVideoOffer = 1;
        Play.Run("click startButton", VideoLoads);
        Play.JumpTo(LevelManager.instance.Collectable, 0.75f);
        Play.Run("frames 100");
        Lose();
        Assert.True(Play.Shows("text videoOfferText: 观看视频以将您当前收集的硬币加倍？"));
        int coins = saveData.Instance.currentCoins;
        Play.Run("click videoOfferConfirmButton", VideoLoads);
        Assert.Equal(2 * coins, saveData.Instance.currentCoins);
        Assert.Equal(40 + 2 * coins, Play.Profile.TotalCoins);
        Assert.Equal(1, Play.Profile.totalDoubleAds);
        Assert.True(Play.Shows("text EndScreenCoinsText: 收集硬币： " + 2 * coins));
        Assert.False(Play.Shows("button videoOfferConfirmButton"));
    }

    [Fact]
    public void CharacterOffersTakeTurnsAndCancelShowsTheEndScreen()
    {
        Play.Start();
        string[] offered = { "uriel", "tlaloc", "pelor", "uriel" };
        for (int game = 0; game < offered.Length; game++)
        {
            Play.Profile.gameNumberForVideoOffer = 1;
            Play.Run(game == 0 ? "click startButton" : "click RestartButton", VideoLoads);
            Lose();
            Assert.True(Play.Shows("text videoOfferText: 观看视频以解锁" + UIHandler.instance.getCharacterNamebyId(offered[game]) + "？"));
            Play.Run(game == 0 ? "click videoOfferCancelButton" : "click videoOfferConfirmButton");
            Assert.True(Play.Shows("button RestartButton"));
            Assert.Equal(game > 0, GameManager.instance.checkCharacterLock(offered[game]));
        }
        Assert.Equal(3, Play.Profile.totalUnlockedCharactersByAds);
    }

    [Fact]
    public void InterstitialFollowsGamesUnlessAdsAreRemoved()
    {
        string profile = Play.Start();
        Assert.Equal(1, Count("ADManager banner shown"));
        Play.Profile.numberOfPlayedGames = 5;
        Play.Profile.gameNumberForVideoOffer = 100;
        Play.Run("click startButton", VideoLoads);
        Lose();
        Assert.Equal(1, Count("ADManager interstitial shown"));
        Assert.Equal(1, Play.Profile.totalWatchedInterstitialAds);

        Play.Profile.LockOfFreeAds = true;
        Play.Run("click RestartButton", VideoLoads);
        Lose();
        Assert.Equal(1, Count("ADManager interstitial shown"));

        saveData.Instance.saveLocal();
        Play.Start(profile);
        Assert.Equal(0, Count("ADManager banner shown"));
    }

    [Fact]
    public void AppPauseAndResumeReachTheAdSdk()
    {
        Play.Start();
        Play.Run("pause");
        Assert.Equal(1, Count("ADManager onPause"));
        Play.Run("resume");
        Assert.Equal(1, Count("ADManager onResume"));
    }
}
