using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary> The player's save on the server changes (as from another device), then the game starts again on it. </summary>
    static void ServerSave(Play game, string save)
    {
        game.Guest();
        Play.PostSave(save);
        game.Restart();
        game.Guest();
    }

    /// <summary> From MAIN through the level info, the garage and the props to the race HUD, about 2.4 s after GO. </summary>
    static string Race(Play game, string level)
    {
        Assert.Contains("menu: START_LOAD", game.Do("key Escape", "click NormalModeButton", "click " + level, "click StartButton", "click StartButton", "click StartButton"));
        return game.Do("wait 7");
    }

    /// <summary> The commands, then the race driven on until the player has run the laps: the result board. </summary>
    static string Over(Play game, params string[] commands)
    {
        string screen = game.Do(commands);
        for (int i = 0; i < 20 && !screen.Contains("menu: OVER"); i++)
        {
            screen = game.Do("wait 5");
        }
        return screen;
    }

    [Fact]
    public void AClassicRaceRunsFromStartToItsSavedResult()
    {
        using (Play game = new Play())
        {
            // A nitro bottle, and the first bike's tyres upgraded twice.
            ServerSave(game, "{\"a7\":{\"7\":{\"a8\":1}},\"a13\":{\"0\":{\"a18\":{\"3\":{\"a19\":2}}}}}");
            string screen = game.Do("key Escape", "click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton", "click StartButton", "wait 2");
            Assert.Equal(GameData.selectedMotor.motorUnits[3].unitGradeInfos[2].unitValue, GameData.selectedMotor.CurrentTireValue);
            Assert.Contains("menu: COUNT_DOWN", screen);
            Assert.Contains("CountDown3/Label: 3", screen);
            // A finish contact in the countdown changes nothing.
            Assert.Contains("CountDown1/Label: 1", game.Do("touch FinishTrigger PlayerBike", "wait 1.5"));
            screen = game.Do("wait 3");
            Assert.Contains("menu: BUTTON_PLAY", screen);
            Assert.Contains("lapInfoLabel:  / 2 LAPS", screen);
            Assert.Contains("rankInfoLabel:  / " + GameData.selectedLevel.GetPlayerCount() + " POS", screen);
            int speed = (int)GameData.selectedMotor.CurrentEngineValue;
            Assert.Contains("speedLabel: " + speed, screen);

            Assert.Contains("speedLabel: " + speed / 2, game.Do("press BrakeButton"));
            Assert.Contains("speedLabel: " + speed, game.Do("release BrakeButton", "press TurnLeftButton"));
            Assert.Equal(MotorFSM.State.TurnLeft, GameStaticData.inputPlayer.fsm.state);
            game.Do("release TurnLeftButton");
            screen = game.Do("click UseAddNitroButton", "click NitrogenButton");
            Assert.Contains("UseAddNitroButton/labCount: 0", screen);
            Assert.Contains("speedLabel: " + (int)GameData.selectedMotor.CurrentNitrogenValue, screen);
            Assert.Contains("Barrel roll [00FFFF]x1[-]", game.Do("touch RollerRamp PlayerBike"));
            Assert.Contains("Coin [00FFFF]x1[-]", game.Do("touch Coin1 PlayerBike"));
            Assert.Contains("KO [00FFFF]x1[-]", game.Do("touch AIBike1 PlayerBike"));
            // A finish contact on lap 1 changes nothing.
            Assert.Contains("menu: BUTTON_PLAY", game.Do("touch FinishTrigger PlayerBike"));
            // No bottle left and no diamonds: the bottle is offered at its price in diamonds.
            screen = game.Do("wait 5", "click UseAddNitroButton");
            Assert.Contains("PropDeficiency/labTitle: Lack of AddNitrogen", screen);
            Assert.Contains("PropDeficiency/labCostCount: 2", screen);

            // Won by driving: 100 rank, 100 record, 7 roller, 8 spiral, 1 coin, 25 knocks, 25 no damage; rank 3 stars and both tasks.
            screen = Over(game, "click PropDeficiencyCloseButton", "touch AIBike1 PlayerBike", "touch AIBike2 PlayerBike", "touch AIBike3 PlayerBike",
                "touch AIBike4 PlayerBike", "touch SpiralRamp PlayerBike", "click NitrogenButton");
            Assert.Contains("labRank: Rank 1", screen);
            Assert.Contains("coinCountLabel: 266", screen);
            Assert.Contains("labStarCount: 5 / 5", screen);
            Assert.Contains("NewRecordLabel", screen);
            Assert.Contains("NextLevelButton", screen);
            Assert.Equal(266, CommonUtil.GetDataInt("GoldCount", 0));
            Assert.Equal(1, CommonUtil.GetDataInt("Season0Level0Rank", 0));
            Assert.Equal(0, CommonUtil.GetDataInt("Prop7Count", 1));

            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click NormalModeButton", "click Level1_1");
            Assert.Contains("StarInfo: Rank 1", screen);
            Assert.Contains("RecordTime: [A3A3A3]Best Record[-] [FFFF00]01:", screen);
            Assert.Contains("StarLabel: 5", screen);
        }
    }

    [Fact]
    public void PauseResumeRestartNextLevelAndBack()
    {
        using (Play game = new Play())
        {
            // Two shields, and the menu guides done, so a race goes back to the menus without them.
            ServerSave(game, "{\"a7\":{\"3\":{\"a8\":2}},\"a32\":{\"a33\":false,\"a34\":false,\"a39\":true}}");
            Race(game, "Level1_1");
            Assert.Equal(1, GameData.propDatas[3].propCount);
            string screen = game.Do("click PauseButton");
            Assert.Contains("menu: PAUSE", screen);
            float time = GameData.selectedLevel.CurrentTime;
            game.Do("wait 2");
            Assert.Equal(time, GameData.selectedLevel.CurrentTime);
            Assert.Contains("menu: BUTTON_PLAY", game.Do("key P"));
            Assert.True(GameData.selectedLevel.CurrentTime > time);
            // The options in a race go back to it.
            Assert.Contains("menu: GAME_OPTION", game.Do("click PauseButton", "click OptionButton"));
            Assert.Contains("menu: BUTTON_PLAY", game.Do("click ResumeButton"));

            // A restart loads the level again and spends another shield.
            Assert.Contains("menu: START_LOAD", game.Do("click PauseButton", "click RestartButton"));
            Assert.Contains("menu: BUTTON_PLAY", game.Do("wait 7"));
            Assert.Equal(0, GameData.propDatas[3].propCount);
            Assert.True(GameData.selectedLevel.CurrentTime < 3);

            Assert.Contains("labRank: Rank 1", game.Win());
            screen = game.Do("click NextLevelButton");
            Assert.Contains("menu: LEVEL_INFO", screen);
            Assert.Contains("LevelName: City Rookie", screen);

            Assert.Contains("menu: BUTTON_PLAY", game.Do("click StartButton", "click StartButton", "click StartButton", "wait 7"));
            screen = game.Do("click PauseButton", "click BackMainButton");
            Assert.Contains("menu: LEVEL", screen);
            Assert.False(GameData.isStartToPlay);
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Equal(1, CommonUtil.GetDataInt("Season0Level0Rank", 0));
            Assert.Equal(0, CommonUtil.GetDataInt("Season0Level1Rank", 0));
        }
    }

    [Fact]
    public void AMissileCrashesTheBikeUnlessTheShieldTakesIt()
    {
        using (Play game = new Play())
        {
            // A shield and a missile.
            ServerSave(game, "{\"a7\":{\"3\":{\"a8\":1},\"6\":{\"a8\":1}}}");
            Race(game, "Level1_1");
            Assert.True(GameStaticData.inputPlayer.shieldTrigger.gameObject.activeSelf);
            string screen = game.Do("touch Missile1 PlayerBike");
            Assert.DoesNotContain("Damage", screen);
            Assert.Contains("speedLabel: " + (int)GameData.selectedMotor.CurrentEngineValue, screen);
            // The hit makes the shield blink for 3 s, then it is gone.
            game.Do("wait 3");
            Assert.False(GameStaticData.inputPlayer.shieldTrigger.gameObject.activeSelf);

            screen = game.Do("touch Missile2 PlayerBike");
            Assert.Contains("Damage [00FFFF]x1[-]", screen);
            Assert.Contains("speedLabel: 0", screen);
            Assert.Contains("ResetButton", screen);
            screen = game.Do("click ResetButton");
            Assert.Contains("speedLabel: " + (int)GameData.selectedMotor.CurrentEngineValue, screen);
            Assert.DoesNotContain("ResetButton", screen);

            // The player's missile is spent; its group spares the shooter and crashes the rival it meets.
            game.Do("click MissileButton", "touch PlayerMissile PlayerBike", "touch PlayerMissile AIBike1");
            Assert.Equal(0, CommonUtil.GetDataInt("Prop6Count", 1));
            Assert.Equal(MotorFSM.State.Hurt, Driver.Find("AIBike1").GetComponent<MotorFSM>().state);
            Assert.NotEqual(MotorFSM.State.Hurt, GameStaticData.inputPlayer.fsm.state);
            // None left: after the cool-down the button offers missiles.
            Assert.Contains("dialog: None", game.Do("click MissileButton"));
            Assert.Contains("dialog: MissileDeficiency", game.Do("wait 1", "click MissileButton"));
            Assert.Contains("Damage [00FFFF]x2[-]", game.Do("click MissileDeficiencyCloseButton", "touch LaunchPad PlayerBike"));

            // Last, with no damage bonus: no coins.
            Assert.Contains("coinCountLabel: 0", Over(game));
        }
    }

    [Fact]
    public void AMagnetOrShieldTakenAgainWhileTheFirstRunsLastsItsOwnTime()
    {
        using (Play game = new Play())
        {
            // A shield.
            ServerSave(game, "{\"a7\":{\"3\":{\"a8\":1}}}");
            Race(game, "Level1_1");
            // A new shield while the hit one blinks is not closed by the old blink.
            ShieldTrigger shield = GameStaticData.inputPlayer.shieldTrigger;
            game.Do("touch Missile1 PlayerBike", "wait 1");
            shield.Open(true);
            game.Do("wait 3");
            Assert.True(shield.gameObject.activeSelf);

            // A second magnet on the track, taken 5 s after the first: the ten seconds start again.
            UnityEngine.Object.Instantiate(Driver.Find("Magnet"));
            game.Do("touch Magnet PlayerBike", "wait 5", "touch Magnet(Clone) PlayerBike", "wait 6");
            Assert.True(GameStaticData.magnet);
            game.Do("wait 5");
            Assert.False(GameStaticData.magnet);

            // A weapon shown and hidden again at once keeps its hit box off.
            GameObject foot = GameStaticData.inputPlayer.fsm.skin.weaponObjects.leftFoot;
            foot.SetActive(true);
            foot.SetActive(false);
            game.Do("wait 1");
            Assert.False(foot.GetComponent<Collider>().enabled);
        }
    }

    [Fact]
    public void WithAutoAttackOffOnlyTheSwingOfTheChosenWeaponKnocks()
    {
        using (Play game = new Play())
        {
            // A bat, chosen to race with.
            ServerSave(game, "{\"a10\":{\"1\":{\"a11\":1}}}");
            Assert.DoesNotContain("AttackButton", game.Do("key Escape", "click WeaponButton", "click Weapon1", "click BackButton", "click NormalModeButton",
                "click Level1_1", "click StartButton", "click StartButton", "click StartButton", "wait 7"));
            Assert.Contains(" AttackButton", game.Do("click ChangeButton"));
            Assert.False(CommonUtil.GetDataBool("isAutoAttack", true));
            Assert.DoesNotContain("KO", game.Do("touch AIBike1 PlayerBike"));
            // The attack button swings the bat, whose collider is on 0.2 s into the swing.
            Assert.Contains("KO [00FFFF]x1[-]", game.Do("click AttackButton", "touch AIBike1 leftBat"));
        }
    }

    [Fact]
    public void SecondAndThirdPlacesPayLessAndTheBestRankStays()
    {
        using (Play game = new Play())
        {
            // Two nitro bottles.
            ServerSave(game, "{\"a7\":{\"7\":{\"a8\":2}}}");
            Race(game, "Level1_1");
            // Only the fastest rival is not knocked: 80 rank, 100 record, 8 spiral, 15 knocks, 25 no damage.
            string screen = Over(game, "touch AIBike2 PlayerBike", "touch AIBike3 PlayerBike", "touch AIBike4 PlayerBike", "touch SpiralRamp PlayerBike",
                "click UseAddNitroButton", "click NitrogenButton");
            Assert.Contains("labRank: Rank 2", screen);
            Assert.Contains("coinCountLabel: 228", screen);
            Assert.Contains("labStarCount: 3 / 5", screen);

            Assert.Contains("menu: BUTTON_PLAY", game.Do("click RestartButton", "wait 7"));
            // Two rivals not knocked, and slower, so no record: 60 rank, 10 knocks, 25 no damage.
            screen = Over(game, "touch AIBike3 PlayerBike", "touch AIBike4 PlayerBike", "click UseAddNitroButton", "click NitrogenButton");
            Assert.Contains("labRank: Rank 3", screen);
            Assert.Contains("coinCountLabel: 95", screen);
            Assert.DoesNotContain("NewRecordLabel", screen);
            Assert.Equal(2, CommonUtil.GetDataInt("Season0Level0Rank", 0));
            Assert.Equal(323, CommonUtil.GetDataInt("GoldCount", 0));
        }
    }

    [Fact]
    public void AFenceRankComesFromItsTime()
    {
        using (Play game = new Play())
        {
            ServerSave(game, "{\"a20\":{\"0\":{\"a22\":{\"3\":{\"a14\":false}}}}}");
            Assert.Contains("rankInfoLabel:  / 1 POS", Race(game, "Level1_4"));
            // Alone on the track, braking most of the lap: past the time of rank 1.
            string screen = Over(game, "press BrakeButton", "wait 55", "release BrakeButton");
            Assert.Contains("labRank: Rank 2", screen);
            Assert.Contains("coinCountLabel: 205", screen);
        }
    }

    [Fact]
    public void ALastPlaceFailsAndSavesNoStars()
    {
        using (Play game = new Play())
        {
            game.Guest();
            Race(game, "Level1_1");
            // Driven without nitro or knocks: every rival is in first.
            string screen = Over(game);
            Assert.Contains("FailLabel: Failed", screen);
            Assert.Contains("labRank: Rank " + GameData.selectedLevel.GetPlayerCount(), screen);
            Assert.Contains("coinCountLabel: 25", screen);
            Assert.Contains("labStarCount: 0 / 5", screen);
            Assert.DoesNotContain("NextLevelButton", screen);
            Assert.Equal(0, CommonUtil.GetDataInt("Season0Level0Rank", 0));
            Assert.False(CommonUtil.GetDataBool("Season0Level0Task1", false));
            Assert.Equal(25, CommonUtil.GetDataInt("GoldCount", 0));
        }
    }

    [Fact]
    public void AKnockoutPutsTheLastRacerOutEveryRound()
    {
        using (Play game = new Play())
        {
            ServerSave(game, "{\"a20\":{\"0\":{\"a22\":{\"2\":{\"a14\":false}}}}}");
            string screen = Race(game, "Level1_3");
            Assert.Contains("onlyTimeLabel: Warm-up", screen);
            Assert.DoesNotContain("LAPS", screen);
            // Three knocks keep the fastest rival down for 6 s, so it is last when the first round ends; a finish contact
            // changes nothing, a knockout ends by its rounds.
            Assert.Contains("menu: BUTTON_PLAY", game.Do("touch AIBike1 PlayerBike", "touch FinishTrigger PlayerBike", "wait 1.5"));
            game.Do("touch AIBike1 PlayerBike", "wait 2", "touch AIBike1 PlayerBike");
            Assert.Contains("countDownLabel: 5 S", game.Do("wait 22"));
            screen = game.Do("wait 6");
            int count = GameData.selectedLevel.GetPlayerCount();
            Assert.Contains("eliminateTipCountLabel: No." + count, screen);
            Assert.Contains("eliminateTipLabel: Knockout", screen);
            Assert.Contains("rankInfoLabel:  / " + (count - 1) + " POS", screen);
            Assert.DoesNotContain("AIBike1", string.Join(" ", Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<MotorInput>(), m => m.name)));

            // The next round puts the player out.
            screen = game.Do("wait 25");
            Assert.Contains("menu: END", screen);
            screen = game.Do("wait 3");
            Assert.Contains("labRank: Rank " + (count - 1), screen);
            Assert.Contains("FailLabel: Failed", screen);
            Assert.Contains("coinCountLabel: 40", screen);
        }
    }
}
