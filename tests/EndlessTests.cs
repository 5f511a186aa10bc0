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
        // Only objects tagged coin that lie below the first planet are counted here.
        Assert.Equal(5, Object.FindObjectsOfType<Coin_Script>().Count(c => c.tag == "coin" && c.transform.position.y < level.obst1.transform.position.y));
        // The ball starts 3 units from the start planet's centre, so the squared distance is 9;
        // zero decimal places allows for rounding.
        Assert.Equal(9f, ((Vector2)(Ball.Instance.transform.position - level.STarget.transform.position)).sqrMagnitude, 0);
        float obst1Height = level.obst1.transform.position.y;

        Play.Run("frames 10");
        Assert.True(level.obst1.transform.position.y < obst1Height);
        Play.JumpTo(level.obst1, 2f);
        Assert.Same(level.obst1, Ball.Instance.attached);
        Assert.Equal(1f, Ball.Instance.transform.localScale.x);
        // A single landing already takes the score past 20.
        Assert.True(saveData.Instance.currentScore > 20);
        Assert.True(Play.Shows("text scoreText: 得分： " + saveData.Instance.currentScore));
        // Once the ball has landed, the start planet has been moved above the highest planet,
        // which is the pooling this test checks.
        Assert.True(level.STarget.transform.position.y > Play.PlanetsAbove().Last().transform.position.y);
    }

    [Fact]
    public void DifficultyRisesWithTheScoreAndTheFallStopsGrowingAtItsTop()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        LevelManager level = LevelManager.instance;
        Assert.Equal(2, level.diffculty);
        Play.JumpTo(level.obst1, 2f);
        // This picks the planet just above the first one.
        Play.JumpTo(Play.PlanetsAbove().First(p => p.transform.position.y > level.obst1.transform.position.y), 2f);
        Assert.True(saveData.Instance.currentScore > 40);
        Assert.Equal(3, level.diffculty);

        // each step of SpeedUp comes after 1000 frames
        for (int step = 0; step < 10; step++)
        {
            Ball.Instance.SpeedUp = 50f;
            Play.Run("frames 1");
        }
        // Ten forced steps reach the top of the fall. A downfall above 5 would mean it kept
        // growing past its top.
        Assert.Equal(5f, level.downfall);
    }

    [Fact]
    public void BallShrinksInFlightAndDiesWhenTooSmall()
    {
        Play.Start();
        // The ball flies for 29 frames after space, which leaves it at scale 0.7 to two decimals.
        Play.Run("click startButton", "frames 20", "key space", "frames 29");
        Assert.Equal(0.7f, Ball.Instance.transform.localScale.x, 2);
        // It is still alive 84 frames into the flight and gone by 94.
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
        // The ball circles until it is 2.95 left of the start planet's centre, so the press sends
        // it off to the left.
        while (Ball.Instance.transform.position.x > LevelManager.instance.STarget.transform.position.x - 2.95f)
        {
            Play.Run("frames 1");
        }
        Play.Run("key space", "frames 75");
        Assert.False(Ball.Instance.gameObject.activeSelf);
        // An x below -18 shows the ball ended at the side rather than shrinking away mid-flight.
        Assert.True(Ball.Instance.transform.position.x < -18f);
    }

    [Fact]
    public void FlyingThroughACoinCollectsIt()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        int taken = CoinsTakenFlyingThroughTheFirst();
        Assert.False(LevelManager.instance.Collectable.activeSelf);
        Assert.Equal(taken, saveData.Instance.currentCoins);
        // A new profile starts with 40 coins.
        Assert.Equal(40 + taken, Play.Profile.TotalCoins);
        Assert.True(Play.Shows("text CurrentCoinsText: " + taken));
        Assert.True(Play.Find<AudioSource>("coinSound").isPlaying);
    }

    [Fact]
    public void CoinsCountTwiceWithDoubleCoins()
    {
        Play.Start();
        Play.Profile.lockOfDoubleCoins = true;
        Play.Run("click startButton", "frames 2");
        int taken = CoinsTakenFlyingThroughTheFirst();
        Assert.Equal(2 * taken, saveData.Instance.currentCoins);
        Assert.Equal(40 + 2 * taken, Play.Profile.TotalCoins);
    }

    // the first coins lie close together, so a flight through one may take another
    static int CoinsTakenFlyingThroughTheFirst()
    {
        Vector3 first = LevelManager.instance.Collectable.transform.position;
        // Coins within a squared distance of 5 of the first coin are gathered before the jump,
        // because taken ones may be destroyed.
        Coin_Script[] coins = Object.FindObjectsOfType<Coin_Script>().Where(c => (c.transform.position - first).sqrMagnitude < 5f).ToArray();
        Play.JumpTo(LevelManager.instance.Collectable, 0.75f);
        // A destroyed Unity object compares equal to null, so !c counts coins that were destroyed
        // as well as deactivated ones.
        return coins.Count(c => !c || !c.gameObject.activeSelf);
    }
}
