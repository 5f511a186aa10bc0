/*
 * Checks that saveData writes its profile to playerData.data in the profile folder and reads it
 * back. It also checks that a file holding some other serialized object leaves the profile
 * unchanged. Cloud data replaces the profile only when it has at least as many played games. Each
 * test builds a scene holding only saveData in a new temporary folder, and parallel runs are
 * turned off because that folder is passed through a process-wide environment variable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// saveData's profile on disk and its export and import
public class ProfileTests
{
    static saveData Start()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid()));
        Engine.RegisterScene("Profile", () => new GameObject("saveData").AddComponent<saveData>());
        Engine.LoadFirstScene("Profile");
        return saveData.Instance;
    }

    [Fact]
    public void SavedProfileLoadsOnANewInstance()
    {
        saveData save = Start();
        Assert.Equal(40, save.mData.TotalCoins);
        save.mData.highScore = 77;
        save.mData.characters[2].unlocked = true;
        save.saveLocal();

        // A second saveData, not the Instance, loads the file, so the check sees only what
        // saveLocal wrote.
        var fresh = new GameObject("other").AddComponent<saveData>();
        fresh.loadLocal();
        Assert.Equal(77, fresh.mData.highScore);
        Assert.True(fresh.mData.characters[2].unlocked);
        Assert.Equal("origo", fresh.mData.selectedCharacter);
    }

    [Fact]
    public void SaveHoldingAnotherTypeIsRefusedAndTheDefaultsAreKept()
    {
        saveData save = Start();
        save.mData.highScore = 77;
        // The save now holds a serialized Version: loadLocal keeps the in-memory 77, and a fresh
        // scene load falls back to 40 coins and session 1.
        using (FileStream file = File.Create(Application.persistentDataPath + "/playerData.data"))
        {
            new BinaryFormatter().Serialize(file, new Version(1, 2));
        }
        save.loadLocal();
        Assert.Equal(77, save.mData.highScore);

        Engine.LoadFirstScene("Profile");
        Assert.Equal(40, saveData.Instance.mData.TotalCoins);
        Assert.Equal(1, saveData.Instance.mData.mySessionsNumber);
    }

    [Fact]
    public void CloudDataAppliesOnlyWithAsManyPlayedGames()
    {
        saveData save = Start();
        save.mData.numberOfPlayedGames = 5;
        save.mData.highScore = 10;
        // The bytes capture the profile as it is at the call, so older holds 5 games and high
        // score 10, current 6 and 20.
        byte[] older = save.getLocalSavedData();
        save.mData.numberOfPlayedGames = 6;
        save.mData.highScore = 20;
        byte[] current = save.getLocalSavedData();

        // Data with 5 games against the live 6 is ignored; data with 6 against 6 is applied,
        // restoring 20.
        save.loadCloudData(older);
        Assert.Equal(20, save.mData.highScore);

        save.mData.highScore = 0;
        save.loadCloudData(current);
        Assert.Equal(20, save.mData.highScore);
    }
}
