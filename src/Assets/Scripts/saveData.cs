/*
 * Keeps the single store of player progress and settings: a PlayerData object in mData, held by a
 * singleton that survives scene loads. Awake loads the local file, fills defaults on a first run,
 * then counts the session. Other scripts read and change mData and call saveLocal to write it
 * back. Saves use BinaryFormatter on a file under Application.persistentDataPath, and every read,
 * local or cloud, goes through a binder that admits only the save types. Cloud bytes replace local
 * data only when their played-games count is not lower.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

/// <summary>
/// Also holds per-run values such as the current score, coins and screen; these are not part of
/// PlayerData and are never written to disk.
/// </summary>
public class saveData : MonoBehaviour
{
    public enum control { TOUCH, TILT }

    /// <summary>
    /// Serialized whole by BinaryFormatter, which matches a saved file against these field names
    /// and types.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public int highScore;
        public int TotalCoins;
        public int totalShields;
        public int numberOfPlayedGames;
        public int totalCollectedCoins;
        public int spentCoins;
        public int totalUsedShields;
        public int endlessPlayedGames;
        public int maxLevelReached;
        public int mySessionsNumber;
        public int totalLostGames;
        public int totalWonGames;

        /// <summary>
        /// Rewards, prices and ad or rating thresholds live in the save rather than as constants;
        /// DefaultData sets them on the first run.
        /// </summary>
        public int rewardCoinsValue;
        public int reviveIncrease;
        public int revivePrice;
        public int inlevelShieldPrice;
        public int oneShieldPrice;
        public int fiveShieldsPrice;

        public int controlType;
        /// <summary>
        /// Lower-case id matching a characterID; ShopManager compares it case-insensitively.
        /// </summary>
        public string selectedCharacter;

        public int lastLevelRepetation;

        public int lastPlayedLevel;
        public int leveltoLikeTheGame;
        public int leveltoRateTheGame;
        public int sessionsToRateTheGame;
        public int sessionsToLikeTheGame;

        public int totalWatchedInterstitialAds;
        public int totalWatchedRewardAds;
        public int totalReviveAds;
        public int totalDoubleAds;
        public int totalCoinsAds;
        public int totalUnlockedCharactersByAds;

        public int shopVisits;

        public int gameNumberForOffer;
        public int gameNumberForVideoOffer;
        public string lastVideoOfferItem;
        public int numberLevelsShowInterAd;

        public bool notFirstTimeToPlay;
        public bool LockOfFreeAds;
        public bool lockOfDoubleCoins;
        public bool isBuyer;

        public bool sound;
        public bool music;
        public bool likeTheGame;
        public bool ratedTheGame;

        public bool googleLoginConsent;
        public bool blockInterAds;
        public bool blockBannerAds;
        public bool finishedBasicTutorial;

        public bool updatedSoundSetting;

        public bool showedLikeScreen;
        public bool showedReviewScreen;
        /// <summary>
        /// Filled by DefaultData on the first run; ShopManager looks up prices in it by id.
        /// </summary>
        public List<characterData> characters;
        /// <summary>
        /// The initializer runs only when an object is created with new; BinaryFormatter does not
        /// run initializers on load, so a loaded object holds whatever the file stored.
        /// </summary>
        public int dataversion = 1;
    }

    [Serializable]
    public class characterData
    {
        public string characterID;
        public string characterName;
        public int price;
        public bool unlocked;
    }

    //only the save data types may be read back from a save stream
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Matched by full type name only; the assembly name passed in is ignored.
        /// </summary>
        private static readonly Type[] allowedTypes =
        {
            typeof(PlayerData), typeof(characterData), typeof(List<characterData>), typeof(characterData[])
        };

        /// <summary>
        /// Any other name, system types included, throws SerializationException, which loadLocal
        /// catches and loadCloudData does not.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            for (int i = 0; i < allowedTypes.Length; i++)
            {
                if (allowedTypes[i].FullName == typeName)
                {
                    return allowedTypes[i];
                }
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /// <summary>
    /// Set by the first instance's Awake; later copies destroy their GameObject.
    /// </summary>
    public static saveData Instance;

    public int currentScore;
    public int currentCoins;
    public int lastCoinsReviveVideo;
    public int lastInterAdsPlayedGameNumber;
    public bool InitializedAds;

    /// <summary>
    /// Name of the open screen; Awake and ShopManager reset it to null when a screen closes.
    /// </summary>
    public string CurrentScreen;

    /// <summary>
    /// loadLocal and loadCloudData replace this with a new object, so references taken before a
    /// load still point to the old data.
    /// </summary>
    public PlayerData mData;

    /// <summary>
    /// Order matters. loadLocal may replace the fresh PlayerData, DefaultData then checks
    /// notFirstTimeToPlay on what was loaded, and the session count is raised last, in memory only
    /// until the next saveLocal.
    /// </summary>
    private void Awake()
    {
        //Singleton
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            // Starts empty, so a missing or unreadable file leaves all-default values and
            // DefaultData treats it as a first run.
            mData = new PlayerData();
            DontDestroyOnLoad(this.gameObject);
        }
        Debug.Log("save awake");

        loadLocal();
        DefaultData();//first time playing will save the setting on the phone
        mData.mySessionsNumber++;
        Debug.Log("save loaded data");

        CurrentScreen = null;
    }
    void Start()
    {
        Debug.Log("save data start");
    }
    //====================================================================================================
    public void DefaultData()
    {
        // First run: seeds fourteen characters, with only the first unlocked at price 0, selects
        // it, sets starting coins and tuning values, and saves.
        if (!mData.notFirstTimeToPlay)
        {
            mData.notFirstTimeToPlay = true;

            mData.rewardCoinsValue = 40;//first watch ad give this number of coins
                                        //======default characters
            mData.characters = new List<characterData>();//to save them later on the phone
                                                         //add my characters to this
            characterData tempC = new characterData();
            tempC.unlocked = true;
            tempC.characterID = "origo";
          
            tempC.characterName = "玩家一";
            tempC.price = 0;
            mData.characters.Add(tempC);

            tempC = new characterData();
            tempC.characterID = "uriel";
            tempC.characterName = "玩家二";
            tempC.price = 150;
            mData.characters.Add(tempC);
       

            tempC = new characterData();
            tempC.characterID = "tlaloc";
            tempC.characterName = "玩家三";
            tempC.price = 150;
            mData.characters.Add(tempC);
          

            tempC = new characterData();
            tempC.characterID = "pelor";
            tempC.characterName = "玩家四";
            tempC.price = 150;
            mData.characters.Add(tempC);
            
            tempC = new characterData();
            tempC.characterID = "fae";
            tempC.characterName = "玩家五";
            tempC.price = 250;
            mData.characters.Add(tempC);
          
            tempC = new characterData();
            tempC.characterID = "nabu";
            tempC.characterName = "玩家六";
            tempC.price = 250;
            mData.characters.Add(tempC);
            
            tempC = new characterData();
            tempC.characterID = "adur";
            tempC.characterName = "玩家七";
            tempC.price = 250;
            mData.characters.Add(tempC);
            

            tempC = new characterData();
            tempC.characterID = "elysium";
            tempC.characterName = "选手八";
            tempC.price = 600;
            mData.characters.Add(tempC);
          

            tempC = new characterData();
            tempC.characterID = "avalon";
            tempC.characterName = "玩家九";
            tempC.price = 600;
            mData.characters.Add(tempC);
          
            tempC = new characterData();
            tempC.characterID = "loki";
            tempC.characterName = "玩家十";
            tempC.price = 750;
            mData.characters.Add(tempC);

            tempC = new characterData();
            tempC.characterID = "xena";
            tempC.characterName = "玩家十一";
            tempC.price = 850;
            mData.characters.Add(tempC);
            
            tempC = new characterData();
            tempC.characterID = "galileo";
            tempC.characterName = "玩家十二";
            tempC.price = 850;
            mData.characters.Add(tempC);
            

            tempC = new characterData();
            tempC.characterID = "eden";
            tempC.characterName = "玩家十三";
            tempC.price = 1000;
            mData.characters.Add(tempC);


            tempC = new characterData();
            tempC.characterID = "titan";
            tempC.characterName = "玩家十四";
            tempC.price = 2000;
            mData.characters.Add(tempC);


            // Matches the first entry's id, so the player starts on a character that is already
            // unlocked.
            mData.selectedCharacter = "origo";
            mData.maxLevelReached = 1;
            mData.TotalCoins = 40;
            mData.gameNumberForOffer = 12;
            mData.revivePrice = 60;
            mData.inlevelShieldPrice = 40;
            mData.gameNumberForVideoOffer = 3;
            mData.sound = true;
            mData.music = true;
            mData.sessionsToLikeTheGame = 2;
            mData.sessionsToRateTheGame = 3;
            mData.numberLevelsShowInterAd = 1;
            // Set here so the branch below is skipped on later runs of the same data.
            mData.updatedSoundSetting = true;

            saveLocal();
        }
        else if (!mData.updatedSoundSetting)
        {
            mData.updatedSoundSetting = true;

            mData.sound = true;
            mData.music = true;
            mData.sessionsToLikeTheGame = 2;
            mData.sessionsToRateTheGame = 3;

            saveLocal();
        }
    }

    //======================================================================================================================
    //Saving locally in file (saveLocal) and loading save from the local file (loadLocal)
    public void loadLocal()
    {
        Debug.Log("Reuested Loading local Data");
        if (File.Exists(Application.persistentDataPath + "/playerData.data"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();

            using (FileStream file = File.OpenRead(Application.persistentDataPath + "/playerData.data"))
            {
                try
                {
                    // The cast assumes the root object is PlayerData; the binder already rejects
                    // any other type name.
                    this.mData = (PlayerData)bf.Deserialize(file);
                    Debug.Log("Loaded Local Data");
                }
                catch (SerializationException)
                {
                    Debug.Log("Local Data Could Not Be Loaded");
                }
            }
        }
        else
        {
            Debug.Log("No Local Data To Load");
        }
    }
    //saving and loading save to google drive (Load values p2) (saving is not here it is in gameManager script)
    public byte[] getLocalSavedData()
    {
        Debug.Log("In getLocalSavedData Function");
        BinaryFormatter bf = new BinaryFormatter();

        using (MemoryStream stream = new MemoryStream())
            {
                bf.Serialize(stream, this.mData);
                return stream.ToArray();
            }
    }
    //Function to load cloud data and compare it with the existing
    public void loadCloudData(byte[] loadedData)
    {
        Debug.Log("Reuested Loading cloud Data");
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new SaveDataBinder();
        MemoryStream stream = new MemoryStream(loadedData);
        PlayerData tempLoad = (PlayerData)bf.Deserialize(stream);
        if (tempLoad.numberOfPlayedGames >= mData.numberOfPlayedGames)
        {
            mData = tempLoad;
            saveLocal();
            Debug.Log("Applied Cloud Data to Local Data");
        }
        else
        {
            Debug.Log("Did not apply cloud data to local data");
        }
    }
    //===============================================================================================
    //===============================================================================================
    //===============================================================================================

    //Saving locally on the phone in file
    public void saveLocal()
    {
        Debug.Log("Requested Local Saving");
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file;
        if (File.Exists(Application.persistentDataPath + "/playerData.data"))
        {
            file = File.OpenWrite(Application.persistentDataPath + "/playerData.data");
            Debug.Log("Writing on old saving file");
        }
        else
        {
            file = File.Create(Application.persistentDataPath + "/playerData.data");
            Debug.Log("created new save file");
        }
        bf.Serialize(file, this.mData);
        file.Close();
        Debug.Log("Finised saving local data");
    }
}
