/*
 * Checks the lottery, the event center and the notices through a Play session. Draws and claims
 * are made by clicking, and their effects are read from the screen dump, from local saved values
 * and, after a restart and a new login, from what the server kept. Play.PostSave and
 * CommonUtil.SetDataString change saved state between steps to set a balance, a draw time or a
 * login day, which is how cooldowns and daily runs are tested without waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UI;
using Xunit;

public class EventTests
{
    static int Props()
    {
        // Sums every prop count, so one number covers a draw's prop prizes whatever their kind.
        return GameData.propDatas.Sum(p => p.propCount);
    }

    [Fact]
    public void AGoldDrawIsChargedAndItsPrizesAreAppliedShownAndKept()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // Posts 3000 gold to the server save; the restart and login load it into the client.
            Play.PostSave("{\"a0\":3000}");
            game.Restart();
            game.Guest();
            string screen = game.Do("key Escape", "click LotteryButton", "click GoldLottery5Button");
            List<LotteryAwardData> awards = LotteryController.instance.lotteryAwardDatas;
            Assert.Equal(5, awards.Count);
            for (int i = 0; i < 5; i++)
            {
                Assert.Contains("Award" + i + "/AwardLabel: " + UIInfo.GetPropWeaponLabelByLotteryType(awards[i].type) + " x" + awards[i].count, screen);
            }
            // Drawing five from 3000 leaves 1000 plus any coin prizes, so the charge is 2000;
            // every other prize adds its count to the prop total.
            int gold = 1000 + awards.Where(a => a.type == LotteryAwardType.Coin).Sum(a => a.count);
            int props = awards.Where(a => a.type != LotteryAwardType.Coin).Sum(a => a.count);
            Assert.Contains("GoldLabel: " + gold, game.Do("click AwardShowOKButton", "wait 2"));
            Assert.Equal(gold, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(props, Props());

            // The server took the same totals.
            game.Restart();
            Assert.Contains("GoldLabel: " + gold, game.Guest());
            Assert.Equal(props, Props());
        }
    }

    [Fact]
    public void TheLotteryNeedsItsSwitchTheNetworkTheBalanceAndTheServersAnswer()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // With the switch off the button raises FunctionLock and stays on MAIN; once it is on
            // again the same click opens the lottery.
            FunctionSwitchController.instance.IsLotteryOpened = false;
            string screen = game.Do("key Escape", "click LotteryButton");
            Assert.Contains("dialog: FunctionLock", screen);
            Assert.Contains("menu: MAIN", screen);
            FunctionSwitchController.instance.IsLotteryOpened = true;
            game.Do("click FunctionLockOKButton", "click LotteryButton");

            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Contains("dialog: NoConnection", game.Do("click FreeGoldLotteryButton"));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            game.Do("click NoConnectionOKButton");

            // With the server stopped the free draw times out: no award shows, nothing is added,
            // and lastGoldLotteryTime stays 0, so the free draw is not used up.
            Driver.Server.Stop();
            screen = game.Do("click FreeGoldLotteryButton");
            Assert.Contains("dialog: Timeout", screen);
            Assert.DoesNotContain("AwardLabel", screen);
            Assert.Equal(0, Props() + CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(0, UserAllInfo.allInfo.lastGoldLotteryTime);

            // A paid gold draw with no gold asks for 500 more and draws nothing.
            game.Do("click TimeoutOKButton", "click GoldLotteryButton");
            Assert.Equal(500, GoldDeficiencyDialog.ShortGold);
            Assert.Empty(LotteryController.instance.lotteryAwardDatas);
        }
    }

    [Fact]
    public void AFreeDrawComesBackOnlyAfterItsCoolDown()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The red point marks a free draw; once both free draws are taken neither button shows
            // and the point is gone.
            Assert.Contains("LotteryButton/RedPoint", game.Do("key Escape"));
            string screen = game.Do("click LotteryButton", "click FreeGoldLotteryButton", "click AwardShowOKButton", "click FreeDiamondLotteryButton", "click AwardShowOKButton");
            Assert.DoesNotContain("FreeGoldLotteryButton", screen);
            Assert.DoesNotContain("FreeDiamondLotteryButton", screen);
            Assert.DoesNotContain("RedPoint", game.Do("click BackButton"));

            // 23 hours later the gold draw (24 hours) is still not free; 25 hours later it is.
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Play.PostSave("{\"t1\":" + (now - 23 * 3600) + "}");
            Assert.DoesNotContain("FreeGoldLotteryButton", game.Do("click LotteryButton"));
            // Moving t1 back 25 hours brings back only the free gold draw and its red point; the
            // diamond draw stays unavailable.
            Play.PostSave("{\"t1\":" + (now - 25 * 3600) + "}");
            screen = game.Do("click BackButton", "click LotteryButton");
            Assert.Contains("FreeGoldLotteryButton/Cost: Free", screen);
            Assert.DoesNotContain("FreeDiamondLotteryButton", screen);
            Assert.Contains("LotteryButton/RedPoint", game.Do("click BackButton"));
        }
    }

    [Fact]
    public void APurchaseCountsTowardsAnEventWhoseRewardIsClaimedOnce()
    {
        using (Play game = new Play())
        {
            // Two events start unread; opening the center reads the first, leaving a count of 1.
            Assert.Contains("Number/EventCount: 2", game.Guest());
            string screen = game.Do("key Escape", "click EventCenterButton");
            Assert.Contains("dialog: EventCenter", screen);
            Assert.Contains("EventDesc: Log in and spend diamonds to earn prizes.", screen);
            Assert.Contains("Desc: Log in today\nEventContentItem(Clone)/Progress: 1/1", screen);
            Assert.Contains("Number/EventCount: 1", screen);
            // The third ReceiveButton claims the login goal's 500 coins.
            Assert.Contains("RewardLabel: Coin 500", game.Do("click ReceiveButton#3"));
            Assert.Equal(500, CommonUtil.GetDataInt("GoldCount", 500));

            // 500 gold spent on a draw reaches the other event's goal; once both events are read, the badge
            // turns into the tag for a reward to claim.
            game.Do("click EventRewardOKButton", "click EventCenterCloseButton", "click LotteryButton", "click GoldLotteryButton",
                "click AwardShowOKButton", "click BackButton", "click EventCenterButton");
            // Read after the draw, so the claim below can be shown to add two nitrogen bottles and
            // no gold.
            int gold = CommonUtil.GetDataInt("GoldCount", 500), nitrogen = GameData.propDatas[7].propCount;
            screen = game.Do("click EventTitle(Clone)#2");
            Assert.Contains("Desc: Spend 500 gold\nEventContentItem(Clone)/Progress: 500/500", screen);
            Assert.Contains("EventCenterButton/NeedReceive: Get!", screen);
            Assert.DoesNotContain("EventCount", screen);

            screen = game.Do("click ReceiveButton");
            Assert.Contains("RewardLabel: Nitrogen bottle2", screen);
            Assert.DoesNotContain("NeedReceive", screen);
            Assert.Equal(nitrogen + 2, GameData.propDatas[7].propCount);
            Assert.Equal(gold, CommonUtil.GetDataInt("GoldCount", 500));
            // The claimed goal's button is disabled, and a second click adds nothing.
            Assert.False(Driver.Find("ReceiveButton").GetComponent<UIButton>().isEnabled);
            game.Do("click EventRewardOKButton", "click ReceiveButton");
            Assert.Equal(nitrogen + 2, GameData.propDatas[7].propCount);

            // After a restart the claimed goals stay claimed.
            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click EventCenterButton", "click EventTitle(Clone)#2");
            // After the restart the goal reads Got and the nitrogen count is unchanged.
            Assert.Contains("Progress: 500/500\nEventContentItem(Clone)/Reward: Nitrogen bottle2\nReceiveButton/ReceiveLabel: Got", screen);
            Assert.Equal(nitrogen + 2, GameData.propDatas[7].propCount);
        }
    }

    [Fact]
    public void ALoginCountsOnceADayAndAMissedDayStartsTheRunAgain()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // A second login on the same day keeps the run at 1 of 3.
            Assert.Contains("Progress: 1/3", game.Do("key Escape", "click EventCenterButton"));
            game.Restart();
            game.Guest();
            Assert.Contains("Progress: 1/3", game.Do("key Escape", "click EventCenterButton"));

            // The day stamp is a local yyyyMMdd date: set to yesterday, the next login extends the
            // run to 2; set two days back, it starts over at 1.
            CommonUtil.SetDataString("EventContinuousLoginDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            game.Restart();
            game.Guest();
            Assert.Contains("Progress: 2/3", game.Do("key Escape", "click EventCenterButton"));
            CommonUtil.SetDataString("EventContinuousLoginDay", DateTime.Now.AddDays(-2).ToString("yyyyMMdd"));
            game.Restart();
            game.Guest();
            Assert.Contains("Progress: 1/3", game.Do("key Escape", "click EventCenterButton"));
        }
    }

    [Fact]
    public void ANoticeReadLosesItsMarkAndTheBadgeStaysGoneAfterARestart()
    {
        using (Play game = new Play())
        {
            // The badge counts unread notices: opening the dialog reads the first and shows 1, and
            // reading the second clears the badge and every NEW mark.
            Assert.Contains("Number/NoticeCount: 2", game.Guest());
            string screen = game.Do("key Escape", "click ShowNoticeInfoButton");
            Assert.Contains("dialog: NoticeInfo", screen);
            Assert.Contains("NoticeContent: Welcome, rider! New seasons are open.", screen);
            Assert.Contains("Number/NoticeCount: 1", screen);
            screen = game.Do("click NoticeInfoTitle(Clone)#2");
            Assert.Contains("NoticeContent: Servers rest every Monday at 04:00.", screen);
            Assert.DoesNotContain("NEW", screen);
            Assert.DoesNotContain("NoticeCount", screen);
            Assert.Contains("dialog: None", game.Do("click CloseNoticeInfoButton"));

            game.Restart();
            Assert.DoesNotContain("NoticeCount", game.Guest());
            // Read state is kept on the device under Notice2New, so the badge stays gone after a
            // restart.
            Assert.False(CommonUtil.GetDataBool("Notice2New", true));
        }
    }
}
