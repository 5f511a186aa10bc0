/*
 * Checks GameManager's bookkeeping against the profile that saveData keeps. Each test builds a
 * small scene with one saveData and one GameManager holding two characters, then calls the
 * manager's methods directly. It reads the profile either in memory or as a second saveData
 * reloads it from disk. Every test starts from its own new profile folder, and by the sums below
 * that default profile holds 40 coins.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameManager's rules for coins, characters, shields, scores, levels and video offers
public class GameManagerTests
{
    /// <summary>
    /// Points PERSISTENT_DATA_PATH at a new temporary folder so each call starts with nothing
    /// saved, registers a scene that adds saveData before GameManager, and loads it.
    /// </summary>
    static GameManager Start()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid()));
        Engine.RegisterScene("Managers", () =>
        {
            new GameObject("saveData").AddComponent<saveData>();
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            // The names are capitalised here while the tests ask for "origo" and "URIEL", so
            // character lookups are expected to ignore case.
            manager.characters = new Planet[2];
            manager.characters[0] = ScriptableObject.CreateInstance<Planet>();
            manager.characters[0].Planet_Name = "Origo";
            manager.characters[1] = ScriptableObject.CreateInstance<Planet>();
            manager.characters[1].Planet_Name = "Uriel";
        });
        Engine.LoadFirstScene("Managers");
        return GameManager.instance;
    }

    /// <summary>
    /// A second saveData calls loadLocal, so the caller sees what was written to disk rather than
    /// the in-memory mData of saveData.Instance.
    /// </summary>
    static saveData.PlayerData Reloaded()
    {
        var copy = new GameObject("copy").AddComponent<saveData>();
        copy.loadLocal();
        return copy.mData;
    }

    [Fact]
    public void CoinsAreCollectedAndSpent()
    {
        GameManager manager = Start();
        // Collecting 2 coins moves three counters: the run's currentCoins, the profile total from
        // 40 to 42, and the lifetime collected count.
        manager.increaseCollectedCoins(2);
        Assert.Equal(2, saveData.Instance.currentCoins);
        Assert.Equal(42, saveData.Instance.mData.TotalCoins);
        Assert.Equal(2, saveData.Instance.mData.totalCollectedCoins);

        // Spending 30 leaves 42 - 30 = 12, and both numbers are read back from disk, so
        // decreaseCoins is expected to save.
        manager.decreaseCoins(30);
        Assert.Equal(12, Reloaded().TotalCoins);
        Assert.Equal(30, Reloaded().spentCoins);
    }

    [Fact]
    public void CharactersAreOwnedUnlockedAndSelected()
    {
        GameManager manager = Start();
        // Origo is owned from the start and Uriel is not; an unknown name reports locked instead
        // of failing.
        Assert.True(manager.checkCharacterLock("origo"));
        Assert.False(manager.checkCharacterLock("uriel"));
        Assert.False(manager.checkCharacterLock("nobody"));

        // Unlocking marks the saved character list at index 1, the same index Uriel has in the
        // manager's characters array.
        manager.unlockCharacter("uriel", "shop");
        Assert.True(manager.checkCharacterLock("URIEL"));
        Assert.True(Reloaded().characters[1].unlocked);

        // The profile's lower-case name is matched against the manager's Planets, and the very
        // same object comes back.
        saveData.Instance.mData.selectedCharacter = "uriel";
        Assert.Same(manager.characters[1], manager.getSeclectedCharacter());
    }

    [Fact]
    public void ShieldsAreBoughtAndUsed()
    {
        GameManager manager = Start();
        // Buying 5 and using one leaves 4 owned and 1 used on disk.
        manager.buyShield(5, "shop");
        manager.useShield("endless_mode");
        Assert.Equal(4, Reloaded().totalShields);
        Assert.Equal(1, Reloaded().totalUsedShields);
    }

    [Fact]
    public void HighScoreAndLevelReachedOnlyRise()
    {
        GameManager manager = Start();
        // A later score of 20 after 50 leaves 50 as the high score.
        saveData.Instance.currentScore = 50;
        manager.update_Highscore();
        saveData.Instance.currentScore = 20;
        manager.update_Highscore();
        Assert.Equal(50, Reloaded().highScore);

        // Finishing stage 2 raises maxLevelReached to 3; finishing stage 1 afterwards does not
        // lower it.
        manager.CurrentLevel = ScriptableObject.CreateInstance<Level>();
        manager.CurrentLevel.Stage_Number = 2;
        manager.Unlock_Next_Level();
        Assert.Equal(3, Reloaded().maxLevelReached);
        manager.CurrentLevel.Stage_Number = 1;
        manager.Unlock_Next_Level();
        Assert.Equal(3, Reloaded().maxLevelReached);
    }

    [Fact]
    public void VideoOffersTakeTurnsAmongWhatCanBeGiven()
    {
        GameManager manager = Start();
        // With 3 coins collected in the run, doubleCoins is offered first, and the next offer is a
        // locked character.
        saveData.Instance.currentCoins = 3;
        Assert.Equal("doubleCoins", manager.makeVideoOffer());
        Assert.Equal("uriel", manager.makeVideoOffer());

        // With no coins this run doubleCoins drops out; offers go tlaloc then uriel, and the
        // latest one is kept in lastVideoOfferItem.
        saveData.Instance.currentCoins = 0;
        manager.unlockCharacter("pelor", "shop");
        Assert.Equal("tlaloc", manager.makeVideoOffer());
        Assert.Equal("uriel", manager.makeVideoOffer());
        Assert.Equal("uriel", saveData.Instance.mData.lastVideoOfferItem);

        // Once uriel and tlaloc are owned and no coins were collected, nothing is left to offer
        // and null is returned.
        manager.unlockCharacter("uriel", "shop");
        manager.unlockCharacter("tlaloc", "shop");
        Assert.Null(manager.makeVideoOffer());
    }
}
