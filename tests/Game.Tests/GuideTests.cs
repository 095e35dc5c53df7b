/*
 * Drives the game through its guided first run with the Play harness and checks what the screen
 * dump shows, what lands in GameData and local storage, and what the server save holds. Tutorial
 * runs the shared in-race part, and ServerSave reads the server's copy through a login call so
 * each test can compare it with the client. Each test disposes its Play instance in a using block,
 * and Restart followed by Guest starts the game again on the same account, which is how
 * persistence is checked.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    /// <summary> What the server holds for the player: its answer to a login. </summary>
    static JObject ServerSave()
    {
        // Sends the current username and two zeros as a JSON array to the Login call and keeps
        // only the result object; the first test shows its a0 and a1 entries holding the same 500
        // and 20 that the client labels as gold and diamonds.
        return (JObject)Play.Server("Login", "Login", "[\"" + UserAllInfo.allInfo.username + "\",0,0]")["result"];
    }

    /// <summary> The tutorial from the tip to its reward: both in-race steps, then its lap. </summary>
    static string Tutorial(Play game)
    {
        // Starting from the tip reaches the race within 8 seconds; the steps then follow the race
        // in order: the attack trigger, the missile trigger, then the end of the lap.
        Assert.Contains("menu: BUTTON_PLAY", game.Do("click GuideStartButton", "wait 8"));
        string screen = game.Do("touch GuideAttackTrigger PlayerBike");
        Assert.Contains("GuideATTACK/Text: Steer close to a rival", screen);
        // The attack step freezes the race with timeScale 0 until the player steers; one left
        // press and release both closes that guide and brings timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("GuideATTACK", game.Do("press TurnLeftButton", "release TurnLeftButton"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("GuideSHOOT_MISSILE/Text: Missiles are armed", game.Do("touch GuideMissileTrigger PlayerBike"));
        // Reaching the missile trigger switches missiles on in GameData, and one MissileButton
        // click is enough to clear that guide.
        Assert.True(GameData.useMissileEnable);
        Assert.DoesNotContain("GuideSHOOT_MISSILE", game.Do("click MissileButton"));
        // The 35 second wait lets the rest of the lap run, so the returned screen is the finish
        // guide with any reward board.
        return game.Do("wait 35");
    }

    [Fact]
    public void ANewPlayerRacesTheTutorialIsPaidOnceAndIsGuidedToAWeaponAndAnUpgrade()
    {
        using (Play game = new Play())
        {
            // A new guest lands on the tip with 0 gold, so any gold seen later came from the
            // tutorial.
            string screen = game.Guest();
            Assert.Contains("dialog: GuideTip", screen);
            Assert.Contains("GuideStartButton GuideSkipButton", screen);
            Assert.Contains("GoldLabel: 0", screen);

            screen = Tutorial(game);
            Assert.Contains("GuideFINISH/Text: Tutorial complete!", screen);
            Assert.Contains("Reward/GoldLabel: 500", screen);
            Assert.Contains("Reward/DiamondLabel: 20", screen);

            // Back in the menus the weapon guide starts; only the lit button takes a click.
            screen = game.Do("click GuideNextButton", "wait 2");
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("Gold/GoldLabel: 500", screen);
            Assert.Contains("Diamond/DiamondLabel: 20", screen);
            // The 500 gold and 20 diamonds are checked on the labels, in UserAllInfo and under
            // DiamondCount in local storage, so all three copies agree after the reward.
            Assert.Equal(500, UserAllInfo.allInfo.gold);
            Assert.Equal(20, CommonUtil.GetDataInt("DiamondCount", 0));
            Assert.Contains("GuideCLICK_WEAPON/Text: Arm your rider: tap Weapon.", screen);
            // While the weapon guide waits on the Weapon button, GarageButton does nothing and the
            // menu stays MAIN.
            Assert.Contains("menu: MAIN", game.Do("click GarageButton"));
            Assert.Contains("GuideSTART_SELECT_WEAPON", game.Do("click WeaponButton"));
            Assert.Contains("GuideSELECT_WEAPON", game.Do("click GuideNextButton"));
            screen = game.Do("click BuyWeapon1");
            Assert.Contains("Weapon1/countLabel: 1", screen);
            // Gold is still 500 after BuyWeapon1 gives one weapon, so the guided purchase costs
            // nothing.
            Assert.Contains("Gold/GoldLabel: 500", screen);
            screen = game.Do("click GuideEND_SELECT_WEAPON/GuideNextButton");
            Assert.Contains("menu: MAIN", screen);
            Assert.DoesNotContain("GuideNextButton", screen);
            // The server save shows the same 500 and 20, and its a32 entries a39 and a33 are false
            // by now.
            JObject save = ServerSave();
            Assert.Equal(500, (int)save["a0"]);
            Assert.Equal(20, (int)save["a1"]);
            Assert.False((bool)save["a32"]["a39"]);
            Assert.False((bool)save["a32"]["a33"]);

            // The next start has no tip; after the next race the upgrade guide comes, and its engine step is free.
            game.Restart();
            screen = game.Guest();
            Assert.DoesNotContain("GuideTip", screen);
            Assert.Contains("GoldLabel: 500", screen);
            game.Do("key Escape", "click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton", "click StartButton", "wait 7");
            game.Do("wait 75");
            // Gold is read after the race and before the engine step, so comparing it with
            // GoldCount afterwards shows that EngineUp took nothing.
            int gold = GameData.goldCount;
            screen = game.Do("click BackMainButton", "wait 1");
            Assert.Contains("menu: GARAGE", screen);
            Assert.Contains("GuideCLICK_UPDATE_MOTOR", screen);
            Assert.Contains("GuideSTART_UPDATE_MOTOR", game.Do("click GuideNextButton"));
            Assert.Contains("GuideUPDATE_MOTOR", game.Do("click UpdateMotorButton"));
            screen = game.Do("click EngineUp");
            Assert.Contains("EngineRow/Before: 108", screen);
            Assert.Contains("GuideEND_UPDATE_MOTOR", screen);
            Assert.DoesNotContain("GuideNextButton", game.Do("click GuideNextButton"));
            Assert.Equal(gold, CommonUtil.GetDataInt("GoldCount", 0));
            // GameData.isShowMenuGuide and the stored isNeedUpdateGuide are both off once the last
            // upgrade step closes; the stored check defaults to true, so a missing key fails.
            Assert.False(GameData.isShowMenuGuide);
            Assert.False(CommonUtil.GetDataBool("isNeedUpdateGuide", true));
        }
    }

    [Fact]
    public void SkippingTheTutorialClearsTheThreeGuideFlags()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // Skipping first asks for a confirm, and only GuideSkipOKButton ends the guide; the
            // daily reward dialog then shows.
            Assert.Contains("dialog: GuideTipConfirm", game.Do("click GuideSkipButton"));
            Assert.Contains("dialog: Reward", game.Do("click GuideSkipOKButton"));
            // The tip went with the confirm: closing the daily reward leaves no dialog.
            Assert.Contains("dialog: None", game.Do("key Escape"));
            // The flags must be off in GameData and in local storage, where each check defaults to
            // true so a missing key fails, and the server save's a32 entries a39, a33 and a34 must
            // be false as well.
            Assert.False(GameData.isFirstIntoGame || GameData.isNeedMenuGuide || GameData.isNeedUpdateGuide);
            Assert.False(CommonUtil.GetDataBool("isFirstIntoGame", true) || CommonUtil.GetDataBool("isNeedMenuGuide", true) || CommonUtil.GetDataBool("isNeedUpdateGuide", true));
            JObject flags = (JObject)ServerSave()["a32"];
            Assert.False((bool)flags["a39"] || (bool)flags["a33"] || (bool)flags["a34"]);
        }
    }

    [Fact]
    public void TheRewardIsNotPaidTwice()
    {
        using (Play game = new Play())
        {
            // A player already paid (on another device) sees the tip again: the tutorial pays nothing.
            game.Guest();
            // The posted save has a0 at 500, a1 at 20, and a32 entries a35 and a39 set to true;
            // the restart makes the game load it.
            Play.PostSave("{\"a0\":500,\"a1\":20,\"a32\":{\"a35\":true,\"a39\":true}}");
            game.Restart();
            Assert.Contains("dialog: GuideTip", game.Guest());
            string screen = Tutorial(game);
            Assert.Contains("GuideFINISH", screen);
            // The finish shows no reward board, gold stays 500 on the label and on the server, and
            // diamonds stay 20, so the second run of the tutorial paid nothing.
            Assert.DoesNotContain("Reward/GoldLabel", screen);
            screen = game.Do("click GuideNextButton", "wait 2");
            Assert.Contains("Gold/GoldLabel: 500", screen);
            Assert.Equal(500, (int)ServerSave()["a0"]);
            Assert.Equal(20, UserAllInfo.allInfo.diamond);
        }
    }
}
