/*
 * Covers the daily sign-in board and the mission list: claims, progress counters, daily rolls, and
 * how each survives a restart or a change of day. The tests set the server's day through
 * Driver.Server.Today from a fixed Wednesday and move it forward with AddDays. Apart from the last
 * test, which wins a real race, they feed progress directly through MissionDataCollector. Each
 * result is checked on screen, in local storage or in UserAllInfo and GameData, and again after
 * Restart and Guest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// A fixed day for the server clock, so the sign-in day and the weekly reset depend only on
    /// each test's AddDays steps.
    /// </summary>
    static readonly DateTime Wednesday = new DateTime(2026, 3, 4);

    /// <summary> A new player skips the tutorial: the sign-in dialog it held back comes up. </summary>
    static string SkipGuide(Play game)
    {
        game.Guest();
        // Returns the screen after the confirm, which holds the sign-in reward dialog.
        return game.Do("click GuideSkipButton", "click GuideSkipOKButton");
    }

    [Fact]
    public void TodaysSignInTileIsClaimedOnce()
    {
        using (Play game = new Play())
        {
            Driver.Server.Today = Wednesday;
            string screen = SkipGuide(game);
            Assert.Contains("dialog: Reward", screen);
            Assert.Contains("RewardTitle: Rewards for the 1st day login", screen);
            Assert.Contains("RewardCount: 0", screen);
            // Only today's tile takes the tap; the claim closes the dialog.
            Assert.Contains("dialog: Reward", game.Do("click Day2"));
            // Claiming Day1 pays 100 gold and stores LoginCount 1; Escape and the 2 second wait
            // let the dialog close before the check.
            screen = game.Do("click Day1", "key Escape", "wait 2");
            Assert.DoesNotContain("dialog: Reward", screen);
            Assert.Contains("GoldLabel: 100", screen);
            Assert.Equal(1, CommonUtil.GetDataInt("LoginCount", 0));

            // A restart on the same day shows no reward dialog and pays nothing more: gold stays
            // 100 and loginCount stays 1.
            game.Restart();
            screen = game.Guest();
            Assert.DoesNotContain("dialog: Reward", screen);
            Assert.Contains("GoldLabel: 100", screen);
            Assert.Equal(1, UserAllInfo.allInfo.loginCount);
        }
    }

    [Fact]
    public void AMissionDrivenToDoneByItsCollectorPaysAndShowsItsNextLevel()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.Do("key Escape");
            // A won race: the result board calls the collector.
            MissionDataCollector.CollectPassLevel(1);
            Assert.Contains("MissionTip/MissionCount: 1", game.Do("click GarageButton", "click BackButton"));
            string screen = game.Do("click MissionButton");
            Assert.Contains("Mission1/Description: Accumulate In state mode,1 rank is No.1", screen);
            Assert.Contains("Mission1Get/Label: Get", screen);
            // Claiming pays 5 diamonds and moves Mission1 to its next level, which shows a reward
            // of x10 and progress of 1/5 with the one pass already counted.
            screen = game.Do("click Mission1Get", "wait 1");
            Assert.Contains("DiamondLabel: 5", screen);
            // A lifetime mission counts toward the event's achievement goal.
            Assert.Equal(1, UI.EventController.instance.eventDatas[1].contents[4].progress);
            Assert.Contains("Mission1/Reward: x10", screen);
            Assert.Contains("Mission1Progress/Count: 1/5", screen);
            Assert.DoesNotContain("Mission1Get", screen);

            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click MissionButton");
            Assert.Contains("Mission1Progress/Count: 1/5", screen);
            Assert.Contains("DiamondLabel: 5", screen);
            // missionLevel 1 after the restart shows that the claimed level was saved.
            Assert.Equal(1, UserAllInfo.allInfo.missionDatas[1].missionLevel);
        }
    }

    [Fact]
    public void ANewDayRollsTheDailyMissions()
    {
        using (Play game = new Play())
        {
            Driver.Server.Today = Wednesday;
            SkipGuide(game);
            game.Do("click Day1");
            game.CloseDialogs();
            // Enough of everything for any three of the six daily missions, not for a lifetime one.
            MissionDataCollector.CollectCoinGet(300);
            MissionDataCollector.CollectRoller(3);
            MissionDataCollector.CollectSpiral(3);
            MissionDataCollector.CollectKnocked(3);
            MissionDataCollector.CollectBuyProp(2);
            MissionDataCollector.CollectDailyPassLevel(1);
            Assert.Contains("MissionTip/MissionCount: 3", game.Do("click GarageButton", "click BackButton"));
            // Only Daily0 is claimed, so Daily1 stays on Get and one Received mission is left to
            // check across the restart.
            string screen = game.Do("click MissionButton", "click Daily0Get");
            Assert.Contains("Daily0Get/Label: Got", screen);
            Assert.Contains("Daily1Get/Label: Get", screen);

            // The same day after the sign-in: the three daily missions stay as they are.
            int[] rolled = GameData.dailyMissionDatas.Select(d => d.missionIndex).ToArray();
            game.Restart();
            game.Guest();
            Assert.Equal(rolled, GameData.dailyMissionDatas.Select(d => d.missionIndex).ToArray());
            // The claim survives the restart as MissionState.Received on the first daily mission.
            Assert.Equal(MissionState.Received, GameData.dailyMissionDatas[0].missionData.state);

            // Moving the clock on one day shows the 2nd day sign-in with Day1 marked Received, and
            // rolls fresh daily missions with no claim ready.
            Driver.Server.Today = Wednesday.AddDays(1);
            game.Restart();
            screen = game.Guest();
            Assert.Contains("RewardTitle: Rewards for the 2nd day login", screen);
            Assert.Contains("Day1Received/ReceivedLabel: Received", screen);
            screen = game.Do("key Escape", "click MissionButton");
            Assert.DoesNotContain("Get/Label", screen);
            for (int i = 0; i < 3; i++)
            {
                // Each of the three daily rows starts again from 0 against its target, and the
                // three indexes are distinct.
                Assert.Matches("Daily" + i + "Progress/Count: 0/[0-9]+\n", screen);
            }
            Assert.Equal(3, GameData.dailyMissionDatas.Select(d => d.missionIndex).Distinct().Count());
            // The daily coin counter is back at 0 while the lifetime CoinGetCount keeps the
            // earlier 300; a default of -1 makes a missing key fail.
            Assert.Equal(0, CommonUtil.GetDataInt("DailyCoinGetCount", -1));
            Assert.Equal(300, CommonUtil.GetDataInt("CoinGetCount", -1));
        }
    }

    [Fact]
    public void TheUserCentreCountsBikesStarsLevelsAndMissionsAsTheyStand()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The posted save changes the a13, a20 and a28 entries, and after the restart the user
            // centre counts 3 bikes, 3 stars, 3 percent of levels and 4 finished missions from it.
            Play.PostSave("{\"a13\":{\"3\":{\"a14\":false},\"5\":{\"a14\":false}},"
                + "\"a20\":{\"0\":{\"a22\":{\"0\":{\"a25\":false,\"a26\":{\"0\":{\"a27\":true},\"1\":{\"a27\":true}}},\"1\":{\"a25\":false,\"a26\":{\"0\":{\"a27\":true}}}}}},"
                + "\"a28\":{\"0\":{\"a29\":2,\"a31\":2},\"4\":{\"a29\":1,\"a31\":0}}}");
            game.Restart();
            game.Guest();
            string screen = game.Do("key Escape", "click UserInfo");
            Assert.Contains("menu: USER_CENTER", screen);
            Assert.Contains("UserCenter/labCarCount: 3", screen);
            Assert.Contains("UserCenter/labStarCount: 3", screen);
            Assert.Contains("UserCenter/labLevelFinishedPercent: 3 %", screen);
            Assert.Contains("UserCenter/labMissionFinishedCount: 4", screen);
            // The account line shows the logged-in username.
            Assert.Contains("UserCenter/labAccountID: " + UserAllInfo.allInfo.username, screen);
            Assert.Contains("menu: OPTION", game.Do("click EnterOptionButton"));
        }
    }

    [Fact]
    public void EveryRewardKindIsPaidAndALastLevelStaysReceived()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.Do("key Escape");
            MissionDataCollector.CollectCoinGet(500);
            MissionDataCollector.CollectUpdateMotor(1);
            // Ten wins meet the next levels' targets too: each level is Done as soon as it comes.
            MissionDataCollector.CollectPassLevel(10);
            // The claims run Mission0, Mission6, then Mission1 three times, with a 1 second wait
            // after each Mission1 claim so that its next level is up before the next click.
            string screen = game.Do("click GarageButton", "click BackButton", "click MissionButton",
                "click Mission0Get", "click Mission6Get", "click Mission1Get", "wait 1", "click Mission1Get", "wait 1", "click Mission1Get", "wait 1");
            // Gold 200, diamonds 35 and one Performance prop are the totals of all five claims,
            // starting from a new guest's 0 gold and 0 diamonds.
            Assert.Contains("GoldLabel: 200", screen);
            Assert.Contains("DiamondLabel: 35", screen);
            Assert.Equal(1, GameData.propDatas[(int)PropType.Performance].propCount);
            // After its third claim Mission1 shows Got and stores Received, and it stays that way
            // after the restart.
            Assert.Contains("Mission1Get/Label: Got", screen);
            Assert.Equal((int)MissionState.Received, CommonUtil.GetDataInt("Mission1State", -1));

            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click MissionButton");
            Assert.Contains("Mission1Get/Label: Got", screen);
            // Mission0 keeps its count of 500 toward its next target of 2000.
            Assert.Contains("Mission0Progress/Count: 500/2000", screen);
            Assert.Equal(MissionState.Received, UserAllInfo.allInfo.missionDatas[1].state);
            Assert.Equal(1, UserAllInfo.allInfo.propDatas[(int)PropType.Performance].propCount);
        }
    }

    [Fact]
    public void ANewWeekStartsTheSignInCountAgain()
    {
        using (Play game = new Play())
        {
            Driver.Server.Today = Wednesday;
            SkipGuide(game);
            // Day1 is claimed on the first day and Day2 on the next, so LoginCount reaches 2.
            game.Do("click Day1", "key Escape");
            Driver.Server.Today = Wednesday.AddDays(1);
            game.Restart();
            game.Guest();
            game.Do("click Day2");
            Assert.Equal(2, CommonUtil.GetDataInt("LoginCount", 0));

            // A week on, the board starts again at the 1st day with 0 claimed; since Day1 is worth
            // 100, the 400 in gold means Day2 paid 200, and LoginCount drops back to 1.
            Driver.Server.Today = Wednesday.AddDays(7);
            game.Restart();
            string screen = game.Guest();
            Assert.Contains("RewardTitle: Rewards for the 1st day login", screen);
            Assert.Contains("RewardCount: 0", screen);
            Assert.Contains("GoldLabel: 400", game.Do("click Day1", "wait 2"));
            Assert.Equal(1, CommonUtil.GetDataInt("LoginCount", 0));
        }
    }

    [Fact]
    public void OfflineTheSignInGoesByTheDevicesDate()
    {
        using (Play game = new Play())
        {
            // A registered account is created and the tutorial and dialogs are skipped, so the
            // later restart is on a logged-in account.
            game.Do("click RegistButton", "type RegistAccount rider@example.com", "type RegistPassword secret1",
                "type RegistConfirmPassword secret1", "click RegistOKButton", "click RegistSuccessOKButton", "wait 2",
                "click GuideSkipButton", "click GuideSkipOKButton", "key Escape", "key Escape");
            // With the network marked unreachable, the restart still brings up the sign-in dialog
            // within 2 seconds, and Day1 pays its 100 gold.
            Application.internetReachability = NetworkReachability.NotReachable;
            game.Restart();
            Assert.Contains("dialog: Reward", game.Do("wait 2"));
            Assert.Contains("GoldLabel: 100", game.Do("click Day1", "wait 2"));
            // LoginYear is stored from the device's own DateTime.Now.
            Assert.Equal(DateTime.Now.Year, CommonUtil.GetDataInt("LoginYear", 0));
        }
    }

    [Fact]
    public void AWonRaceMovesTheLifetimeWinMissions()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.Do("key Escape", "click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton", "click StartButton", "wait 7");
            // Win ends the race as won, and the clicks that follow leave the result board for the
            // mission list.
            game.Win();
            string screen = game.Do("click NextLevelButton", "click BackButton", "click BackButton", "click MissionButton");
            Assert.Contains("Mission1Get/Label: Get", screen);
            // One won race counts 1 of 20 for Mission8, makes Mission1 claimable and stores
            // PassLevelCount as 1.
            Assert.Contains("Mission8Progress/Count: 1/20", screen);
            Assert.Equal(1, CommonUtil.GetDataInt("PassLevelCount", 0));
        }
    }
}
