using System.Linq;
using UnityEngine;
using Xunit;

// endless mode: landing, scoring, pooling, shrinking, dying, and the coins on the way
public class EndlessTests
{
    [Fact]
    public void BallLandsOnTheNextPlanetWhilePlanetsMoveDownAndArePooledAbove()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        Assert.Equal("Gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        LevelManager level = LevelManager.instance;
        Assert.Equal(11, Play.PlanetsAbove().Length);
        Assert.Equal(9f, ((Vector2)(Ball.Instance.transform.position - level.STarget.transform.position)).sqrMagnitude, 0);
        float obst1Height = level.obst1.transform.position.y;

        Play.Run("frames 10");
        Assert.True(level.obst1.transform.position.y < obst1Height);
        Play.JumpTo(level.obst1, 2f);
        Assert.Same(level.obst1, Ball.Instance.attached);
        Assert.Equal(1f, Ball.Instance.transform.localScale.x);
        Assert.True(saveData.Instance.currentScore > 20);
        Assert.True(Play.Shows("text scoreText: 得分： " + saveData.Instance.currentScore));
        Assert.True(level.STarget.transform.position.y > Play.PlanetsAbove().Last().transform.position.y);
    }

    [Fact]
    public void BallShrinksInFlightAndDiesWhenTooSmall()
    {
        Play.Start();
        Play.Run("click startButton", "frames 20", "key space", "frames 29");
        Assert.Equal(0.7f, Ball.Instance.transform.localScale.x, 2);
        Play.Run("frames 55");
        Assert.True(Ball.Instance.gameObject.activeSelf);
        Play.Run("frames 10");
        Assert.False(Ball.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void BallDiesOnAWallBeforeShrinkingAway()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        while (Ball.Instance.transform.position.x > LevelManager.instance.STarget.transform.position.x - 2.95f)
        {
            Play.Run("frames 1");
        }
        Play.Run("key space", "frames 75");
        Assert.False(Ball.Instance.gameObject.activeSelf);
        Assert.True(Ball.Instance.transform.position.x < -18f);
    }

    [Fact]
    public void FlyingThroughACoinCollectsIt()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        Play.JumpTo(LevelManager.instance.Collectable, 0.75f);
        Assert.False(LevelManager.instance.Collectable.activeSelf);
        Assert.Equal(1, saveData.Instance.currentCoins);
        Assert.Equal(41, Play.Profile.TotalCoins);
        Assert.True(Play.Shows("text CurrentCoinsText: 1"));
        Assert.True(Play.Find<AudioSource>("coinSound").isPlaying);
    }

    [Fact]
    public void CoinsCountTwiceWithDoubleCoins()
    {
        Play.Start();
        Play.Profile.lockOfDoubleCoins = true;
        Play.Run("click startButton", "frames 2");
        Play.JumpTo(LevelManager.instance.Collectable, 0.75f);
        Assert.Equal(2, saveData.Instance.currentCoins);
        Assert.Equal(42, Play.Profile.TotalCoins);
    }
}
