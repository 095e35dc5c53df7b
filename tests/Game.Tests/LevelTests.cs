/*
 * Checks how normal-mode levels and seasons open (by diamonds, by stars and by buying a season)
 * through the LEVEL and LEVEL_INFO menus. ServerSave posts a save and restarts the game on it, so
 * each test can begin from a chosen diamond balance or star record. Every unlock is checked on
 * screen and in the stored lock flags, and checked again after a restart to show that it persists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary> The player's save on the server changes (as from another device), then the game starts again on it. </summary>
    static void ServerSave(Play game, string save)
    {
        // The save is posted before the restart, so the fresh Guest login reads the new values
        // rather than the old ones.
        Play.PostSave(save);
        game.Restart();
        game.Guest();
    }

    [Fact]
    public void BrowseSeasonsOpenALevelAndUnlockItWithDiamonds()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The 85 left later, after a 15 cost, shows that a1 set to 100 is the diamond balance
            // the unlocks draw on.
            ServerSave(game, "{\"a1\":100}");
            string screen = game.Do("key Escape", "click NormalModeButton");
            Assert.Contains("menu: LEVEL", screen);
            Assert.Contains("SeasonName: Season 1: Rookie", screen);
            // The first season has no PreSeasonButton, since there is no season before it.
            Assert.DoesNotContain("PreSeasonButton", screen);
            // A swipe of more than half a page centres the next one.
            screen = game.Do("swipe SeasonPanel -600");
            Assert.Contains("SeasonName: Season 2: Street", screen);
            // Season 2 is locked and shows a 30-diamond unlock; PreSeasonButton then goes back to
            // Season 1 to open its second level.
            Assert.Contains("LockInfo/BuyTip", screen);
            Assert.Contains("UnLockSeasonButton/Cost: 30", screen);
            screen = game.Do("click PreSeasonButton", "click Level1_2");
            Assert.Contains("menu: LEVEL_INFO", screen);
            Assert.Contains("LevelName: City Rookie", screen);
            Assert.Contains("Rivals", screen);
            Assert.Contains("Task2/Text: [A3A3A3]Limited time[-][00FF00]01:30.000[-]", screen);
            Assert.Contains("LockTag: Locked", screen);
            // Level1_2 asks for 2 stars or 15 diamonds, and with neither given it offers no
            // StartButton.
            Assert.Contains("UnLockLevelButton/NeedStars: 2", screen);
            Assert.Contains("UnLockLevelButton/Cost: 15", screen);
            Assert.DoesNotContain("StartButton", screen);

            // The lock opens when the 1 s animation ends.
            Assert.DoesNotContain("StartButton", game.Do("click UnLockLevelButton"));
            screen = game.Do("wait 1");
            Assert.Contains("StartButton", screen);
            // 100 diamonds less the 15 cost leaves 85, both on the label and stored as
            // DiamondCount, and Season0Level1Lock turns false; its default of true makes a missing
            // key fail.
            Assert.Contains("DiamondLabel: 85", screen);
            Assert.DoesNotContain("LockTag", screen);
            Assert.Equal(85, CommonUtil.GetDataInt("DiamondCount", 0));
            Assert.False(CommonUtil.GetDataBool("Season0Level1Lock", true));

            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click NormalModeButton");
            // After the restart the opened level is marked New and no longer shows a star
            // requirement.
            Assert.Contains("Level1_2/New: New", screen);
            Assert.DoesNotContain("Need [FFF000]2[-]", screen);
            screen = game.Do("click Level1_2");
            Assert.Contains("StartButton", screen);
            Assert.Contains("DiamondLabel: 85", screen);
            Assert.Contains("menu: GARAGE", game.Do("click StartButton"));
        }
    }

    [Fact]
    public void StarsOpenLevelsByThemselvesWithoutCost()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // This save keeps 5 diamonds and adds a level record, and the level menu then shows 3
            // stars.
            ServerSave(game, "{\"a1\":5,\"a20\":{\"0\":{\"a22\":{\"0\":{\"a23\":1}}}}}");
            string screen = game.Do("key Escape", "click NormalModeButton");
            Assert.Contains("StarLabel: 3", screen);
            Assert.Contains("Level1_2/New: New", screen);
            // With 3 stars Level1_2 opens on its own and the next level asks for 4; diamonds stay
            // at 5, so the star unlock cost nothing.
            Assert.Contains("Need [FFF000]4[-]", screen);
            Assert.Contains("DiamondLabel: 5", screen);
            Assert.False(CommonUtil.GetDataBool("Season0Level1Lock", true));
            // This check defaults to false, so only a stored true lock passes.
            Assert.True(CommonUtil.GetDataBool("Season0Level2Lock", false));
            Assert.Contains("RecordInfo/LevelOther", game.Do("click Level1_1"));
        }
    }

    [Fact]
    public void ALockedSeasonTakesNoLevelClicksUntilItIsBoughtAndItsPageComesBack()
    {
        using (Play game = new Play())
        {
            game.Guest();
            ServerSave(game, "{\"a1\":100}");
            // Clicking a level of the locked Season 2 leaves the LEVEL menu as it was, and no
            // LEVEL_INFO opens.
            string screen = game.Do("key Escape", "click NormalModeButton", "click NextSeasonButton", "click Level2_1");
            Assert.Contains("menu: LEVEL", screen);
            Assert.DoesNotContain("LEVEL_INFO", screen);
            // Only the season after the last open one offers its unlock; the next one asks for that first.
            Assert.Contains("LockInfo/NoBuyTip: Unlock the previous season first", screen);
            // Exactly one UnLockSeasonButton cost appears in the dump, on Season 2, while the
            // season after it shows the no-buy tip.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "UnLockSeasonButton/Cost"));

            // Buying the season takes 30 of the 100 diamonds and leaves 70; the 1.5 second wait
            // lets the unlock finish before the checks.
            screen = game.Do("click UnLockSeasonButton", "wait 1.5");
            Assert.Contains("DiamondLabel: 70", screen);
            Assert.False(CommonUtil.GetDataBool("Season1Lock", true));
            Assert.Contains("Level2_1/New: New", screen);
            Assert.Contains("menu: LEVEL_INFO", game.Do("click Level2_1"));

            game.Restart();
            game.Guest();
            screen = game.Do("key Escape", "click NormalModeButton");
            // After the restart the level page opens on Season 2 and its first level can be
            // started.
            Assert.Contains("SeasonName: Season 2: Street", screen);
            Assert.Contains("StartButton", game.Do("click Level2_1"));
        }
    }

    [Fact]
    public void TooFewDiamondsLeaveTheLevelLockedAndTheBalanceAlone()
    {
        using (Play game = new Play())
        {
            game.Guest();
            string screen = game.Do("key Escape", "click NormalModeButton", "click Level1_2", "click UnLockLevelButton", "wait 1");
            // With 0 diamonds and a 15 cost, the deficiency dialog reports 15 short, and the
            // balance, the lock tag and the stored lock flag are all left unchanged.
            Assert.Equal(15, UI.DiamondDeficiencyDialog.ShortDiamond);
            Assert.Contains("DiamondLabel: 0", screen);
            Assert.Contains("LockTag: Locked", screen);
            Assert.DoesNotContain("StartButton", screen);
            Assert.True(CommonUtil.GetDataBool("Season0Level1Lock", false));
        }
    }
}
