/*
 * Checks the screens around a run through Play: the end screen after a lost endless run, and the
 * pause screen with its control switches. It also checks the shield button, which uses an owned
 * shield at once or pauses to offer one for coins. The tests die or jump through Play's helpers
 * and then compare the listed texts and buttons, the profile and the ball's state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the end screen, the pause screen and the shield
public class ScreenTests
{
    [Fact]
    public void EndScreenShowsTheScoreAndRestartsOrGoesBack()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        // On a fresh profile the run's score becomes the high score, and the end text takes its
        // new-high-score form followed by the score.
        Play.Die();
        Play.Run("click cancelReviveButton");
        int score = saveData.Instance.currentScore;
        Assert.True(Play.Shows("text gameOverText:  游戏结束  新高分： " + score));
        Assert.True(Play.Shows("text EndScreenCoinsText: 收集硬币： 0"));
        Assert.Equal(score, Play.Profile.highScore);

        // A high score of 100000 is out of reach, so the next end text takes the plain-score form
        // and the main menu keeps 100000; the restart resets the score to 0 and counts a second
        // played game.
        Play.Profile.highScore = 100000;
        Play.Run("click RestartButton", "frames 2");
        Assert.Equal(0, saveData.Instance.currentScore);
        Assert.Equal(2, Play.Profile.numberOfPlayedGames);
        Play.Die();
        Play.Run("click cancelReviveButton");
        Assert.True(Play.Shows("text gameOverText:  游戏结束  你的分数是 ： " + saveData.Instance.currentScore));
        // An endless run's end screen has no NextLevel button.
        Assert.False(Play.Shows("button NextLevel"));
        Play.Run("click MainMenuButton", "frames 2");
        Assert.True(Play.Shows("text highScoreText: 高分： 100000"));
    }

    [Fact]
    public void PauseStopsTheGameAndSwitchesControls()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2", "click PauseButton");
        // While paused, 20 frames move neither the planet nor the ball, and the shield button is
        // hidden.
        Vector3 planet = LevelManager.instance.obst1.transform.position, ball = Ball.Instance.transform.position;
        Play.Run("frames 20");
        Assert.Equal(planet, LevelManager.instance.obst1.transform.position);
        Assert.Equal(ball, Ball.Instance.transform.position);
        Assert.False(Play.Shows("button shieldButton"));

        // Each control option stores its enum's int value in controlType.
        Play.Run("click TiltOption");
        Assert.Equal((int)saveData.control.TILT, Play.Profile.controlType);
        Play.Run("click TouchOption");
        Assert.Equal((int)saveData.control.TOUCH, Play.Profile.controlType);
        // After resuming, the planet has moved down and the shield button is back.
        Play.Run("click ResumeButton", "frames 5");
        Assert.True(LevelManager.instance.obst1.transform.position.y < planet.y);
        Assert.True(Play.Shows("button shieldButton"));

        // PauseMainMenuButton returns to the main menu from an endless run but to level selection
        // from a level.
        Play.Run("click PauseButton", "click PauseMainMenuButton", "frames 2");
        Assert.True(Play.Shows("scene MainMenu"));
        Play.Run("click LevelSelectionButton", "frames 2", "click Level1", "frames 2", "click PauseButton", "click PauseMainMenuButton", "frames 2");
        Assert.True(Play.Shows("scene LevelSelection"));
    }

    [Fact]
    public void ShieldBoughtInGameRemovesTheEnemiesItTouches()
    {
        Play.Start();
        Play.OpenLevel(3);
        Play.JumpTo(LevelManager.instance.obst1, 2f);
        int coins = Play.Profile.TotalCoins;
        // With no owned shield the button pauses for the offer; buying costs 40 coins and the
        // shield is used at once, leaving 0 owned and 1 used, with the ball's first child switched
        // on.
        Play.Run("click shieldButton");
        Assert.True(UIHandler.instance.gameIsPaused);
        Play.Run("click buyShieldButton");
        Assert.False(UIHandler.instance.gameIsPaused);
        Assert.Equal(coins - 40, Play.Profile.TotalCoins);
        Assert.Equal(0, Play.Profile.totalShields);
        Assert.Equal(1, Play.Profile.totalUsedShields);
        Assert.True(Ball.Instance.transform.GetChild(0).gameObject.activeSelf);

        GameObject enemy = Object.FindObjectsOfType<RotateObstacle>().First(e => e.Enemy_Type == 1).gameObject;
        // Shielded, touching the enemy deactivates it and the ball lives on; 300 frames later the
        // shield is gone and its button is listed again.
        Play.JumpTo(enemy, 0.5f);
        Assert.False(enemy.activeSelf);
        Assert.True(Ball.Instance.gameObject.activeSelf);
        Play.Run("frames 300");
        Assert.False(Ball.Instance.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Play.Shows("button shieldButton"));
    }

    [Fact]
    public void OwnedShieldIsUsedAtOnce()
    {
        Play.Start();
        // With 2 owned shields the button does not pause: one is used, leaving 1, and
        // Ball.Shileded becomes 1.
        Play.Profile.totalShields = 2;
        Play.Run("click startButton", "frames 2", "click shieldButton");
        Assert.False(UIHandler.instance.gameIsPaused);
        Assert.Equal(1, Play.Profile.totalShields);
        Assert.Equal(1, Ball.Shileded);
    }

    [Fact]
    public void WithoutCoinsNoShieldIsBoughtAndTheGameResumes()
    {
        Play.Start();
        // 10 coins are short of the 40 a shield costs: the not-enough-coins message appears, and
        // closing it resumes with no shield bought and the coins unchanged.
        Play.Profile.TotalCoins = 10;
        Play.Run("click startButton", "frames 2", "click shieldButton", "click buyShieldButton");
        Assert.True(Play.Shows("button closeNoEnoughCoinsButton"));
        Play.Run("click closeNoEnoughCoinsButton");
        Assert.False(UIHandler.instance.gameIsPaused);
        Assert.Equal(0, Play.Profile.totalShields);
        Assert.Equal(10, Play.Profile.TotalCoins);
    }
}
