/*
 * Checks the shop through Play: an item button opens a confirm dialog, and wantToBuyButton either
 * takes the coins and unlocks the item or shows the not-enough-coins message. It also checks each
 * character's buy-text states, paging of the item list, and that owned ad items leave the list.
 */
using UnityEngine;
using Xunit;

// the shop of characters and shields
public class ShopTests
{
    [Fact]
    public void CharacterIsBoughtWithEnoughCoinsThenSelectedAndWorn()
    {
        Play.Start();
        Play.Run("click openShopButton", "frames 2");
        // On a fresh profile origo is the selected character and uriel shows its price of 150.
        Assert.True(Play.Shows("text origoBuyText: 已选"));
        Assert.True(Play.Shows("text urielBuyText: 150"));

        // With the default 40 coins the purchase fails and uriel stays locked.
        Play.Run("click uriel");
        Assert.True(Play.Shows("text wantToBuyText: 你要 花费 150 金币购买 uriel 个盾牌吗?"));
        Play.Run("click wantToBuyButton");
        Assert.True(Play.Shows("button closeNoEnoughCoinsButton"));
        Assert.False(GameManager.instance.checkCharacterLock("uriel"));
        Play.Run("click closeNoEnoughCoinsButton");

        // With 200 coins the purchase leaves 200 - 150 = 50 and uriel's text stops showing a
        // price; a further click selects it, swapping texts with origo.
        Play.Profile.TotalCoins = 200;
        Play.Run("click uriel", "click wantToBuyButton");
        Assert.True(Play.Shows("text unlockedItText: 恭喜你买了 uriel"));
        Assert.True(Play.Shows("text urielBuyText: 选择"));
        Assert.Equal(50, Play.Profile.TotalCoins);
        Play.Run("click unlockedItCloseButton", "click uriel");
        Assert.True(Play.Shows("text urielBuyText: 已选"));
        Assert.True(Play.Shows("text origoBuyText: 选择"));

        Play.Run("click shopExitButton", "frames 2", "click startButton", "frames 2");
        // The selected character is worn in play: the ball's sprite is named uriel.
        Assert.Equal("uriel", Ball.Instance.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ShieldPacksAreBought()
    {
        Play.Start();
        // Five shields cost 150 here: 160 leaves 10, listed at once in the coin text.
        Play.Profile.TotalCoins = 160;
        Play.Run("click openShopButton", "frames 2", "click FiveShields", "click wantToBuyButton");
        Assert.Equal(5, Play.Profile.totalShields);
        Assert.Equal(10, Play.Profile.TotalCoins);
        Assert.True(Play.Shows("text TotalCoinsText: 10"));
    }

    [Fact]
    public void ListsPageWithWrapAroundAndOwnedAdItemsHide()
    {
        Play.Start();
        Play.Run("click openShopButton", "frames 2");
        Assert.True(Play.Shows("button RemoveAds"));
        // The list wraps: Left from the first page reaches the page with titan, and two Rights
        // from there reach the page with fae.
        Play.Run("click ListLeft");
        Assert.True(Play.Shows("button titan"));
        Assert.False(Play.Shows("button origo"));
        Play.Run("click ListRight", "click ListRight");
        Assert.True(Play.Shows("button fae"));
        Assert.False(Play.Shows("button origo"));

        // With both ad flags set, reopening the shop leaves RemoveAds and DoubleCoins out of the
        // list.
        Play.Profile.LockOfFreeAds = true;
        Play.Profile.lockOfDoubleCoins = true;
        Play.Run("click shopExitButton", "frames 2", "click openShopButton", "frames 2");
        Assert.False(Play.Shows("button RemoveAds"));
        Assert.False(Play.Shows("button DoubleCoins"));
    }
}
