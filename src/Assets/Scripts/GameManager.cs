/*
 * Keeps the game's rules for changing progress in one object that survives scene loads: score,
 * coins, shields, unlocked characters, level progress and ad rewards. Saved values live in
 * saveData.Instance.mData and are written by saveLocal, while the run's score and coins sit
 * directly on saveData.Instance. After a change, the matching UIHandler display is refreshed
 * whenever a UIHandler exists. When an ad closes, HanldeAdClosedEvents turns its reward number
 * into coins, a revive through LevelManager, doubled coins or a character, and then saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public int GameMode; // 0 endless mode, 1 levels
    public Level CurrentLevel; // null in endless mode
    public List<Level> Levels = new List<Level>();
    public Planet[] characters;
    public int smallScore;

    //items of the video offer, in turn; videoOfferNumber of UIHandler is the index + 3
    private static readonly string[] videoOfferItems = { "doubleCoins", "uriel", "tlaloc", "pelor" };

    private void Awake()
    {
        //Singleton
        if (instance != null && instance != this)
        {
            // A later copy removes its whole game object and leaves the first instance, with its
            // levels and characters, in place.
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void updateCurrentScore(int value)
    {
        // Score changes are not saved here; update_Highscore is what saves.
        saveData.Instance.currentScore += value;
        if (UIHandler.instance != null)
        {
            UIHandler.instance.updateScoreUI();
        }
    }

    public void increaseCollectedCoins(int value)
    {
        // The run's coins, the balance and the lifetime total all rise, but nothing is saved until
        // a later saveLocal.
        saveData.Instance.currentCoins += value;
        saveData.Instance.mData.TotalCoins += value;
        saveData.Instance.mData.totalCollectedCoins += value;
        if (UIHandler.instance != null)
        {
            UIHandler.instance.UpdateCoinUI();
        }
    }

    public void decreaseCoins(int value)
    {
        saveData.Instance.mData.TotalCoins -= value;
        // Callers must check the balance first, since nothing here keeps TotalCoins from going
        // below zero.
        saveData.Instance.mData.spentCoins += value;
        saveData.Instance.saveLocal();
        if (UIHandler.instance != null)
        {
            UIHandler.instance.UpdateCoinUI();
        }
    }

    //true when the character is bought
    public bool checkCharacterLock(string characterId)
    {
        saveData.characterData character = getCharacterData(characterId);
        // An unknown id counts as not bought.
        return character != null && character.unlocked;
    }

    public void unlockCharacter(string characterId, string source)
    {
        // The id must exist among the saved characters: an unknown one gives null and a
        // NullReferenceException.
        getCharacterData(characterId).unlocked = true;
        Debug.Log("unlocked character " + characterId + " from " + source);
        saveData.Instance.saveLocal();
    }

    saveData.characterData getCharacterData(string characterId)
    {
        for (int i = 0; i < saveData.Instance.mData.characters.Count; i++)
        {
            // Case is ignored, so "Uriel" and "uriel" match.
            if (saveData.Instance.mData.characters[i].characterID.ToLower() == characterId.ToLower())
            {
                return saveData.Instance.mData.characters[i];
            }
        }
        return null;
    }

    public Planet getSeclectedCharacter()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (characters[i].Planet_Name.ToLower() == saveData.Instance.mData.selectedCharacter.ToLower())
            {
                return characters[i];
            }
        }
        return null;
    }

    public void buyShield(int count, string currentScreen)
    {
        saveData.Instance.mData.totalShields += count;
        Debug.Log("bought " + count + " shields in " + currentScreen);
        saveData.Instance.saveLocal();
    }

    public void useShield(string currentScreen)
    {
        // Callers must check the count first, because this can go below zero.
        saveData.Instance.mData.totalShields--;
        saveData.Instance.mData.totalUsedShields++;
        Debug.Log("used shield in " + currentScreen);
        saveData.Instance.saveLocal();
    }

    public void increasePlayedGames()
    {
        // Not saved here.
        saveData.Instance.mData.numberOfPlayedGames++;
    }

    public void update_Highscore()
    {
        if (saveData.Instance.mData.highScore < saveData.Instance.currentScore)
        {
            saveData.Instance.mData.highScore = saveData.Instance.currentScore;
        }
        saveData.Instance.saveLocal();
        if (UIHandler.instance != null)
        {
            UIHandler.instance.updateHighScoreUI();
        }
    }

    public void Unlock_Next_Level()
    {
        // Needs CurrentLevel, so it works only in level mode; after stage 3 the reached level
        // becomes at least 4 and never drops.
        if (saveData.Instance.mData.maxLevelReached < CurrentLevel.Stage_Number + 1)
        {
            saveData.Instance.mData.maxLevelReached = CurrentLevel.Stage_Number + 1;
        }
        saveData.Instance.saveLocal();
    }

    public void ReviveBall()
    {
        LevelManager.instance.Revive_Ball();
    }

    //the next item after the last offered one that can still be given, null when none
    public string makeVideoOffer()
    {
        // IndexOf gives -1 when nothing has been offered yet, so the search starts at index 0.
        // Otherwise it starts after the last item and wraps around: after "uriel" (index 1) it
        // tries tlaloc, pelor, doubleCoins and then uriel again.
        int last = System.Array.IndexOf(videoOfferItems, saveData.Instance.mData.lastVideoOfferItem);
        for (int i = 1; i <= videoOfferItems.Length; i++)
        {
            string item = videoOfferItems[(last + i) % videoOfferItems.Length];
            // doubleCoins is offered only when the run has coins to double, and a character only
            // while checkCharacterLock says it is not yet bought. The choice is stored but not
            // saved here.
            if (item == "doubleCoins" ? saveData.Instance.currentCoins > 0 : !checkCharacterLock(item))
            {
                saveData.Instance.mData.lastVideoOfferItem = item;
                return item;
            }
        }
        return null;
    }

    public void IncreaseWatchedAds(bool rewarded, int rewardNumber)
    {
        if (rewarded)
        {
            saveData.Instance.mData.totalWatchedRewardAds++;
        }
        else
        {
            saveData.Instance.mData.totalWatchedInterstitialAds++;
        }
    }

    //rewardNumber: 1 coins, 2 revive, 3 double coins, 4 uriel, 5 tlaloc, 6 pelor
    public void HanldeAdClosedEvents(bool completed, int rewardNumber)
    {
        if (completed)
        {
            if (rewardNumber == 1)
            {
                saveData.Instance.mData.TotalCoins += saveData.Instance.mData.rewardCoinsValue;
                saveData.Instance.mData.totalCoinsAds++;
                UIHandler.instance.UpdateCoinUI();
                UIHandler.instance.showUnlcokedScreen("恭喜你获得了 " + saveData.Instance.mData.rewardCoinsValue + " 硬币");
            }
            else if (rewardNumber == 2)
            {
                UIHandler.instance.ReviveScreen.SetActive(false);
                ReviveBall();
                UIHandler.instance.shieldButton.gameObject.SetActive(true);
                UIHandler.instance.PauseButton.gameObject.SetActive(true);
                saveData.Instance.mData.totalReviveAds++;
                saveData.Instance.CurrentScreen = null;
            }
            else if (rewardNumber >= 3 && rewardNumber <= 6)
            {
                if (rewardNumber == 3)
                {
                    // Adds the run's coins to the balance once and doubles the run's count: 30 run
                    // coins raise TotalCoins by 30 and make the run's coins 60.
                    saveData.Instance.mData.TotalCoins += saveData.Instance.currentCoins;
                    saveData.Instance.currentCoins += saveData.Instance.currentCoins;
                    saveData.Instance.mData.totalDoubleAds++;
                }
                else
                {
                    // Rewards 4, 5 and 6 map to indexes 1, 2 and 3 of videoOfferItems, the
                    // characters uriel, tlaloc and pelor.
                    unlockCharacter(videoOfferItems[rewardNumber - 3], "video");
                    saveData.Instance.mData.totalUnlockedCharactersByAds++;
                }
                UIHandler.instance.videoOfferScreen.SetActive(false);
                saveData.Instance.CurrentScreen = null;
                UIHandler.instance.endLevel();
            }
            // Counts every completed ad as a reward ad, even one with a number outside 1 to 6.
            IncreaseWatchedAds(true, rewardNumber);
        }
        else if (rewardNumber == 2)
        {
            UIHandler.instance.cancelReviveOption();
        }
        else if (rewardNumber >= 3 && rewardNumber <= 6)
        {
            UIHandler.instance.cancelVideoOffer();
        }
        // Reached on every path, so any counter changed above gets saved.
        saveData.Instance.saveLocal();
    }
}
