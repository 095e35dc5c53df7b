/*
 * Drives the competition hall, its races and rewards, and the multiplayer match through a Play
 * session, checking the screen dumps that Do returns against local saved values and the server's
 * save. The helpers are chained in order. Named logs a guest in and answers the first nickname
 * prompt. Match runs from the lobby to a full matching screen. Finish fakes the end of a race by
 * writing GameData and showing an end menu. Leave returns to the menus so the next click reads the
 * hall afresh. Play.Server and Driver.Server change the server's state between those steps.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UI;
using Xunit;

public class CompetitionTests
{
    /// <summary> A guest who names himself when the hall first asks. </summary>
    static void Named(Play game)
    {
        game.Guest();
        // Escape closes the dialog the login leaves open, so the click reaches the button; a guest
        // without a nickname is stopped at EditUserNickname before any hall opens.
        Assert.Contains("dialog: EditUserNickname", game.Do("key Escape", "click CompetitionButton"));
        // Every test that begins with Named later looks for Rider in lists and labels, so this one
        // name ties the checks together.
        game.Do("type NickNameInput Rider", "click NickNameOKButton");
    }

    static JObject Save()
    {
        // Logs in again and returns the server's result object; tests compare its keys, such as a0
        // with the local gold count, to show the client posted its totals.
        return (JObject)Play.Server("Login", "Login", "[]")["result"];
    }

    /// <summary>
    /// The end of a race as LevelLoad and the race code leave it (bike, weapon and props chosen, place and
    /// time set, for multiplayer every rider placed), then the menu EndBoard.OverGame shows for the level type.
    /// </summary>
    static string Finish(Play game, int rank, float time, MenuType board)
    {
        GameData.selectedProp = MenuRootController.instance.propInfo;
        GameData.selectedMotor = MotorShowController.instance.SelectedMotor();
        GameData.selectedWeapon = MenuRootController.instance.weaponController.SelectedWeapon();
        GameData.selectedLevel.OverRank = rank;
        GameData.selectedLevel.OverTime = time;
        // Runs only when a multiplayer race has filled MuityplayerInfos, and then needs at least
        // eight entries; entry 0 is the player, as the rank given to it shows.
        for (int i = 0; GameData.MuityplayerInfos != null && i < 8; i++)
        {
            // Entry 0 takes the player's rank and the others fill every other place in order,
            // skipping it: for rank 3, entries 0 to 7 get 3, 1, 2, 4, 5, 6, 7, 8, so the places
            // are always a permutation of 1 to 8.
            int place = i == 0 ? rank : i < rank ? i : i + 1;
            GameData.MuityplayerInfos[i].Rank = place;
            // Places are one second apart and the player keeps the given time: rank 3 at 90 s puts
            // place 1 at 88 s and place 8 at 93 s.
            GameData.MuityplayerInfos[i].Time = time + place - rank;
        }
        // The board is shown directly, with no race scene behind it, and the screen is read after
        // three seconds of play.
        MenuRootController.instance.ShowMenu(board);
        return game.Do("wait 3");
    }

    /// <summary> Back in the menus after a race, as PlayExeMessage.LeaveRace leaves them. </summary>
    static void Leave()
    {
        // Drops the whole menu stack, so later clicks start over from the main menus.
        MenuRootController.instance.ClearMenu();
    }

    /// <summary> From the lobby through a mode to the matching screen, until the last seat is taken. </summary>
    static string Match(Play game, string mode = "ClassicModeButton")
    {
        // The mode click and both StartButton clicks are all needed before MATCH_PALYER shows; the
        // assert stops the test here if that flow changes.
        Assert.Contains("menu: MATCH_PALYER", game.Do("click " + mode, "click StartButton", "click StartButton"));
        // Waits in one-second steps for GameData.isStartToPlay, at most 30 steps; the screen is
        // returned either way, so a match that never fills surfaces as a failed assert in the
        // caller.
        for (int i = 0; i < 30 && !GameData.isStartToPlay; i++)
        {
            game.Do("wait 1");
        }
        return game.Do("screen");
    }

    [Fact]
    public void ACompetitionRaceIsPostedAndItsRewardClaimedOnce()
    {
        using (Play game = new Play())
        {
            Named(game);
            // Both server competitions appear as summaries; a plain click opens the first, Bridge
            // Sprint, which this guest has not entered.
            string screen = game.Do("click CompetitionButton");
            Assert.Contains("menu: COMPETITIONSUMMARY", screen);
            Assert.Contains("CompetitionSummary(Clone)/Name: Bridge Sprint", screen);
            Assert.Contains("CompetitionSummary(Clone)/Name: City Fence", screen);
            screen = game.Do("click CompetitionSummary(Clone)");
            Assert.Contains("menu: COMPETITIONDETAILS", screen);
            Assert.Contains("labRanking: Not Attend", screen);
            Assert.Contains("Top 1: Diamond 50", screen);
            // Starting the competition goes to the garage and sets the selected level to the
            // competition's classic level on Level_Bridge.
            Assert.Contains("menu: GARAGE", game.Do("click StartCompetitionButton"));
            Assert.Equal(LevelType.CompetitionClassic, GameData.selectedLevel.levelType);
            Assert.Equal("Level_Bridge", GameData.selectedLevel.levelScene);

            // Two laps of 1000 m at 100 km/h behind seven faster riders: 72 s, eighth. The menu guides that
            // follow a first race are done (GuideTests).
            GameData.isNeedMenuGuide = GameData.isNeedUpdateGuide = false;
            // Garage and prop menus each need a StartButton click; seven seconds in, the rank
            // label still has an empty place out of 8.
            Assert.Contains("rankInfoLabel:  / 8 POS", game.Do("click StartButton", "click StartButton", "wait 7"));
            // Eighty seconds cover the 72 s race with margin, so the end board is up when the
            // screen is read.
            screen = game.Do("wait 80");
            Assert.Contains("menu: END_COMP", screen);
            // The 25 coins of the board are the whole gold balance, both locally and in the
            // server's a0, so the reward was paid and posted.
            Assert.Contains("EndCompInfo/Coins: 25", screen);
            Assert.Contains("Classic/Time: 01:12.0", screen);
            Assert.DoesNotContain("DoubleGoldButton", screen);
            Assert.Equal(25, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(25, (int)Save()["a0"]);
            Assert.Contains("dialog: GuideTip", game.Do("click BackMainButton", "wait 1"));
            Assert.Contains("Number/newCompNumLabel: 3", game.Do("key Escape"));
            // With the result posted, the details show a ranking instead of Not Attend, and the
            // list holds the player beside the server's riders.
            Assert.Contains("labRanking: Ranking: 1", game.Do("click CompetitionButton", "click CompetitionSummary(Clone)"));
            screen = game.Do("click ShowCompetitionListButton");
            Assert.Contains("menu: COMPETITIONLIST", screen);
            Assert.Contains("RankCompItem(Clone)/labNickname: Rider", screen);
            Assert.Contains("RankCompItem(Clone)/labNickname: Blaze", screen);

            // Ends competition 1 on the server; Leave makes the next CompetitionButton click read
            // the hall again, moving Bridge Sprint from the open summaries to the finished ones.
            Driver.Server.FinishCompetition(1);
            Leave();
            screen = game.Do("click CompetitionButton");
            Assert.Contains("CompetitionFinishSummary(Clone)/Name: Bridge Sprint", screen);
            Assert.DoesNotContain("CompetitionSummary(Clone)/Name: Bridge Sprint", screen);
            screen = game.Do("click CompetitionFinishSummary(Clone)");
            Assert.Contains("dialog: GetReward", screen);
            Assert.Contains("FinishedRewardItem(Clone)/Reward: Coin 3000", screen);
            Assert.Contains("FinishedRewardItem(Clone)/Reward: Diamond 50", screen);
            // Counts events before the claim, so the check below sees only events the claim itself
            // logged.
            int events = TalkingDataGA.Events.Count;
            Assert.Contains("HaveGetLabel: Claimed", game.Do("click GetRewardButton"));
            // 3025 is the 25 coins of the race plus the 3000-coin reward, and diamonds now equal
            // the 50 of the Top 1 reward.
            Assert.Equal(3025, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(50, CommonUtil.GetDataInt("DiamondCount", 20));
            Assert.DoesNotContain(TalkingDataGA.Events.Skip(events), e => e.Contains("Haojuelang"));

            // Reopening the claimed summary must not pay again, and after Leave the finished
            // competition is gone from the hall.
            game.Do("click CompetitionFinishSummary(Clone)");
            Assert.Equal(3025, CommonUtil.GetDataInt("GoldCount", 500));
            Leave();
            Assert.DoesNotContain("CompetitionFinishSummary", game.Do("click CompetitionButton"));
        }
    }

    [Fact]
    public void ANameKnownOnlyToTheServerIsFetchedAndTheEntryGoesOnToWhatFollows()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.CloseDialogs();
            // Named on another device; a popup ad's competition then asks for the hall and what follows it.
            Play.Server("User", "ChangeNickname", "[\"Rider\",0]");
            bool entered = false;
            // Called directly with no name on the device; the two-second wait lets it fetch the
            // server's name, open the hall and call back with true.
            CompetitionButton.instance.EnterCompSummary(ok => entered = ok);
            Assert.Contains("menu: COMPETITIONSUMMARY", game.Do("wait 2"));
            Assert.Equal("Rider", UserAllInfo.allInfo.nickname);
            Assert.True(entered);
        }
    }

    [Fact]
    public void AnEndedCompetitionIsNotRacedAndItsRewardIsClaimedOnceAfterANewLogin()
    {
        using (Play game = new Play())
        {
            Named(game);
            // #4 picks the fourth summary, Quick Lap; its race is run to the end board before the
            // competition is ended, and the gold read then is the base for the reward check.
            Assert.Contains("labName: Quick Lap", game.Do("click CompetitionButton", "click CompetitionSummary(Clone)#4"));
            Assert.Contains("menu: END_COMP", game.Do("click StartCompetitionButton", "click StartButton", "click StartButton", "wait 60"));
            int gold = CommonUtil.GetDataInt("GoldCount", 500);
            Driver.Server.FinishCompetition(4);

            // A restart and new login reload from the server, so the finished summary and its
            // 1500-coin reward come from server state alone.
            game.Restart();
            game.Guest();
            game.CloseDialogs();
            string screen = game.Do("click CompetitionButton");
            Assert.Contains("CompetitionFinishSummary(Clone)/Name: Quick Lap", screen);
            Assert.DoesNotContain("CompetitionSummary(Clone)/Name: Quick Lap", screen);
            Assert.Contains("Reward: Coin 1500", game.Do("click CompetitionFinishSummary(Clone)"));
            // Claiming and then reopening the summary must still leave exactly one reward of 1500
            // coins.
            game.Do("click GetRewardButton", "click CompetitionFinishSummary(Clone)");
            Assert.Equal(gold + 1500, CommonUtil.GetDataInt("GoldCount", 500));

            // A second restart shows the balances the server kept, including the single reward,
            // and no finished summary left.
            game.Restart();
            screen = game.Guest();
            Assert.Contains("GoldLabel: " + (gold + 1500), screen);
            Assert.Contains("DiamondLabel: 30", screen);
            game.CloseDialogs();
            Assert.DoesNotContain("CompetitionFinishSummary", game.Do("click CompetitionButton"));
        }
    }

    [Fact]
    public void AFenceCompetitionOffersOnlyTheBikesItAllowsAndShowsItsTimes()
    {
        using (Play game = new Play())
        {
            Named(game);
            Assert.Contains("labName: City Fence", game.Do("click CompetitionButton", "click CompetitionSummary(Clone)#2"));
            Assert.Contains("menu: GARAGE", game.Do("click StartCompetitionButton"));
            // The garage offers only bike indexes 0 and 1 here; after Leave the full list of 15 is
            // back.
            Assert.Equal(new[] { 0, 1 }, MotorShowController.instance.Motors.Select(m => m.GetComponent<MotorData>().motorIndex));
            Assert.Equal(LevelType.CompetitionFence, GameData.selectedLevel.levelType);
            // Fence results show milliseconds and no classic time, so 55 s appears as 00:55.000
            // where a classic time had one decimal.
            string screen = Finish(game, 1, 55f, MenuType.END_COMP);
            Assert.Contains("Fence/Time: 00:55.000", screen);
            Assert.DoesNotContain("Classic/Time", screen);
            Leave();
            Assert.Equal(15, MotorShowController.instance.Motors.Length);
        }
    }

    [Fact]
    public void AMatchAgainstTheServersRidersPaysItsRankRewardAndExperience()
    {
        using (Play game = new Play())
        {
            Named(game);
            Assert.Contains("players online", game.Do("click MuityplayerButton"));
            string screen = Match(game);
            Assert.Contains("menu: MATCH_PALYER", screen);
            // Splitting on the ready label counts the seats: exactly eight, the player plus seven
            // riders drawn from the server's names.
            Assert.Equal(8, screen.Split("Ready/Nickname: ").Length - 1);
            Assert.Contains("Ready/Nickname: Rider", screen);
            string[] riders = { "Blaze", "Nova", "Comet", "Viper", "Storm", "Falcon", "Rocket", "Ghost" };
            Assert.All(GameData.MuityplayerInfos.Skip(1), p => Assert.Contains(p.Nickname, riders));
            // A matched race has one lap, so it takes 36 s instead of the 72 s of the two-lap
            // competition.
            Assert.Equal(1, GameData.selectedLevel.lapCount);

            // One lap of 1000 m at 100 km/h, 36 s, behind seven faster riders.
            Assert.Contains("rankInfoLabel:  / 8 POS", game.Do("wait 10"));
            screen = game.Do("wait 40");
            Assert.Contains("menu: MUITYPLAY_RANK", screen);
            Assert.Contains("Rank8/Nickname: Rider", screen);
            Assert.Contains("Rank8/RecordTime: 00:36.0", screen);
            // Only one row carries the player's mark, and the eight ranks left by the race are 1
            // to 8 with no gap or repeat.
            Assert.Equal(1, screen.Split("PlayerBG/YouLabel: You").Length - 1);
            Assert.Equal(Enumerable.Range(1, 8), GameData.MuityplayerInfos.Select(p => p.Rank).OrderBy(r => r));
            // The record board pays the rank reward and experience; gold 75 and level 1 appear
            // both locally and in the server's a0 and a41, so the board posted both.
            screen = game.Do("click EnterMuityplayRecordButton", "wait 2");
            Assert.Contains("menu: MUITYPLAY_RECORD", screen);
            Assert.Contains("MultiplayRewardItem(Clone)/Name: Coin", screen);
            Assert.Contains("MultiplayRewardItem(Clone)/Count: x50", screen);
            Assert.Contains("labExp: EXP + 1", screen);
            Assert.Contains("labCoinCount: 25", screen);
            Assert.Equal(75, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(1f, CommonUtil.GetDataFloat("Player_Level", 0));
            JObject save = Save();
            Assert.Equal(75, (int)save["a0"]);
            Assert.Equal(1, (int)save["a41"]);
            // NextButton leads straight back to matching, with the player seated again.
            screen = game.Do("click NextButton");
            Assert.Contains("menu: MATCH_PALYER", screen);
            Assert.Contains("Ready/Nickname: Rider", screen);
        }
    }

    [Fact]
    public void AKnockoutMatchEndsForThePlayerWhenARoundPutsHimOut()
    {
        using (Play game = new Play())
        {
            Named(game);
            game.Do("click MuityplayerButton");
            Match(game, "KnockoutModeButton");
            // 10 s of warm-up and a round of 25 s: the slowest rider is out first.
            string screen = game.Do("wait 50");
            // After 50 s the player is out eighth, his time the 35 s of warm-up and one round, and
            // the ranks still cover 1 to 8 once each.
            Assert.Contains("menu: MUITYPLAY_RANK", screen);
            Assert.Contains("Rank8/Nickname: Rider", screen);
            Assert.Contains("Rank8/RecordTime: 00:35.0", screen);
            Assert.Equal(Enumerable.Range(1, 8), GameData.MuityplayerInfos.Select(p => p.Rank).OrderBy(r => r));
        }
    }

    [Fact]
    public void EachRewardOfACompetitionGoesToItsOwnKindMotorsIncluded()
    {
        using (Play game = new Play())
        {
            Named(game);
            // Posts a result for competition 3 before it ends, so its finished summary has
            // rewards; merely opening that summary, with no GetRewardButton click, applies every
            // one.
            Play.Server("Activity", "PostCompetitionInfo", "[3,70.5,0,1]");
            Driver.Server.FinishCompetition(3);
            game.Do("click CompetitionButton");
            string screen = game.Do("click CompetitionFinishSummary(Clone)");
            Assert.Contains("Reward: B-grade Honda Real View", screen);
            Assert.Contains("Reward: A-grade BMW Phantom", screen);
            Assert.Contains("Reward: Nitrogen bottle3", screen);
            // Each reward lands in its own store: bikes 5 and 7 unlocked, three of prop 7 and 1000
            // gold, while season 1 is still locked.
            Assert.False(GameData.motorDatas[5].isLock);
            Assert.False(GameData.motorDatas[7].isLock);
            Assert.Equal(3, CommonUtil.GetDataInt("Prop7Count", 0));
            Assert.Equal(1000, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.True(GameData.seasonDatas[1].isLock);
        }
    }

    [Fact]
    public void ARecordBoardSendsOnlyItsOwnRacesTotalsAndLevelsUp()
    {
        using (Play game = new Play())
        {
            Named(game);
            // Experience starts at 10, so the first record board's gain is enough to show Level up
            // and Lv.1.
            UserAllInfo.allInfo.exe = 10;
            game.Do("click MuityplayerButton");
            Match(game);
            // Finish fakes a first place at 75 s here and a third place at 90 s below, without
            // racing.
            Finish(game, 1, 75f, MenuType.MUITYPLAY_RANK);
            string screen = game.Do("click EnterMuityplayRecordButton", "wait 2");
            Assert.Contains("LevelUpLabel: Level up!", screen);
            Assert.Contains("LeftLevel: Lv.1", screen);
            Leave();
            // The diamonds are spent elsewhere between the two races.
            Interface.DiamondChange(2);
            game.Do("wait 1", "click MuityplayerButton");
            Match(game);
            Finish(game, 3, 90f, MenuType.MUITYPLAY_RANK);
            game.Do("click EnterMuityplayRecordButton", "wait 2");
            // After the second board the server's a1 and the local diamonds both stay at the 2 set
            // between races, so no older diamond total was sent.
            Assert.Equal(2, (int)Save()["a1"]);
            Assert.Equal(2, CommonUtil.GetDataInt("DiamondCount", 20));
            Assert.Equal(925 + 485, (int)Save()["a0"]);
        }
    }

    [Fact]
    public void DoubleGoldComesOnlyAfterAWatchedVideo()
    {
        using (Play game = new Play())
        {
            Named(game);
            game.Do("click CompetitionButton", "click CompetitionSummary(Clone)", "click StartCompetitionButton");
            // With a video reported ready the DoubleGoldButton shows, but no successful video
            // answer is set for this first race.
            Sdk.SdkStandIn.Answers["isVideoAdsReady"] = true;
            Finish(game, 2, 99f, MenuType.END_COMP);
            game.Do("click DoubleGoldButton");
            // Without a watched video the click pays nothing extra, and gold is only the 105 of
            // second place.
            Assert.Equal(105, CommonUtil.GetDataInt("GoldCount", 500));
            Leave();
            Sdk.SdkStandIn.VideoAnswer = AdsResultCode.AdsVideoSuccess;
            // With a successful video the second race's 105 is doubled to 210 on the board, and
            // gold becomes 105 + 210 = 315.
            Finish(game, 2, 99f, MenuType.END_COMP);
            Assert.Contains("EndCompInfo/Coins: 210", game.Do("click DoubleGoldButton", "wait 2"));
            Assert.Equal(315, CommonUtil.GetDataInt("GoldCount", 500));
        }
    }

    [Fact]
    public void ThePrizeFormChecksEachFieldThenPostsIt()
    {
        using (Play game = new Play())
        {
            Named(game);
            game.Do("click CompetitionButton");
            // The form checks the phone, then the second number, then the address, one error at a
            // time; each step fixes one field and breaks the next.
            string screen = game.Do("click ExchangeCompetitionRewardButton");
            Assert.Contains("dialog: ExchangeCompetitionReward", screen);
            Assert.Contains("NickNameLabel: Rider", screen);
            Assert.Contains("Error tel number", game.Do("type TelNum 12345", "click ExchangeRewardInputOKButton"));
            Assert.Contains("Error QQ number", game.Do("type TelNum 13812345678", "type QQ 0123", "click ExchangeRewardInputOKButton"));
            Assert.Contains("Error address", game.Do("type QQ 123456", "type Address Short", "click ExchangeRewardInputOKButton"));
            // A valid address closes the dialog and posts the form; the server keeps the address
            // without its spaces, and reopening shows it back.
            screen = game.Do("type Address 12 High Street London", "click ExchangeRewardInputOKButton");
            Assert.Contains("dialog: None", screen);
            JObject saved = (JObject)Play.Server("Address", "GetTelAndAddress", "[]")["result"];
            Assert.Equal("13812345678", (string)saved["phone"]);
            Assert.Equal("12HighStreetLondon", (string)saved["address"]);
            Assert.Contains("AddressLabel: 12HighStreetLondon", game.Do("click ExchangeCompetitionRewardButton"));
        }
    }

    [Fact]
    public void WithAModeSwitchedOffOrWithoutNetworkNothingIsAsked()
    {
        using (Play game = new Play())
        {
            Named(game);
            // With both modes switched off, each button raises FunctionTip.
            FunctionSwitchController.instance.IsCompetitionModeOpened = false;
            FunctionSwitchController.instance.IsMultiplayerModeOpened = false;
            Assert.Contains("dialog: FunctionTip", game.Do("click CompetitionButton"));
            Assert.Contains("dialog: FunctionTip", game.Do("key Escape", "click MuityplayerButton"));
            FunctionSwitchController.instance.IsCompetitionModeOpened = true;
            FunctionSwitchController.instance.IsMultiplayerModeOpened = true;
            // A posted result and an ended competition give the hall a finished summary to claim.
            Play.Server("Activity", "PostCompetitionInfo", "[2,50,0,1]");
            Driver.Server.FinishCompetition(2);
            Assert.Contains("CompetitionFinishSummary(Clone)/Name: City Fence", game.Do("key Escape", "click CompetitionButton"));

            // Without network every server-backed action stops at NoConnection: the claim pays no
            // prop 6, and the form, hall and lobby stay closed until Escape leaves MAIN.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Contains("dialog: NoConnection", game.Do("click CompetitionFinishSummary(Clone)"));
            Assert.Equal(0, CommonUtil.GetDataInt("Prop6Count", 0));
            Assert.Contains("dialog: NoConnection", game.Do("key Escape", "click ExchangeCompetitionRewardButton"));
            Leave();
            Assert.Contains("dialog: NoConnection", game.Do("key Escape", "click CompetitionButton"));
            Assert.Contains("dialog: NoConnection", game.Do("key Escape", "click MuityplayerButton"));
            Assert.Contains("menu: MAIN", game.Do("key Escape"));
        }
    }
}
