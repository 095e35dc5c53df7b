/*
 * Checks the store, gift packs, ads and rewards end to end through Play, with SdkStandIn answering
 * the payment and ad calls. PayAnswer and VideoAnswer decide how the next order or video ends,
 * Answers supplies query results such as isVideoAdsReady, and Calls records each call by name.
 * Unless a test sets OrderSuccess or AdsVideoSuccess, orders and videos are expected to fail. Most
 * tests start from NewGuest, a fresh guest on MAIN, and read stored balances with Saved; Won plays
 * a level through to its result board.
 */
using Sdk;
using UnityEngine;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Reads an int from prefs with 0 as the default, so a key that was never written reads the
    /// same as a spent balance.
    /// </summary>
    static int Saved(string key)
    {
        return CommonUtil.GetDataInt(key, 0);
    }

    /// <summary> Runs frames until the popup ad's image (fetched at login) has come. </summary>
    static void AdLoaded(Play game)
    {
        // Each pass sleeps 10 ms of real time and then runs 0.1 s of game time; after 200 passes,
        // about 2 s real and 20 s of game time, it stops without failing and leaves the test's own
        // asserts to catch an ad that never loaded.
        for (int i = 0; i < 200 && !UI.PopupAdsController.instance.GetAdsList(PopupAdsPos.PopupDialog)[0].loaded; i++)
        {
            System.Threading.Thread.Sleep(10);
            game.Do("wait 0.1");
        }
    }

    /// <summary> A new guest on MAIN, the guide tip closed. </summary>
    static Play NewGuest()
    {
        // The caller owns the returned Play and disposes of it in its using block; Escape here
        // closes the guide tip that every guest login opens.
        Play game = new Play();
        game.Guest();
        game.Do("key Escape");
        return game;
    }

    [Fact]
    public void DiamondsExchangeForGoldAndBothBalancesAreSaved()
    {
        using (Play game = NewGuest())
        {
            // BuyDiamond1 adds 20 diamonds; BuyGold10 then spends 10 of them on 800 gold, leaving
            // the 800 and 10 checked below.
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            game.Do("click Diamond", "click BuyDiamond1", "click BuySuccessOKButton", "click BackButton");
            string screen = game.Do("click Gold", "click BuyGold10", "wait 2");
            Assert.Contains("GoldTab: on", screen);
            Assert.Contains("BuyGold10/buyCountLabel: x800", screen);
            // The 10% rebate text is shown on BuyGold50, while the purchase made here is
            // BuyGold10.
            Assert.Contains("BuyGold50/handselCountLabel: Rebate [FFF000]10%[-]", screen);
            Assert.Contains("GoldLabel: 800", screen);
            Assert.Contains("DiamondLabel: 10", screen);
            Assert.Contains("dialog: None", screen);
            // Both balances come back after a restart and a new guest login, so they were stored
            // and not only shown.
            game.Restart();
            screen = game.Guest();
            Assert.Contains("GoldLabel: 800", screen);
            Assert.Contains("DiamondLabel: 10", screen);
        }
    }

    [Fact]
    public void UnpaidDiamondPackGrantsNothingAndShowsBuyFail()
    {
        using (Play game = NewGuest())
        {
            // PayAnswer is not set here, so the test relies on a new Play ending the order placed
            // with the SDK in BuyFail.
            string screen = game.Do("click Diamond", "click BuyDiamond2");
            Assert.Contains("DiamondTab: on", screen);
            Assert.Contains("dialog: BuyFail", screen);
            Assert.Contains("order", SdkStandIn.Calls);
            screen = game.Do("click BuyFailOKButton", "wait 2");
            // A failed order grants no diamonds, on screen or in prefs, and does not mark the
            // player as having recharged.
            Assert.Contains("DiamondLabel: 0", screen);
            Assert.Equal(0, Saved("DiamondCount"));
            Assert.False(GameData.hasRechargeDiamond);
        }
    }

    [Fact]
    public void PaidDiamondPackGrantsTheDiamonds()
    {
        using (Play game = NewGuest())
        {
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            // BuyDiamond2 adds 120 diamonds and sets the hasRechargeDiamond pref that the unpaid
            // case leaves false.
            string screen = game.Do("click Diamond", "click BuyDiamond2", "wait 2");
            Assert.Contains("dialog: BuySuccess", screen);
            Assert.Contains("DiamondLabel: 120", screen);
            Assert.Equal(120, Saved("DiamondCount"));
            Assert.True(CommonUtil.GetDataBool("hasRechargeDiamond", false));
        }
    }

    [Fact]
    public void GiftPackAtTheExitPointIsBoughtWithDiamondsThenTheGameQuits()
    {
        using (Play game = NewGuest())
        {
            // The pack at the exit point costs 30 diamonds; with none held, buying it opens
            // DiamondDeficiency instead.
            string screen = game.Do("key Escape");
            Assert.Contains("dialog: DynamicSpree", screen);
            Assert.Contains("DynamicSpree/labSpreeName: Diamond pack", screen);
            Assert.Contains("DynamicSpree/labCost: Need 30 diamonds", screen);
            Assert.Contains("Item0/Count: x2000", screen);
            Assert.Contains("dialog: DiamondDeficiency", game.Do("click SpreeBuyButton"));
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            // Topping up here does not quit; the quit waits until the pack itself is bought.
            game.Do("click DiamondDeficiencyBuyButton", "click BuySuccessOKButton");
            Assert.False(Application.isQuitting);
            screen = game.Do("click SpreeBuyButton", "wait 2");
            Assert.Contains("dialog: SpreeSuccess", screen);
            Assert.Contains("SpreeSuccess/titleLabel: Buy success", screen);
            Assert.Contains("GoldLabel: 2000", screen);
            Assert.Equal(2000, Saved("GoldCount"));
            // The pack's 30 diamonds are taken from the 120 bought, once, here and on the server.
            Assert.Contains("DiamondLabel: 90", screen);
            Assert.Equal(90, Saved("DiamondCount"));
            // The server's Login call returns the stored save, and its a1 holds the diamonds.
            Assert.Equal(90, (int)Play.Server("Login", "Login", "[\"" + UserAllInfo.allInfo.username + "\",0,0]")["result"]["a1"]);
            // Besides the 2000 gold, the pack adds 3 of Prop1.
            Assert.Equal(3, Saved("Prop1Count"));
            // The pack's cost counts toward the "Spend 100 diamonds" event.
            Assert.Equal(30, UI.EventController.instance.eventDatas[1].contents[2].progress);
            Assert.True(Application.isQuitting);
        }
    }

    [Fact]
    public void RealMoneyPackFromTheStoreListGoesThroughItsPopupAd()
    {
        using (Play game = NewGuest())
        {
            // The store opens on its gift pack tab, and the first pack is not listed there.
            string screen = game.Do("click StoreButton");
            Assert.Contains("SpreeTab: on", screen);
            Assert.Contains("DynamicSpreeItem(Clone)/Name: Rider pack", screen);
            Assert.Contains("DynamicSpreeItem(Clone)/Cost: ￥ 12.00", screen);
            Assert.DoesNotContain("First pack", screen);
            // The ad image is fetched at login, so frames run until it has come before the pack is
            // clicked.
            AdLoaded(game);
            screen = game.Do("click DynamicSpreeItem(Clone)");
            Assert.Contains("dialog: PopAds", screen);
            Assert.Contains("AdImage", screen);
            // Clicking the ad image places the real-money order; without OrderSuccess it fails and
            // grants nothing.
            Assert.Contains("dialog: BuyFail", game.Do("click AdImage"));
            Assert.Equal(0, Saved("Prop7Count"));
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            // With payment succeeding, the same path grants 120 diamonds and 5 of Prop7 and
            // unlocks seasons, so the first level of season 1 is no longer locked.
            screen = game.Do("click BuyFailOKButton", "click DynamicSpreeItem(Clone)", "click AdImage", "wait 2");
            Assert.Contains("dialog: SpreeSuccess", screen);
            Assert.Contains("DiamondLabel: 120", screen);
            Assert.Contains("TipsLabel: Unlock 2 seasons", screen);
            Assert.Equal(5, Saved("Prop7Count"));
            Assert.False(CommonUtil.GetDataBool("Season1Level0Lock", true));
        }
    }

    [Fact]
    public void FreeDiamondsOnlyAfterAVideoSuccess()
    {
        using (Play game = NewGuest())
        {
            // With no video ready, btnGet only shows the offer of 5 diamonds.
            Assert.Contains("GetFreeDiamondButton/labCount: x5", game.Do("click btnGet"));
            SdkStandIn.Answers["isVideoAdsReady"] = true;
            // A video is now ready, but VideoAnswer is not a success, so the video that btnGet
            // shows grants nothing.
            game.Do("click StoreButton", "click BackButton", "click btnGet", "click StoreButton", "click BackButton");
            Assert.Equal(0, Saved("DiamondCount"));
            SdkStandIn.VideoAnswer = AdsResultCode.AdsVideoSuccess;
            string screen = game.Do("click btnGet", "wait 2");
            Assert.Contains("DiamondLabel: 5", screen);
            Assert.Equal(5, Saved("DiamondCount"));
            // Only the two clicks made while a video was ready call showVideoAds; the first click
            // did not.
            Assert.Equal(2, SdkStandIn.Calls.FindAll(c => c == "showVideoAds").Count);
        }
    }

    [Fact]
    public void ExchangeCodeIsAcceptedThenRefusedAsUsed()
    {
        using (Play game = NewGuest())
        {
            // Five free diamonds first: the server's copy of the save has a balance.
            SdkStandIn.Answers["isVideoAdsReady"] = true;
            SdkStandIn.VideoAnswer = AdsResultCode.AdsVideoSuccess;
            game.Do("click StoreButton", "click BackButton", "click btnGet", "wait 2");
            // The code is typed with a space and is still accepted; the later entry without the
            // space is refused as already used, so both count as the same code.
            string screen = game.Do("click ExchangeButton", "type ExchangeCode WEL COME", "click ExchangeInputOKButton", "wait 2");
            Assert.Contains("dialog: ExchangeReward", screen);
            Assert.Contains("FinishedRewardItem(Clone)/Reward: Coin 1000", screen);
            Assert.Contains("FinishedRewardItem(Clone)/Reward: Diamond 10", screen);
            Assert.Contains("GoldLabel: 1000", screen);
            // 5 free diamonds plus the code's 10 give 15.
            Assert.Equal(15, Saved("DiamondCount"));
            screen = game.Do("click ExchangeRewardOKButton", "click ExchangeButton", "type ExchangeCode WELCOME", "click ExchangeInputOKButton");
            Assert.Contains("ExchangeError: The code has been used!", screen);
            // An unknown code gets a different error from a used one, and neither grants any more
            // gold.
            Assert.Contains("ExchangeError: Error code!", game.Do("type ExchangeCode NOPE", "click ExchangeInputOKButton"));
            Assert.Equal(1000, Saved("GoldCount"));

            // The server's copy of the save has the rewards too: the next login keeps them.
            game.Do("key Escape", "click UserInfo", "click ShowLogoutButton", "click LogoutOKButton", "wait 1");
            screen = game.Guest();
            Assert.Contains("GoldLabel: 1000", screen);
            Assert.Contains("DiamondLabel: 15", screen);
        }
    }

    [Fact]
    public void ShortageDialogsOfferTheSmallestPackThatCovers()
    {
        using (Play game = NewGuest())
        {
            // With 0 diamonds the 300 gold pack cannot be paid for, so the dialog offers the
            // 420-diamond pack at ¥18; the arrow buttons step to the next smaller pack (220) and
            // back.
            string screen = game.Do("click Gold", "click BuyGold300");
            Assert.Contains("dialog: DiamondDeficiency", screen);
            Assert.Contains("DiamondDeficiency/labCount: 420", screen);
            Assert.Contains("DiamondDeficiency/labCost: ￥ 18.00", screen);
            Assert.Contains("DiamondDeficiency/labCount: 220", game.Do("click DiamondLeftButton"));
            Assert.Contains("DiamondDeficiency/labCount: 420", game.Do("click DiamondRightButton"));
            // For BuyGold10, which costs 10 diamonds, the smallest pack that covers it is the
            // 20-diamond one.
            Assert.Contains("DiamondDeficiency/labCount: 20", game.Do("click DiamondDeficiencyCloseButton", "click BuyGold10"));

            game.Do("click DiamondDeficiencyCloseButton", "click BackButton", "click GarageButton");
            // The motor at real index 1 costs 800 gold. With 0 gold the dialog offers 10 diamonds
            // in exchange for the 800, and since those diamonds are missing too, it leads on to
            // the 20-diamond pack.
            MotorShowController.instance.ShowByRealIndex(1);
            screen = game.Do("wait 2", "click BuyMotorButton");
            Assert.Contains("dialog: GoldDeficiency", screen);
            Assert.Contains("GoldDeficiency/needGoldCount: 800", screen);
            Assert.Contains("GoldDeficiency/diamondCount: 10", screen);
            Assert.Contains("GoldDeficiency/exchangeGoldCount: 800", screen);
            screen = game.Do("click GoldDeficiencyBuyButton");
            Assert.Contains("dialog: DiamondDeficiency", screen);
            Assert.Contains("DiamondDeficiency/labCount: 20", screen);
        }
    }

    [Fact]
    public void AfterATopUpTheQueuedPurchaseIsOfferedAgain()
    {
        using (Play game = NewGuest())
        {
            // BuyGold10 with no diamonds queues the purchase and opens DiamondDeficiency.
            game.Do("click Gold", "click BuyGold10");
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            Assert.Contains("dialog: BuySuccess", game.Do("click DiamondDeficiencyBuyButton"));
            // Closing BuySuccess after the top-up offers the queued exchange again as a Confirm:
            // 800 coins for 10 diamonds.
            string screen = game.Do("click BuySuccessOKButton");
            Assert.Contains("dialog: Confirm", screen);
            Assert.Contains("ConfirmInfo: Exchange 800 Coins?", screen);
            Assert.Contains("ConfirmCount: 10", screen);
            screen = game.Do("click ConfirmOKButton", "wait 2");
            Assert.Contains("dialog: None", screen);
            Assert.Contains("GoldLabel: 800", screen);
            Assert.Contains("DiamondLabel: 10", screen);
            // The queue is spent: the next top-up offers nothing.
            Assert.Contains("dialog: None", game.Do("click Diamond", "click BuyDiamond1", "click BuySuccessOKButton"));
        }
    }

    [Fact]
    public void FirstPackIsFreeOnlyAfterATopUpOfSixAndOnlyOnce()
    {
        using (Play game = NewGuest())
        {
            // Before any top-up, the first pack's button reads "Immediately purchase" and sends
            // the player to the store's diamond tab.
            string screen = game.Do("click FirstSpreeButton");
            Assert.Contains("DynamicSpree/labButtonText: Immediately purchase", screen);
            screen = game.Do("click SpreeBuyButton");
            Assert.Contains("menu: STORE", screen);
            Assert.Contains("DiamondTab: on", screen);
            SdkStandIn.PayAnswer = OrderResultCode.OrderSuccess;
            game.Do("click BuyDiamond1", "click BuySuccessOKButton", "click BackButton", "click FirstSpreeButton", "click SpreeBuyButton");
            // After BuyDiamond1 alone the first pack is still not granted; only the 20 bought
            // diamonds are there.
            Assert.Equal(20, Saved("DiamondCount"));
            game.Do("click BackButton", "click Diamond", "click BuyDiamond2", "click BuySuccessOKButton", "click BackButton");
            screen = game.Do("click FirstSpreeButton");
            // After BuyDiamond2 as well, the button reads Get, and claiming adds 5000 gold and 50
            // diamonds: 20 + 120 + 50 = 190.
            Assert.Contains("DynamicSpree/labButtonText: Get", screen);
            screen = game.Do("click SpreeBuyButton", "wait 2");
            Assert.Contains("SpreeSuccess/titleLabel: Claim success", screen);
            Assert.Contains("GoldLabel: 5000", screen);
            Assert.Contains("DiamondLabel: 190", screen);
            // Once claimed, the first pack's button leaves MAIN; after a restart the pack stays
            // bought and ShowSpree(1) refuses to show it.
            Assert.DoesNotContain("FirstSpreeButton", game.Do("click SpreeSuccessOKButton"));
            game.Restart();
            game.Guest();
            Assert.True(GameData.hasBuyFirstSpree);
            Assert.False(UI.DynamicSpreeController.instance.ShowSpree(1));
        }
    }

    /// <summary> The first level run after the commands and won: the result board. </summary>
    static string Won(Play game, params string[] commands)
    {
        // The extra 7 s of play comes before Win, which returns the result board.
        game.Do(commands);
        game.Do("wait 7");
        return game.Win();
    }

    [Fact]
    public void RaceGoldIsDoubledOnceAndOnlyAfterAVideoSuccess()
    {
        using (Play game = NewGuest())
        {
            SdkStandIn.Answers["isVideoAdsReady"] = true;
            // The three StartButton clicks lead into Level1_1; the first win sets a record and
            // earns 257 gold.
            string screen = Won(game, "click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton", "click StartButton");
            Assert.Contains("coinCountLabel: 257", screen);
            // A failed video leaves the gold at 257 and still removes the button, so the doubling
            // is offered once per race.
            screen = game.Do("click VideosButton", "wait 2");
            Assert.Contains("coinCountLabel: 257", screen);
            Assert.DoesNotContain("VideosButton", screen);
            Assert.Equal(257, Saved("GoldCount"));

            SdkStandIn.VideoAnswer = AdsResultCode.AdsVideoSuccess;
            // No new record this time: 100 less.
            Assert.Contains("coinCountLabel: 157", Won(game, "click RestartButton"));
            screen = game.Do("click VideosButton", "wait 2");
            // The doubled 314 replaces the race's 157, so 257 + 314 = 571 is saved.
            Assert.Contains("coinCountLabel: 314", screen);
            Assert.Equal(571, Saved("GoldCount"));
        }
    }

    [Theory]
    [InlineData(false, "showBannerAds,hideBannerAds,showInterAds")]
    [InlineData(true, "")]
    public void ARaceShowsBannersAndInterstitialsUntilTheFirstPackIsBought(bool bought, string ads)
    {
        using (Play game = new Play())
        {
            // The flag is written before login, so the session starts either as a buyer or not.
            CommonUtil.SetDataBool("hasBuyFirstSpree", bought);
            game.Guest();
            // Clearing here keeps the login's own SDK calls out of the comparison.
            SdkStandIn.Calls.Clear();
            Won(game, "key Escape", "click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton", "click StartButton");
            // Only calls whose names end in Ads are compared, in order: a non-buyer sees a banner
            // shown, then hidden, then an interstitial, and a buyer sees no ad call at all.
            Assert.Equal(ads, string.Join(",", SdkStandIn.Calls.FindAll(c => c.EndsWith("Ads"))));
        }
    }
}
