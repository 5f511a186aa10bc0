/*
 * Checks the main menu through Play. It covers what a first start loads, shows and logs, and the
 * music and sound switches, including their survival into a second start on the same profile
 * folder. It also covers the tutorial pages, the cross-promotion button and the analytics lines.
 * Play.Log captures what the game writes to Console.Error, so log assertions search that text.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the start, the main menu's settings and tutorial, the saved profile and the analytics
public class MenuTests
{
    [Fact]
    public void StartLoadsTheProfileStartsAdsAndVideoAndOpensTheMainMenu()
    {
        // A first start writes playerData.data, lists 40 coins and a high score of 0, starts the
        // ads and plays the intro video into its image's texture.
        Play.Start();
        Assert.True(Play.Shows("scene MainMenu"));
        Assert.True(Play.Shows("text TotalCoinsText: 40"));
        Assert.True(Play.Shows("text highScoreText: 高分： 0"));
        Assert.True(File.Exists(Application.persistentDataPath + "/playerData.data"));
        Assert.True(saveData.Instance.InitializedAds);
        Assert.Contains("ADManager init", Play.Log.ToString());
        LoadVideo intro = Object.FindObjectsOfType<LoadVideo>()[0];
        Assert.True(intro.Video.isPlaying);
        Assert.Same(intro.Video.texture, intro.image.texture);

        // Game.Run returns true even for a click with no target; the complaint goes to the given
        // writer instead.
        var output = new StringWriter();
        Assert.True(Game.Run("click", output));
        Assert.Equal("missing argument to click", output.ToString().Trim());
    }

    [Fact]
    public void MusicAndSoundSettingsFlipAndAreSaved()
    {
        // The returned folder lets the second Start below act as a later launch on the same
        // device.
        string profile = Play.Start();
        AudioSource music = Play.Find<AudioSource>("backGroundMusic");
        Assert.True(music.isPlaying);
        // Sound off silences the button sound; music off stops the background music and shows the
        // off image.
        Play.Run("click soundButton", "click musicButtom");
        Assert.False(Play.Find<AudioSource>("buttonSound").isPlaying);
        Assert.False(music.isPlaying);
        Assert.True(Play.Find<Image>("musicOffImage").gameObject.activeSelf);

        // Both settings were saved: after the restart they stay off and the session count is 2,
        // and one click on each turns it back on.
        Play.Start(profile);
        Assert.False(Play.Profile.music);
        Assert.False(Play.Profile.sound);
        Assert.Equal(2, Play.Profile.mySessionsNumber);
        Assert.False(Play.Find<AudioSource>("backGroundMusic").isPlaying);
        Play.Run("click soundButton");
        Assert.True(Play.Find<AudioSource>("buttonSound").isPlaying);
        Play.Run("click musicButtom");
        Assert.True(Play.Find<AudioSource>("backGroundMusic").isPlaying);
    }

    [Fact]
    public void TutorialPagesStepAndLockTheShopAndAds()
    {
        Play.Start();
        // Starting the tutorial marks it finished at once and hides the shop and ads buttons until
        // CloseTut lists them again.
        Play.Run("click StartTutorial");
        Assert.True(Play.Profile.finishedBasicTutorial);
        Assert.False(Play.Shows("button openShopButton"));
        Assert.False(Play.Shows("button adsButtons"));
        Assert.Equal("Tutorial1", saveData.Instance.CurrentScreen);
        // Two Next clicks reach Tutorial3, which has no Next button; Prev steps back one page.
        Play.Run("click Next", "click Next");
        Assert.Equal("Tutorial3", saveData.Instance.CurrentScreen);
        Assert.False(Play.Shows("button Next"));
        Play.Run("click Prev");
        Assert.Equal("Tutorial2", saveData.Instance.CurrentScreen);
        Play.Run("click CloseTut");
        Assert.False(Play.Shows("button Prev"));
        Assert.True(Play.Shows("button openShopButton"));
        Assert.True(Play.Shows("button adsButtons"));
        Assert.True(Play.Shows("button StartTutorial"));
    }

    [Fact]
    public void CrossPromotionOpensTheStorePage()
    {
        Play.Start();
        // The click is logged to analytics and then the store page is opened.
        Play.Run("click CrossPromoButton");
        Assert.Contains("analytics cross_promo_clicked", Play.Log.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.Zalretix.Clashofpharaohs", Play.Log.ToString());
    }

    [Fact]
    public void AnalyticsEventsAreWrittenWithTheirValues()
    {
        Play.Start();
        // A lost endless run logs the start, a completion with win False and 0 coins, then the
        // restart.
        Play.Run("click startButton", "frames 2");
        Play.Die();
        Play.Run("click cancelReviveButton", "click RestartButton");
        string log = Play.Log.ToString();
        Assert.Contains("analytics level_start: Endless_Mode", log);
        Assert.Contains("analytics level_complete: Endless_Mode, win: False, coins: 0", log);
        Assert.Contains("analytics level_restart: Endless_Mode", log);
    }
}
