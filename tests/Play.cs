using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// drives the game as a player would, through the example that plays Unity's part
static class Play
{
    /// <summary>
    /// A new writer at every start holds the game's error output.
    /// </summary>
    public static StringWriter Log;

    // a new start of the game; the same profile folder is a later start on the same phone
    public static string Start(string profile = null)
    {
        profile = profile ?? Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid());
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", profile);
        Log = new StringWriter();
        // The game's log lines go to standard error, which is read back through Log.
        Console.SetError(Log);
        Game.Start();
        Run("frames 2");
        return profile;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // A command that the game refuses fails the test at once.
            Assert.True(Game.Run(command, Console.Out));
        }
    }

    // opens a level from the main menu as the player does, once it has been reached
    public static void OpenLevel(int stage)
    {
        // This only ever raises the level reached and never lowers it.
        if (Profile.maxLevelReached < stage) Profile.maxLevelReached = stage;
        Run("click LevelSelectionButton", "frames 2", "click Level" + stage, "frames 2");
    }

    public static string Screen()
    {
        var output = new StringWriter();
        Game.Show(output);
        return output.ToString();
    }

    /// <summary>
    /// Trailing spaces are ignored on both sides, but leading ones count.
    /// </summary>
    public static bool Shows(string line) => Screen().Split('\n').Any(shown => shown.TrimEnd() == line.TrimEnd());

    public static saveData.PlayerData Profile => saveData.Instance.mData;

    public static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

    // the planets of the game from the lowest up, the start planet left out
    public static GameObject[] PlanetsAbove() => Object.FindObjectsOfType<Obstacle>().Select(o => o.gameObject)
        .Where(p => p != LevelManager.instance.STarget).OrderBy(p => p.transform.position.y).ToArray();

    // waits while the ball circles, then presses space when its flight will meet the target
    public static void Aim(GameObject target, float targetRadius)
    {
        // Aiming gives up after 600 frames.
        for (int frame = 0; frame < 600; frame++)
        {
            Ball ball = Ball.Instance;
            Vector2 position = ball.transform.position, centre = ball.attached.transform.position;
            // This is a straight-line guess at the flight: the offset from the centre plus 0.1 up,
            // divided by Slowness, then 0.1 up again. For example, an offset of (2, 0) with
            // Slowness 10 gives a step of (0.2, 0.11).
            Vector2 step = (position - centre + new Vector2(0f, 0.1f)) / ball.Slowness + new Vector2(0f, 0.1f);
            for (int k = 1; k < 80; k++)
            {
                // A 0.2 margin is added to the radius, and squared lengths are compared so no
                // square root is needed.
                if ((position + step * k - (Vector2)target.transform.position).sqrMagnitude < (targetRadius + 0.2f) * (targetRadius + 0.2f))
                {
                    Run("key space");
                    return;
                }
            }
            Run("frames 1");
        }
        Assert.Fail("never aimed at " + target.name);
    }

    public static void JumpTo(GameObject target, float targetRadius)
    {
        Aim(target, targetRadius);
        Fly(target);
    }

    // jumps from planet to planet until the level is won
    public static void PlayToTheEnd()
    {
        foreach (GameObject planet in PlanetsAbove())
        {
            // Once the level is won, the remaining planets are skipped.
            if (!Ball.Instance.win) JumpTo(planet, 2f);
        }
    }

    // flies off downwards, away from every planet, until the ball shrinks away
    public static void Die()
    {
        // The wait lasts up to 100 frames, until the ball is 2.5 below its planet's centre, so the
        // flight heads downward.
        for (int frame = 0; frame < 100 && Ball.Instance.transform.position.y > Ball.Instance.attached.transform.position.y - 2.5f; frame++)
        {
            Run("frames 1");
        }
        Run("key space");
        Fly(null);
        Assert.False(Ball.Instance.gameObject.activeSelf);
    }

    // until the ball lands, dies, wins or takes the target away
    static void Fly(GameObject target)
    {
        // The loop is capped at 100 frames. With a null target it ends only on landing, death or a
        // win.
        for (int frame = 0; frame < 100 && Ball.Instance.Push && Ball.Instance.gameObject.activeSelf && !Ball.Instance.win && (target == null || target.activeSelf); frame++)
        {
            Run("frames 1");
        }
    }
}
