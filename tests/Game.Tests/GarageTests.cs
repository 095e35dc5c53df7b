/*
 * Drives the garage, weapon and prop menus through a Play session and checks prices, balances,
 * selections and what a race spends, reading the screen dump and saved values. Guest seeds the
 * device's gold and diamonds before logging in, so every test starts from a known balance, and
 * ToProps walks from MAIN through the first level to the prop menu. Several tests restart and log
 * in again to show a purchase, a selection or a drawn prop was kept, and two seed Unity's random
 * generator so the drawn prop is the same on each run.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
    /// <summary> A guest whose device already holds this gold and these diamonds, on MAIN with no dialog. </summary>
    static string Guest(Play game, int gold, int diamonds)
    {
        // Written before the login so it starts from these balances; Escape then closes the dialog
        // the login leaves open.
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("DiamondCount", diamonds, true);
        game.Guest();
        return game.Do("key Escape");
    }

    [Fact]
    public void J12_SwipeToABikeAndUnlockItWithGold()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 0);
            // A swipe of -100 moves from the first bike to the second, marked Point1, which is
            // locked and costs 800.
            string screen = game.Do("click GarageButton", "swipe MotorView -100");
            Assert.Contains("TopMotorInfo/nameLabel: D-grade Lifan Fire blade", screen);
            Assert.Contains("Point1/Dot", screen);
            Assert.Contains("MotorLock/LockIcon: Locked", screen);
            Assert.Contains("BuyMotorButton/costLabel: 800", screen);
            Assert.Contains("PromoTips/TipsLabel: Car promotion", screen);

            // Buying sets GameData.isPlayAnimation until the dialog closes; 1000 less 800 leaves
            // 200 and the lock is gone.
            Assert.Contains("dialog: BuySuccess", game.Do("click BuyMotorButton"));
            Assert.True(GameData.isPlayAnimation);
            screen = game.Do("wait 1", "key Escape");
            Assert.Contains("menu: MOTOR_VIEW", screen);
            Assert.Contains("dialog: None", screen);
            Assert.False(GameData.isPlayAnimation);
            screen = game.Do("click BackButton", "wait 1");
            Assert.Contains("GoldLabel: 200", screen);
            Assert.DoesNotContain("LockIcon", screen);

            // After a restart the garage still shows the bought bike and 200 gold, with start and
            // upgrade buttons in place of a price.
            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click GarageButton", "wait 1");
            Assert.Contains("TopMotorInfo/nameLabel: D-grade Lifan Fire blade", screen);
            Assert.Contains("GoldLabel: 200", screen);
            Assert.DoesNotContain("LockIcon", screen);
            Assert.Contains(" StartButton", screen);
            Assert.Contains(" UpdateMotorButton", screen);
        }
    }

    [Fact]
    public void SwipesWrapAroundAndATapOpensTheFullView()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 0);
            // A swipe of +100 from the first bike wraps to the last, Point14; -100 wraps back to
            // Point0, saved as MotorShowIndex 0.
            string screen = game.Do("click GarageButton", "swipe MotorView 100");
            Assert.Contains("Point14/Dot", screen);
            Assert.Contains("TopMotorInfo/nameLabel: R-level Lotus", screen);
            // A bike won in the lottery: the lottery button, and the upgrade button greyed.
            Assert.Contains(" LotteryButton", screen);
            Assert.False(Driver.Find("UpdateMotorButton").GetComponent<UIButton>().isEnabled);
            Assert.Contains("Point0/Dot", game.Do("swipe MotorView -100"));
            Assert.Equal(0, CommonUtil.GetDataInt("MotorShowIndex", -1));

            // Tapping the bike opens the full view and stops the frame's rotation; Back returns to
            // the garage and starts it again.
            Assert.Contains("menu: MOTOR_VIEW", game.Do("click MotorView"));
            Assert.False(MotorShowController.instance.planeFrame.GetComponent<RotationAnimation>().enabled);
            Assert.Contains("menu: GARAGE", game.Do("click BackButton"));
            Assert.True(MotorShowController.instance.planeFrame.GetComponent<RotationAnimation>().enabled);
        }
    }

    [Fact]
    public void TooLittleGoldOpensGoldDeficiencyAndChargesNothing()
    {
        using (Play game = new Play())
        {
            Guest(game, 500, 0);
            // 500 against the price of 800 leaves 300 short; the gold and the lock stay as they
            // were.
            string screen = game.Do("click GarageButton", "swipe MotorView -100", "click BuyMotorButton");
            Assert.Contains("dialog: GoldDeficiency", screen);
            Assert.Equal(300, UI.GoldDeficiencyDialog.ShortGold);
            Assert.Contains("GoldLabel: 500", screen);
            Assert.True(GameData.motorDatas[1].isLock);
            Assert.Equal(500, CommonUtil.GetDataInt("GoldCount", 0));
        }
    }

    [Fact]
    public void HiringALockedBikeChargesItsHireAndShowsStart()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 0);
            // Hiring takes 120 of the 1000 and leaves the bike locked; the hire is counted in
            // Motor1HiredTimes, flagged by Motor1Hired, and Start shows beside the buy button.
            string screen = game.Do("click GarageButton", "swipe MotorView -100", "click HireMotorButton", "wait 1");
            Assert.Contains("GoldLabel: 880", screen);
            Assert.Contains(" OtherBuyMotorButton", screen);
            Assert.Contains(" StartButton", screen);
            Assert.DoesNotContain(" HireMotorButton", screen);
            Assert.True(GameData.motorDatas[1].isLock);
            Assert.Equal(1, CommonUtil.GetDataInt("Motor1HiredTimes", 0));
            Assert.True(CommonUtil.GetDataBool("Motor1Hired", false));
        }
    }

    [Fact]
    public void J13_UpgradeOnePartShowsItsNewGradeAndValues()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 0);
            // The first engine level costs 100 and lifts speed from 100 to 108; the next will cost
            // 200 and give 116.
            string screen = game.Do("click GarageButton", "click UpdateMotorButton");
            Assert.Contains("menu: MOTOR_UPDATE", screen);
            Assert.Contains("EngineRow/Name: Speed", screen);
            Assert.Contains("EngineRow/Before: 100", screen);
            Assert.Contains("EngineRow/After: 108", screen);
            Assert.Contains("NitrogenRow/Before: 30%", screen);
            Assert.Contains("EngineUp/Cost: 100", screen);
            Assert.DoesNotContain("EngineRow/Pip1", screen);
            Assert.Contains(" AllUpdateMotorButton", screen);

            screen = game.Do("click EngineUp", "wait 1");
            Assert.Contains("GoldLabel: 900", screen);
            Assert.Contains("EngineRow/Before: 108", screen);
            Assert.Contains("EngineRow/After: 116", screen);
            Assert.Contains("EngineRow/Pip1", screen);
            Assert.Contains("EngineUp/Cost: 200", screen);
            // The level is saved per bike and part as Motor0Unit0 and counted towards the upgrade
            // mission.
            Assert.Equal(1, CommonUtil.GetDataInt("Motor0Unit0", 0));
            Assert.Equal(1, UserAllInfo.allInfo.missionCount.updateMotorCount);
        }
    }

    [Fact]
    public void FullUpgradeChargesDiamondsAndMaxesEveryPart()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 30);
            // The full upgrade takes 10 of the 30 diamonds and raises every part to 5: speed
            // reaches 140, that is 100 plus five steps of 8, and rows show MAX in place of their
            // buttons.
            string screen = game.Do("click GarageButton", "click UpdateMotorButton", "click AllUpdateMotorButton", "wait 1");
            Assert.Contains("DiamondLabel: 20", screen);
            Assert.Contains(" UpdateMaxMotorButton", screen);
            Assert.DoesNotContain(" AllUpdateMotorButton", screen);
            Assert.DoesNotContain(" TireUp", screen);
            Assert.Contains("TireRow/MaxTag: MAX", screen);
            Assert.Contains("EngineRow/Before: 140", screen);
            Assert.Equal(5, CommonUtil.GetDataInt("Motor0Unit3", 0));
            Assert.Equal(20, CommonUtil.GetDataInt("DiamondCount", 0));
        }
    }

    [Fact]
    public void TheUpgradeTipHidesForGood()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 0);
            Assert.Contains("UpdateTip/TipLabel", game.Do("click GarageButton"));
            // Hiding the tip saves isUpdateTipSee as false, so it stays hidden.
            Assert.DoesNotContain("UpdateTip/TipLabel", game.Do("click UpdateTipNoSee"));
            Assert.False(CommonUtil.GetDataBool("isUpdateTipSee", true));
        }
    }

    [Fact]
    public void J14_BuyAndSelectAWeaponThatStaysSelected()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 0);
            string screen = game.Do("click WeaponButton");
            Assert.Contains("menu: WEAPON", screen);
            Assert.Contains("Weapon0/Selected: Selected", screen);
            Assert.Contains("Weapon0/countLabel: Infinite", screen);
            Assert.Contains("BuyWeapon1/Cost: 300", screen);

            // Tapping an unowned weapon buys it for 300 (1000 to 700) and selects it in place of
            // Weapon0; the choice survives a restart, and Weapon0 can be chosen again.
            screen = game.Do("click Weapon1", "wait 1");
            Assert.Contains("GoldLabel: 700", screen);
            Assert.Contains("Weapon1/countLabel: 1", screen);
            Assert.Contains("Weapon1/Selected: Selected", screen);
            Assert.DoesNotContain("Weapon0/Selected", screen);

            game.Restart();
            game.Guest();
            Assert.Contains("Weapon1/Selected: Selected", game.Do("key Escape", "click WeaponButton"));
            Assert.Contains("Weapon0/Selected", game.Do("click Weapon0"));
        }
    }

    [Fact]
    public void ALotteryWeaponOpensTheLotteryOnItsDiamondTab()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 0);
            // Weapon2 is not sold for gold: tapping it opens the lottery on its diamond tab.
            string screen = game.Do("click WeaponButton", "click Weapon2");
            Assert.Contains("menu: LOTTERY", screen);
            Assert.Contains("DiamondTab: on", screen);
            Assert.Contains("GoldTab: off", screen);
        }
    }

    [Fact]
    public void ADiamondWeaponShortOfDiamondsOpensDiamondDeficiency()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 5);
            // Five diamonds are not enough for Weapon3: nothing is bought and Weapon0 stays
            // selected.
            string screen = game.Do("click WeaponButton", "click BuyWeapon3");
            Assert.Contains("dialog: DiamondDeficiency", screen);
            Assert.Equal(0, GameData.weaponDatas[3].weaponCount);
            Assert.Contains("Weapon0/Selected", screen);
        }
    }

    /// <summary> From MAIN: the first level, its Start to the garage, then Start to the props. </summary>
    static string ToProps(Play game)
    {
        return game.Do("click NormalModeButton", "click Level1_1", "click StartButton", "click StartButton");
    }

    [Fact]
    public void J15_TakeAFreePropThenBuyIt()
    {
        using (Play game = new Play())
        {
            Guest(game, 250, 0);
            string screen = ToProps(game);
            Assert.Contains("menu: PROP", screen);
            // The first prop is free once: taking it gives one and turns the label to Buy without
            // charging; the next costs 200 (250 to 50), and with 50 left a third opens
            // GoldDeficiency, keeping the count at 2.
            Assert.Contains("BuyProp1/Label: Free", screen);
            Assert.Contains("Prop1/descriptionLabel: Start the sprint 3 seconds", screen);

            screen = game.Do("click BuyProp1");
            Assert.Contains("Prop1Stock/Count: 1", screen);
            Assert.Contains("BuyProp1/Label: Buy", screen);
            Assert.Contains("GoldLabel: 250", screen);

            screen = game.Do("click BuyProp1", "wait 1");
            Assert.Contains("GoldLabel: 50", screen);
            Assert.Equal(2, CommonUtil.GetDataInt("Prop1Count", 0));

            // Props check the balance themselves.
            Assert.Contains("dialog: GoldDeficiency", game.Do("click BuyProp1"));
            Assert.Equal(2, GameData.propDatas[1].propCount);
        }
    }

    [Fact]
    public void TheRandomPropIsDrawnAtOnceAndKeptForTheNextRace()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 0);
            ToProps(game);
            Assert.DoesNotContain("RandomProp/Info", game.Do("screen"));
            // Drawing the random prop picks one of indexes 0 to 5 at once, saves it, points
            // GameData.randomProp at that entry and ends Prop0's free state.
            string screen = game.Do("click BuyProp0");
            int drawn = CommonUtil.GetDataInt("RandomPropIndex", -1);
            Assert.InRange(drawn, 0, 5);
            Assert.Same(RandomProp.instance.randomPropInfos[drawn], GameData.randomProp);
            string info = RandomProp.instance.infoLabel.text;
            Assert.NotEmpty(info);
            Assert.Contains("RandomProp/Info: " + info, screen);
            Assert.False(GameData.propDatas[0].isFree);

            // After a restart the prop menu shows the same drawn text, so the draw is kept for the
            // next race.
            game.Restart();
            game.Guest();
            game.Do("key Escape");
            Assert.Contains("RandomProp/Info: " + info + "\n", ToProps(game));
        }
    }

    [Fact]
    public void TheDrawnWeaponIsRacedAndASpentWeaponGivesWayToTheBoots()
    {
        using (Play game = new Play())
        {
            Guest(game, 300, 0);
            // Raced before the Weapon page is opened, the permanent Boots are not spent and stay chosen.
            ToProps(game);
            game.Do("click StartButton", "wait 7");
            Assert.Equal(0, CommonUtil.GetDataInt("Weapon0Count", -1));
            Assert.Equal(0, CommonUtil.GetDataInt("WeaponShowIndex", -1));
            game.Restart();
            game.Guest();
            // Buying Weapon1 with the 300 gold selects it for the next race.
            game.Do("key Escape", "click WeaponButton", "click Weapon1", "key Escape");
            ToProps(game);
            // This draw is the Cactus: it fills the nitrogen by itself, and the owned Bat is kept.
            Random.InitState(6);
            Assert.Contains("RandomProp/Info: Free to use<Cactus>", game.Do("click BuyProp0"));
            // Pressing nitrogen right after the start shows the bike's full nitrogen speed, while
            // Weapon1 still counts 1.
            string screen = game.Do("click StartButton", "wait 14", "click NitrogenButton");
            Assert.Contains("speedLabel: " + (int)GameData.selectedMotor.CurrentNitrogenValue, screen);
            Assert.Equal(1, CommonUtil.GetDataInt("Weapon1Count", -1));
            // The first restart spends the Bat, the second rides the Boots.
            game.Do("click PauseButton", "click RestartButton", "wait 7", "click PauseButton", "click RestartButton", "wait 7");
            // After the two restarts the Bat's count is 0 and the saved weapon index is back to 0.
            Assert.Equal(0, CommonUtil.GetDataInt("Weapon1Count", -1));
            Assert.Equal(0, CommonUtil.GetDataInt("WeaponShowIndex", -1));
        }
    }

    [Fact]
    public void AHireIsSpentByARaceAndThenRunsOut()
    {
        using (Play game = new Play())
        {
            Guest(game, 1000, 0);
            // Hires the second bike for the first level; the race start spends the hire, clearing
            // both saved values.
            game.Do("click NormalModeButton", "click Level1_1", "click StartButton", "swipe MotorView -100", "click HireMotorButton", "click StartButton", "click StartButton", "wait 7");
            Assert.Equal(1, GameData.selectedMotor.motorIndex);
            Assert.Equal(0, CommonUtil.GetDataInt("Motor1HiredTimes", -1));
            Assert.False(CommonUtil.GetDataBool("Motor1Hired", true));
            // After a win the next level's garage shows the bike locked again, offering Hire and
            // no Start.
            game.Win();
            string screen = game.Do("click NextLevelButton", "click StartButton", "wait 1");
            Assert.Contains("TopMotorInfo/nameLabel: D-grade Lifan Fire blade", screen);
            Assert.Contains(" HireMotorButton", screen);
            Assert.DoesNotContain(" StartButton", screen);
        }
    }

    [Fact]
    public void OneOwnedPropOfEachTypeIsSpentAtTheStartAndTheRandomPropOnce()
    {
        using (Play game = new Play())
        {
            Guest(game, 0, 0);
            ToProps(game);
            // Takes the free start sprint and the free Prop5 before the seeded draw.
            game.Do("click BuyProp1", "click BuyProp5");
            // This draw is the random performance boost (10 %): the owned one is kept.
            Random.InitState(13);
            Assert.Contains("RandomProp/Info: Promoting all attributes 10%", game.Do("click BuyProp0"));
            // The owned start sprint drives at nitrogen speed for 3 s.
            string screen = game.Do("click StartButton", "wait 7");
            // Right after the start the sprint gives nitrogen speed; a second later the boost
            // alone gives 110, 10 % over the speed of 100.
            Assert.Contains("speedLabel: " + (int)GameData.selectedMotor.CurrentNitrogenValue, screen);
            Assert.Contains("speedLabel: 110", game.Do("wait 1"));
            // Only the sprint is spent among owned props, the random prop's saved index is cleared
            // to -1, and the owned boost is kept.
            Assert.Equal(0, CommonUtil.GetDataInt("Prop1Count", -1));
            Assert.Equal(1, CommonUtil.GetDataInt("Prop5Count", -1));
            Assert.Equal(-1, CommonUtil.GetDataInt("RandomPropIndex", 0));
            // A restart has no random prop left: the owned boost is spent.
            Assert.Contains("speedLabel: 110", game.Do("click PauseButton", "click RestartButton", "wait 7"));
            Assert.Equal(0, CommonUtil.GetDataInt("Prop5Count", -1));
        }
    }
}
