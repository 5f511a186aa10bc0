/*
 * Plays the level mode through Play, which drives the game with named clicks, key presses and
 * frame steps, then checks the listed screen, the profile and the live objects. The first four
 * tests open stages from level selection. They either win by jumping to each planet in turn or
 * lose by flying into an enemy. The last two call LevelGenerator directly through Generate to
 * check the layout it records in GameManager.CurrentLevel. They also check that Load_Level builds
 * planets at those stored positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// level selection, level play and the level layout
public class LevelTests
{
    [Fact]
    public void ReachedLevelsOpenAndOthersShowNotFound()
    {
        // A fresh profile has only stage 1 reached, so clicking Level2 brings up a message with a
        // close button instead of opening the stage.
        Play.Start();
        Play.Run("click LevelSelectionButton", "frames 2", "click Level2");
        Assert.True(Play.Shows("button closemessage"));
        Play.Run("click closemessage");
        Assert.False(Play.Shows("button closemessage"));
        Play.Run("click backbutton", "frames 2");
        Assert.True(Play.Shows("scene MainMenu"));

        // OpenLevel first raises maxLevelReached to the stage, so the click opens it.
        Play.OpenLevel(1);
        Assert.True(Play.Shows("scene Gameplay"));
        Assert.Equal(1, GameManager.instance.GameMode);
        Assert.Equal(1, GameManager.instance.CurrentLevel.Stage_Number);
        List<Vector3> moons = GameManager.instance.CurrentLevel.Moons;
        // The last obstacle stands at the height of the last stored moon, and the planets above
        // the start planet number one more than the moon list.
        Assert.Equal(moons.Last().y, LevelManager.instance.LastObstacle.transform.position.y, 0);
        Assert.Equal(moons.Count + 1, Play.PlanetsAbove().Length);
    }

    [Fact]
    public void ReachingTheLastPlanetWinsAndOpensTheNextLevel()
    {
        Play.Start();
        Play.OpenLevel(1);
        // PlayToTheEnd stops jumping once Ball.win is set; winning stage 1 raises maxLevelReached
        // to 2, and NextLevel opens stage 2.
        Play.PlayToTheEnd();
        Assert.True(Play.Shows("text gameOverText:  你赢了 "));
        Assert.Equal(2, Play.Profile.maxLevelReached);
        Play.Run("click NextLevel", "frames 2");
        Assert.Equal(2, GameManager.instance.CurrentLevel.Stage_Number);
        Assert.True(Play.Shows("scene Gameplay"));
    }

    [Fact]
    public void TheLastLevelHasNoNextLevel()
    {
        Play.Start();
        // After winning stage 3 no NextLevel button is listed, though maxLevelReached still rises
        // to 4.
        Play.OpenLevel(3);
        Play.PlayToTheEnd();
        Assert.True(Play.Shows("text gameOverText:  你赢了 "));
        Assert.False(Play.Shows("button NextLevel"));
        Assert.Equal(4, Play.Profile.maxLevelReached);
    }

    [Fact]
    public void HittingAnEnemyInALevelLoses()
    {
        Play.Start();
        Play.OpenLevel(3);
        Play.JumpTo(LevelManager.instance.obst1, 2f);
        GameObject enemy = Object.FindObjectsOfType<RotateObstacle>().First(e => e.Enemy_Type == 1).gameObject;
        // The smaller radius of 0.5 makes the aim meet the enemy itself rather than pass near it.
        Play.JumpTo(enemy, 0.5f);
        // Touching the enemy deactivates the ball; declining the revive shows the loss text and
        // leaves maxLevelReached at the stage played, 3.
        Assert.False(Ball.Instance.gameObject.activeSelf);
        Play.Run("click cancelReviveButton");
        Assert.True(Play.Shows("text gameOverText:  你输了 "));
        Assert.Equal(3, Play.Profile.maxLevelReached);
    }

    [Fact]
    public void GeneratedLayoutIsStoredAndBuiltAgain()
    {
        Play.Start();
        // startButton opens gameplay so LevelManager.instance and its objects exist before
        // Generate uses them.
        Play.Run("click startButton", "frames 2");
        LevelManager manager = LevelManager.instance;
        // Stage 3 yields three moons of type 0, three obstacles of type 1, three enemy triggers
        // and 12 coins; neighbouring moons are ObOffest apart in height, to two decimal places.
        Level layout = Generate(3);
        Assert.Equal(3, layout.Moons.Count);
        Assert.Equal(new[] { 0, 0, 0 }, layout.Moon_Type);
        Assert.Equal(new[] { 1, 1, 1 }, layout.Obstacle_Type);
        Assert.Equal(3, layout.Obstacles.Count);
        Assert.Equal(3, layout.EnemyTrigger.Count);
        Assert.Equal(12, layout.Collectable_Coins.Count);
        Assert.Equal(manager.ObOffest, layout.Moons[1].y - layout.Moons[0].y, 2);

        int planets = Object.FindObjectsOfType<Obstacle>().Length;
        // Load_Level builds from the stored layout, adding one Obstacle per moon, so three more
        // appear, one at the third moon's position.
        new LevelGenerator().Load_Level(manager.Col, manager.GasCan, manager.enemies, manager.obst1);
        Assert.Equal(planets + 3, Object.FindObjectsOfType<Obstacle>().Length);
        Assert.Contains(Object.FindObjectsOfType<Obstacle>(), p => p.transform.position == layout.Moons[2]);
    }

    [Fact]
    public void EachGeneratedCoinAndCanIsStoredOnce()
    {
        Play.Start();
        Play.Run("click startButton", "frames 2");
        // Positions are stored once each: 12 distinct coins at stage 2, and at stage 10 two
        // distinct gas cans.
        Level layout = Generate(2);
        Assert.Equal(12, layout.Collectable_Coins.Distinct().Count());
        Assert.Equal(12, layout.Collectable_Coins.Count);
        layout = Generate(10);
        Assert.Equal(2, layout.Collectable_Cans.Distinct().Count());
        Assert.Equal(2, layout.Collectable_Cans.Count);
    }

    // three planets of a stage laid out above the first planet, and their positions stored
    static Level Generate(int stage)
    {
        // A new, empty Level makes CurrentLevel hold only this call's positions.
        LevelManager manager = LevelManager.instance;
        GameManager.instance.CurrentLevel = ScriptableObject.CreateInstance<Level>();
        manager.obst1.transform.GetChild(0).gameObject.SetActive(true);
        // Create_Obstacles takes LevelManager's fields by ref, so it may replace the objects they
        // point to; Populate_Positions then writes the positions into CurrentLevel.
        var generator = new LevelGenerator { level = 3, stage = stage };
        generator.Create_Obstacles(ref manager.obst1, ref manager.enemies, ref manager.Left, ref manager.STarget, ref manager.Right, ref manager.obs, ref manager.GasCan, ref manager.Col);
        generator.Populate_Positions();
        return GameManager.instance.CurrentLevel;
    }
}
