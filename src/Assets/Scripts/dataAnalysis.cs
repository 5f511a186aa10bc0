/*
 * Records analytics events as Debug.Log lines, one method per event, each printing a fixed event
 * label followed by its arguments. The object is a singleton kept across scene loads: the first
 * instance stays, and a later copy destroys its own game object in Awake.
 */
using UnityEngine;

//analytics events of the game, written to the log
public class dataAnalysis : MonoBehaviour
{
    public static dataAnalysis instance;

    void Awake()
    {
        //Singleton
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void setLevel_StartEvent(string levelName)
    {
        Debug.Log("analytics level_start: " + levelName);
    }

    public void setLevel_CompletedEvent(string levelName, bool win, int coins)
    {
        // A bool prints as True or False, so a line ends like "win: True, coins: 12".
        Debug.Log("analytics level_complete: " + levelName + ", win: " + win + ", coins: " + coins);
    }

    public void setLevel_RestartEvent(string levelName)
    {
        Debug.Log("analytics level_restart: " + levelName);
    }

    public void coinsRevive(int price, string currentScreen)
    {
        Debug.Log("analytics coins_revive: " + price + " coins, screen: " + currentScreen);
    }

    public void startedTutorial()
    {
        Debug.Log("analytics tutorial_start");
    }

    public void closedTutorial(int pageIndex)
    {
        Debug.Log("analytics tutorial_close: page " + pageIndex);
    }

    public void setRewardAdOrdered()
    {
        Debug.Log("analytics reward_ad_ordered");
    }

    public void setInterstitialAdOrder()
    {
        Debug.Log("analytics interstitial_ad_ordered");
    }

    public void setCrossPromoAdClicked()
    {
        Debug.Log("analytics cross_promo_clicked");
    }
}
