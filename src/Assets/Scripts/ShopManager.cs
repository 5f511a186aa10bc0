/*
 * Drives one shop entry. On Start it hides the ad-removal and double-coins entries once their
 * saved flags are set, writes the item name, and for characters copies the price from the saved
 * character list. For character entries, checkLock turns the saved unlock state and the selected
 * character into button labels and the highlight image, and records the selected entry in
 * UIHandler. buyOrSelectItem either selects an owned character and saves at once, or opens the
 * confirmation screen with this entry. finishBuying then checks coins, calls buyCharacter or
 * buyShield, closes the confirmation and clears the shared button's listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{


    /// <summary>
    /// Start, checkLock, buyOrSelectItem and finishBuying branch on this; RemoveAds and DoubleCoins
    /// only matter in Start, and Coins has no branch in this class.
    /// </summary>
    public enum type { character, RemoveAds, DoubleCoins, Coins, shield }
    public Text itemNameText;
    /// <summary>
    /// Every label in the array gets the same text, but buyOrSelectItem reads only element 0, so
    /// character entries need at least one label.
    /// </summary>
    public Text[] buyButtonTexts;
    /// <summary>
    /// Shown only while this character is the selected one; Start treats a null reference as a
    /// non-character entry and skips checkLock.
    /// </summary>
    public GameObject selecedImage;
    public type itemType;
    public string itemName;
    public string characterId;
    /// <summary>
    /// For characters, Start overwrites this with the saved price when an id matches, so the
    /// Inspector value counts only for other kinds or unmatched ids.
    /// </summary>
    public int price;
    /// <summary>
    /// Number of shields that buyShield grants; other kinds ignore it.
    /// </summary>
    public int count;

    void Start()
    {
        //set each one of the items lock stated
        if (itemType == type.character)
        {
            if (selecedImage != null)//mean that there is a character
            {
                checkLock();
            }
        }
        else if (itemType == type.RemoveAds)
        {
            // The entry is deactivated once the saved flag is true, so ad removal is not offered
            // again after it is owned.
            this.gameObject.SetActive(!saveData.Instance.mData.LockOfFreeAds);
        }
        else if (itemType == type.DoubleCoins)
        {
            this.gameObject.SetActive(!saveData.Instance.mData.lockOfDoubleCoins);
        }

        if (itemNameText != null)
        {
            itemNameText.text = itemName;
        }
        else
        {
            Debug.Log("Shop Manger Error Handled");
        }
        if (itemType == type.character)
        {
            // Matching is case-insensitive. If several saved entries match, the last one's price
            // wins, and with no match the Inspector price stays.
            if (characterId != null && characterId != "")
            {
                for (int i = 0; i < saveData.Instance.mData.characters.Count; i++)
                {
                    if (saveData.Instance.mData.characters[i].characterID.ToLower() == characterId.ToLower())
                    {
                        price = saveData.Instance.mData.characters[i].price;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only characters are handled. Owned and selected: every label gets the selected text, the
    /// highlight is on, and UIHandler.selectedItem points here. Owned but not selected: the select
    /// text and no highlight. Not owned: the price as text.
    /// </summary>
    public void checkLock()
    {
        if (itemType == type.character)
        {
            if (GameManager.instance.checkCharacterLock(characterId.ToLower()))
            {

                if (saveData.Instance.mData.selectedCharacter.ToLower() == characterId.ToLower()) // mean that it is selected
                {
                    for (int i = 0; i < buyButtonTexts.Length; i++)
                    {
                        buyButtonTexts[i].text = "已选";
                    }
                    selecedImage.SetActive(true);
                    UIHandler.instance.selectedItem = this; //it means that it is selected

                }
                else
                {
                    for (int i = 0; i < buyButtonTexts.Length; i++)
                    {
                        buyButtonTexts[i].text = "选择";
                    }
                    selecedImage.SetActive(false);
                }
            }
            else//not bought yet
            {
                for (int i = 0; i < buyButtonTexts.Length; i++)
                {
                    buyButtonTexts[i].text = price.ToString();
                }
                selecedImage.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Refreshes the previously selected entry first, then this one, so the old entry drops its
    /// highlight and this one can become UIHandler.selectedItem; selectedItem must be non-null when
    /// this runs.
    /// </summary>
    public void changeLock()
    {
        UIHandler.instance.selectedItem.checkLock();
        checkLock();
    }
    /// <summary>
    /// Called from the confirmation screen. Equal coins suffice: with 150 coins and a price of 150
    /// the purchase goes through. Other kinds with enough coins change nothing, but the listeners
    /// are still cleared.
    /// </summary>
    public void finishBuying()
    {
        if (saveData.Instance.mData.TotalCoins >= price)//if there is enough money
        {
            if (itemType == type.character)
            {
                buyCharacter();
                saveData.Instance.CurrentScreen = null;
                UIHandler.instance.wantToBuyScreen.SetActive(false);
                UIHandler.instance.showUnlcokedScreen("恭喜你买了 " + itemName);
                // Runs after the unlock so checkLock sees the character as owned; the labels
                // switch from the price to the select text, since the selection itself is
                // unchanged.
                changeLock();
            }
            else if (itemType == type.shield)
            {
                buyShield();
                saveData.Instance.CurrentScreen = null;
                UIHandler.instance.wantToBuyScreen.SetActive(false);
                UIHandler.instance.showUnlcokedScreen("恭喜你买了 " + itemName);
            }
        }
        else//there is not money
        {
            saveData.Instance.CurrentScreen = null;
            UIHandler.instance.wantToBuyScreen.SetActive(false);
            UIHandler.instance.showNoEnoughMoneyScreen();
        }
        // Runs on every path, so the shared confirmation button keeps no handler from this
        // purchase.
        UIHandler.instance.wantToBuyButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Unlocks by the lower-cased id and then deducts the price; there is no coin check here
    /// because finishBuying does it.
    /// </summary>
    public void buyCharacter()
    {
        GameManager.instance.unlockCharacter(characterId.ToLower(), "shop");
        GameManager.instance.decreaseCoins(price);
    }

    /// <summary>
    /// Character entries decide by the label in element 0. Either of the two texts that checkLock
    /// writes for owned characters means select, and anything else, the price, means buy.
    /// </summary>
    public void buyOrSelectItem()
    {
        if (UIHandler.instance != null)
        {
            UIHandler.instance.uiButtonClicked();
        }

        if (itemType == type.shield)
        {
            UIHandler.instance.showWantToBuyScreen("你要\n花费 " + price + " 金币购买 " + itemName + " 个盾牌吗?", this);
        }
        else if (itemType == type.character)
        {
            if (buyButtonTexts[0].text.ToLower() == "已选" || buyButtonTexts[0].text.ToLower() == "选择")
            {
                //selecte this one
                saveData.Instance.mData.selectedCharacter = characterId.ToLower();
                saveData.Instance.saveLocal();
                changeLock();
            }
            else // buy it and then select it
            {
                UIHandler.instance.showWantToBuyScreen("你要\n花费 " + price + " 金币购买 " + itemName + " 个盾牌吗? ", this);
            }
        }
    }
    //==============================================================================

    //shields
    public void buyShield()
    {
        // Deducts the price, then grants count shields tagged as a shop purchase; the coin check
        // is done in finishBuying.
        Debug.Log("buy " + count + " shields for " + price + ",, " + this.name);
        GameManager.instance.decreaseCoins(price);
        GameManager.instance.buyShield(count, "shop");
    }
}
