using System.Linq;
using UnityEngine;
using Xunit;

// touch, tilt and the wave
public class ControlTests
{
    // how far the commands turn the ball's flight sideways
    static float SwingOf(params string[] commands)
    {
        float x = Ball.Instance.offset.x;
        Play.Run(commands);
        return Ball.Instance.offset.x - x;
    }

    [Fact]
    public void TapPushesAndHoldingSwingsTheBall()
    {
        Play.Start();
        Play.Run("click startButton", "frames 20", "touch began 540 960", "touch ended 540 960");
        Assert.True(Ball.Instance.Push);
        Assert.Equal(0f, SwingOf("frames 5"));
        Assert.Equal(0.5f, SwingOf("touch stationary 1080 960", "touch stationary 1080 960", "touch stationary 1080 960", "touch stationary 1080 960", "touch stationary 1080 960"), 3);
        Assert.Equal(-0.2f, SwingOf("touch began 0 960", "touch stationary 0 960"), 3);
    }

    [Fact]
    public void TiltSteersWhenChosen()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2", "click PauseButton", "click TiltOption", "click ResumeButton", "frames 20", "key space", "frames 2");
        Assert.Equal(0f, SwingOf("frames 5"));
        Assert.Equal(5 * 26f / 60f, SwingOf("tilt 1", "frames 4"), 3);
    }

    [Fact]
    public void SwipeUpOrSpaceInFlightMakesAWaveThatKnocksMovingEnemies()
    {
        Play.Start();
        Play.OpenLevel(3);
        Play.JumpTo(LevelManager.instance.obst1, 2f);
        RotateObstacle enemy = Object.FindObjectsOfType<RotateObstacle>().First(e => e.Enemy_Type == 1);
        Play.Aim(Play.PlanetsAbove()[1], 2f);
        Play.Run("touch began 540 500", "touch ended 540 900");
        Assert.True(Ball.Instance.Wave.activeSelf);
        for (int frame = 0; frame < 60 && !enemy.isHit; frame++)
        {
            Play.Run("frames 1");
        }
        Assert.True(enemy.isHit);
        Vector3 knocked = enemy.transform.position;
        Play.Run("frames 5");
        Assert.True((enemy.transform.position - knocked).sqrMagnitude > 0.01f);

        Play.Run("frames 150", "key space", "frames 1");
        Assert.True(Ball.Instance.Push);
        Assert.False(Ball.Instance.Wave.activeSelf);
        Play.Run("key space");
        Assert.True(Ball.Instance.Wave.activeSelf);
    }
}
