/*
 * Exercises the menu scenes: the level selects, the coin shop, the cash page's coin packs, special
 * offer, VIP and weapon buttons, and the ad and saved-data buttons. Facts load scenes through
 * Play, press buttons by invoking onClick, SendMessage or Program.Tap, answer dialogs through
 * Program.Shown, and check user data, coins and PlayerPrefs. Paid purchases succeed only after
 * SDKManager's payForTests is set, so most paid facts check the unpaid case first.
 */
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Opens the Garage's cash page on fresh data and returns the ShopPanle widget; GetWidget drops
    /// destroyed entries before finding it by Id.
    /// </summary>
    static ShopPanel CashPage()
    {
        Play.Fresh();
        Play.Load("Garage");
        Program.Tap("CashButton");
        Program.Run(0.1f);
        return (ShopPanel)WidgetManager.Instance.GetWidget(WidgetName.ShopPanle);
    }

    [Fact]
    public void OlderLevelSelectReadsLevelsOpensThemAndLocks()
    {
        Play.Fresh();
        // Although nowlevel is 3, only the first button is unlocked; its data gives 600 money,
        // target people1 and a first star whose red channel is 0.5.
        Play.User.nowlevel = 3;
        Play.Load("LevelSelect");
        LevelSelectCtrl select = Object.FindObjectOfType<LevelSelectCtrl>();
        LevelButton one = select.levelButtonList[0], two = select.levelButtonList[1];
        Assert.Equal(600, one.money);
        Assert.Equal("people1", one.target);
        Assert.Equal(0.5f, one.stars[0].color.r);
        Assert.False(one.islock);
        Assert.True(two.islock);
        select.SendMessage("OnLevel", one.GetComponent<tk2dUIItem>());
        Assert.Equal(Vector3.one, one.open.transform.localScale);
        Assert.Equal("people1", select.targetpaper.photo.spriteName);
        Assert.Equal("600", select.targetpaper.money.shownText);
        // Choosing the locked second level shows a message starting "LOCKED!", and OnPlay then
        // still starts level 1.
        select.SendMessage("OnLevel", two.GetComponent<tk2dUIItem>());
        Program.Run(0.3f);
        Assert.StartsWith("LOCKED!", Program.Shown().info);
        select.SendMessage("OnPlay");
        Program.Run(1.2f);
        Assert.Equal(1, Object.FindObjectOfType<GameRunCtrl>().levelData.levelNumber);
        // Going to the shop and back keeps that choice, so Play again loads level 1.
        Play.Load("LevelSelect");
        Object.FindObjectOfType<LevelSelectCtrl>().SendMessage("OnShop");
        Program.Run(1.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
        Object.FindObjectOfType<Shop>().SendMessage("OnBack");
        Program.Run(3.1f);
        Object.FindObjectOfType<LevelSelectCtrl>().SendMessage("OnPlay");
        Program.Run(1.2f);
        Assert.Equal(1, Object.FindObjectOfType<GameRunCtrl>().levelData.levelNumber);
    }

    [Fact]
    public void ShopSellsAnItemForCoinsAfterTheQuestion()
    {
        Play.Fresh();
        Play.Load("Shop");
        Assert.True(Play.Find<UITween>("CoinsTab").isShow);
        Assert.False(Play.Find<UITween>("ItemsTab").isShow);
        ShopItemButton oil = Play.Find<ShopItemButton>("Oil");
        // OnBuy asks first; answering yes takes the coins down to 0 for one oil, which the items
        // counter shows after a frame.
        oil.SendMessage("OnBuy");
        Program.Run(0.4f);
        Program.Shown().OnYes();
        Assert.Equal(1, Play.User.oil);
        Assert.Equal(0, Main.Sington().coins);
        Program.Run(0.1f);
        Assert.Equal("1", Object.FindObjectOfType<ItemsInfo>().oil.Text);
        // With 0 coins the next buy reports too few coins; with oil at 20 it reports the maximum
        // instead, so the cap is checked before the price.
        oil.SendMessage("BuyItem");
        Program.Run(0.4f);
        Assert.Equal("Not enough coins.", Program.Shown().info);
        Play.User.oil = 20;
        oil.SendMessage("BuyItem");
        Program.Run(0.4f);
        Assert.Equal("Item Max!", Program.Shown().info);
    }

    [Fact]
    public void ShopSellsForRealMoneyOnlyWhenPaid()
    {
        Play.Fresh();
        Play.Load("Shop");
        ShopItemButton emp = Play.Find<ShopItemButton>("Emp");
        // With removeAd set, a paid purchase must also leave the interstitial closed; unpaid, no
        // EMP is added.
        emp.removeAd = true;
        emp.ClickBuy();
        Assert.Equal(0, Play.User.EMP);
        SDKManager.Instance().payForTests = true;
        emp.ClickBuy();
        Assert.Equal(1, Play.User.EMP);
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
    }

    [Fact]
    public void ShopOpensOnItemsFromTheCountsAndGoesHome()
    {
        Play.Fresh();
        Play.Load("Shop");
        // Opening from the items counter shows the items tab and leaves Shop.showItemFirst false;
        // OnHome leads to the Cover scene.
        Object.FindObjectOfType<ItemsInfo>().SendMessage("OnShop");
        Program.Run(1.1f);
        Assert.True(Play.Find<UITween>("ItemsTab").isShow);
        Assert.False(Shop.showItemFirst);
        Object.FindObjectOfType<Shop>().SendMessage("OnHome");
        Program.Run(1.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void CooldownItemButtonShowsItsCooldownAndNumbers()
    {
        Play.Fresh();
        // The button is built bare, with its mask and number text added by hand, and given one
        // frame before use.
        ItemButton button = new GameObject("Item").AddComponent<ItemButton>();
        button.mask = button.gameObject.AddComponent<tk2dTiledSprite>();
        button.numbertext = button.gameObject.AddComponent<EasyFontTextMesh>();
        Program.Run(0.02f);
        button.SetNumber(2);
        Assert.Equal("x2", button.numbertext.Text);
        // Using it starts a cooldown: at 2.5 s the 57-wide mask is part way, y between 20 and 37,
        // and by 5.1 s its height is 0. A count of 0 disables the button and covers it fully at 57
        // by 57.
        button.UseItem();
        Assert.False(button.isCanUse);
        Program.Run(2.5f);
        Assert.InRange(button.mask.dimensions.y, 20, 37);
        Program.Run(2.6f);
        Assert.True(button.isCanUse);
        Assert.Equal(new Vector2(57, 0), button.mask.dimensions);
        button.SetNumber(0);
        Assert.False(button.isCanUse);
        Assert.Equal(new Vector2(57, 57), button.mask.dimensions);
    }

    [Fact]
    public void LevelPanelShowsLevelsAndPlaysTheChosenOne()
    {
        Play.Fresh();
        // These keys unlock level 2 and light its first star before the Garage loads.
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Level2Star1", 1);
        Play.Load("Garage", 1.2f);
        LevelSelectPanelW panel = Object.FindObjectOfType<LevelSelectPanelW>();
        Assert.Equal(new Vector2(0, 300), panel.movePanel.anchoredPosition);
        Assert.Equal(30, panel.levelIcons.Count);
        Assert.True(panel.levelIcons[0].choosedObj.activeSelf);
        LevelIcon two = panel.levelIcons[1];
        Assert.False(two.lockObj.activeSelf);
        Assert.True(two.stars[0].enabled && !two.stars[1].enabled);
        // Clicking the locked third icon leaves the current level at 1; clicking the second makes
        // it 2, shows its 700 reward and people2 photo, and deselects the first.
        panel.levelIcons[2].button.onClick.Invoke();
        Assert.Equal(1, Play.User.nowlevel);
        two.button.onClick.Invoke();
        Assert.Equal(2, Play.User.nowlevel);
        Assert.Equal("700", panel.rewardMoney.text);
        Assert.Equal("people2", panel.peoplePhoto.sprite.name);
        Assert.False(panel.levelIcons[0].choosedObj.activeSelf);
        Program.Tap("Play");
        Program.Run(1.2f);
        Assert.Equal(2, GameRunCtrl.GetSingle().levelData.levelNumber);
    }

    [Fact]
    public void CoinPacksFillFromTheShopDataAndPayOnlyWhenPaid()
    {
        ShopPanel shop = CashPage();
        Assert.True(shop.cashPage.activeSelf);
        // The second pack is the hot one, $1.99 for 12000 coins. Unpaid, coins stay 1000; paid,
        // 1000 + 12000 = 13000, with the interstitial still open until the third pack is bought.
        BuyCashButton hot = shop.cashButtons[1];
        Assert.Equal("$1.99", hot.realMoneyText.text);
        Assert.Equal("12000", hot.addCoinText.text);
        Assert.True(hot.hotImage.gameObject.activeSelf);
        Assert.False(shop.cashButtons[0].hotImage.gameObject.activeSelf);
        hot.clickButton.onClick.Invoke();
        Assert.Equal(1000, Main.Sington().coins);
        SDKManager.Instance().payForTests = true;
        hot.clickButton.onClick.Invoke();
        Assert.Equal(13000, Main.Sington().coins);
        Assert.True(SDKManager.Instance().isAdmobInterstitialOpen);
        shop.cashButtons[2].clickButton.onClick.Invoke();
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
    }

    [Fact]
    public void SpecialOfferFillsItsSlotAndPaysOnce()
    {
        CashPage();
        SpecialOfferLoader loader = Object.FindObjectOfType<SpecialOfferLoader>();
        // The loader's image starts fully transparent and holds the offer item as its child; Init
        // must yield exactly one SpecialOffer.
        Assert.Equal(0, loader.GetComponent<Image>().color.a);
        Assert.Same(loader.transform, loader.specialOfferItem.transform.parent);
        loader.Init();
        SpecialOffer offer = Assert.Single(Object.FindObjectsOfType<SpecialOffer>());
        SDKManager.Instance().payForTests = true;
        // Paying adds 50000 to 1000 coins for 51000, and the offer is gone within a frame.
        offer.ClickBuy();
        Assert.Equal(51000, Main.Sington().coins);
        Program.Run(0.02f);
        Assert.True(offer == null);
    }

    [Fact]
    public void VipPacksAddItemsOrMakeThemFree()
    {
        CashPage();
        VIPbuyButton vip = Object.FindObjectOfType<VIPbuyButton>();
        Listener listener = Listener.On("FreshNumberState");
        Assert.False(vip.weaponMask.activeSelf);
        // VIP1 leaves oil, boost and EMP at 10 each; VIP2 saves the VIP2 flag, shows the weapon
        // mask and sends FreshNumberState.
        vip.VIP1BuySucceed();
        Assert.Equal(new[] { 10, 10, 10 }, new[] { Play.User.oil, Play.User.boost, Play.User.EMP });
        vip.VIP2BuySucceed();
        Assert.Equal(1, PlayerPrefs.GetInt("VIP2"));
        Assert.True(vip.weaponMask.activeSelf);
        Assert.Contains("FreshNumberState", listener.heard);
    }

    [Fact]
    public void WeaponsAreBoughtWithCoinsOrTheQuestionOpensTheCashPage()
    {
        ShopPanel shop = CashPage();
        shop.cashPage.SetActive(false);
        WeaponBuyButton oil = Play.Find<WeaponBuyButton>("Weaponoil");
        // Short of money the button asks, and yes opens the cash page; at 5000 the purchase costs
        // 2000 and leaves 3 oil.
        oil.cashBuyButton.onClick.Invoke();
        Program.Run(0.02f);
        Program.Shown().OnYes();
        Assert.True(shop.cashPage.activeSelf);
        Play.User.money = 5000;
        oil.cashBuyButton.onClick.Invoke();
        Assert.Equal(3000, Play.User.money);
        Assert.Equal(3, Play.User.oil);
    }

    [Fact]
    public void RemoveAdsOpensTheShopOnlyWhileAdsShow()
    {
        Play.Fresh();
        Play.Load("Garage");
        RemoveAdButton remove = Object.FindObjectOfType<RemoveAdButton>();
        // While ads show, releasing the button pushes the ShopPanle widget; once ads are closed
        // for good, the reloaded button is dimmed to red 0.5 and opens nothing.
        remove.OnPointerUp(null);
        Assert.NotNull(WidgetManager.Instance.GetWidget(WidgetName.ShopPanle));
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        Play.Load("Garage");
        remove = Object.FindObjectOfType<RemoveAdButton>();
        Assert.Equal(0.5f, remove.GetComponent<Image>().color.r);
        remove.OnPointerUp(null);
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.ShopPanle));
    }

    [Fact]
    public void WidgetsReleaseThemselvesAndSavedDataClears()
    {
        ShopPanel shop = CashPage();
        Object.Destroy(shop.gameObject);
        Program.Run(0.02f);
        // The list is checked directly rather than through GetWidget, whose purge of destroyed
        // entries would hide a stale one.
        Assert.DoesNotContain(shop, WidgetManager.Instance.widgets);
        Assert.True(PlayerPrefs.HasKey("OilMax"));
        // ClearPlayerPref must remove saved keys such as OilMax, present after the cash page
        // opened.
        new GameObject("Prefs").AddComponent<PlayerPrefManager>().ClearPlayerPref();
        Assert.False(PlayerPrefs.HasKey("OilMax"));
    }
}
