/*
 * Drives the whole game through a Play session and checks the start-up path: a new guest login
 * lands on MAIN with a filled save, local prefs and the server save are reconciled, encrypted
 * prefs hide keys and values, and menus, dialogs and options behave. Each test owns one Play in a
 * using block. Do runs commands and returns the screen as text with lines such as "menu: MAIN" and
 * "dialog: None". Restart starts the game again, and the tests expect it to keep what was stored.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerReachesMainWithTopBarMusicAndOneDialog()
    {
        using (Play game = new Play())
        {
            // Before any login the first screen offers quick login; Guest then logs in as a new
            // guest and returns the screen it lands on.
            Assert.Contains("QuickLoginButton", game.Do("screen"));
            string screen = game.Guest();
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("dialog: GuideTip", screen);
            Assert.Contains("GoldLabel: 0", screen);
            Assert.Contains("DiamondLabel: 0", screen);
            Assert.Contains("StarLabel: 0", screen);
            // A new guest gets the guide tip as the only open dialog, with all three balances at 0
            // and the menu music already playing.
            Assert.True(SoundManager.instance.MenuBackGroundMusic.isPlaying);
            Assert.Equal(1, DialogRootController.instance.CurrentDialogLength());
        }
    }

    [Fact]
    public void LoginFillsEverySaveEntryAndBothBalancesAgree()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The counts below are the size of a freshly filled save; every motor has 4 units and
            // every level of every season has 2 tasks.
            UserAllDatas save = UserAllInfo.allInfo;
            Assert.Equal(15, save.motorDatas.Count);
            Assert.All(save.motorDatas.Values, m => Assert.Equal(4, m.motorUnits.Count));
            Assert.Equal(4, save.weaponDatas.Count);
            Assert.Equal(8, save.propDatas.Count);
            Assert.Equal(10, save.seasonDatas.Count);
            Assert.All(save.seasonDatas.Values, s => Assert.All(s.levelDatas.Values, l => Assert.Equal(2, l.tasks.Count)));
            Assert.Equal(10, save.missionDatas.Count);
            // A new guest holds 0 gold and 0 diamonds, so getting the prefs defaults 500 and 20
            // back would mean the prefs copy was never written, and these checks would fail.
            Assert.Equal(save.gold, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(save.diamond, CommonUtil.GetDataInt("DiamondCount", 20));
        }
    }

    [Fact]
    public void TheServersSaveWinsOverTheLocalOneAtTheNextLogin()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The posted save sets a0 to 1234 and a1 to 56, which the asserts below read as gold
            // and diamonds; nothing changes locally until the Restart and the next login.
            Play.PostSave("{\"a0\":1234,\"a1\":56}");
            game.Restart();
            string screen = game.Guest();
            Assert.Contains("GoldLabel: 1234", screen);
            Assert.Contains("DiamondLabel: 56", screen);
            // The server's gold is also written back into the prefs, not only shown on screen.
            Assert.Equal(1234, CommonUtil.GetDataInt("GoldCount", 500));
        }
    }

    [Fact]
    public void OfflineAnAccountPlaysOnTheLocalSaveAndPostsItOnceOnline()
    {
        using (Play game = new Play())
        {
            // Registering an account rather than playing as a guest turns on auto login, so the
            // later restarts reach MAIN without any login command.
            game.Do("click RegistButton", "type RegistAccount rider@example.com", "type RegistPassword secret1",
                "type RegistConfirmPassword secret1", "click RegistOKButton", "click RegistSuccessOKButton", "wait 2");
            Assert.True(GameData.isAutoLogin);
            // With no network the restart still reaches MAIN from the local save and flags that
            // save as waiting to be posted.
            Application.internetReachability = NetworkReachability.NotReachable;
            game.Restart();
            Assert.Contains("menu: MAIN", game.Do("wait 2"));
            Assert.True(GameData.IsNeedPost);
            // Once the network is reachable again, a restart posts the waiting save and clears the
            // flag both in memory and in prefs; the default true makes a missing key fail the last
            // check.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            game.Restart();
            Assert.Contains("menu: MAIN", game.Do("wait 2"));
            Assert.False(GameData.IsNeedPost);
            Assert.False(CommonUtil.GetDataBool(GameData.IS_NEED_POST, true));
        }
    }

    [Fact]
    public void EncryptedPrefsHideKeyAndValueAndSurviveARestart()
    {
        using (Play game = new Play())
        {
            // The true argument stores the value encrypted under the 16-character MD5 of the key,
            // so neither the plain key nor the digits 777 appear in what is stored.
            CommonUtil.SetDataInt("GoldCount", 777, true);
            string raw = PlayerPrefs.GetString(StringEncryption.GetMd5_16("GoldCount"), null);
            Assert.False(string.IsNullOrEmpty(raw));
            Assert.DoesNotContain("777", raw);
            Assert.False(PlayerPrefs.HasKey("GoldCount"));
            // Reassigning the prefs folder makes the read go through the stored data again, as
            // after a restart; an absent key yields the given default, here 500.
            PlayerPrefs.Folder = game.Prefs;
            Assert.Equal(777, CommonUtil.GetDataInt("GoldCount", 500));
            Assert.Equal(500, CommonUtil.GetDataInt("NoSuchKey", 500));
        }
    }

    [Fact]
    public void MenusAndDialogsFollowTheirStacksBackAndEscape()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // A dialog takes the clicks: the menu underneath does not answer until it is closed.
            Assert.Contains("menu: MAIN", game.Do("click OptionButton"));
            // Escape closes the top dialog first; with no dialog left, MAIN shows its user info
            // again.
            string screen = game.Do("key Escape");
            Assert.Contains("dialog: None", screen);
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("UserInfo/Nickname", screen);

            // Opening OPTION hides MAIN's user info and shows a BackButton; Escape and BackButton
            // each go back one step on the menu stack.
            screen = game.Do("click OptionButton");
            Assert.Contains("menu: OPTION", screen);
            Assert.Contains(" BackButton", screen);
            Assert.DoesNotContain("UserInfo/Nickname", screen);
            Assert.Contains("menu: MAIN", game.Do("key Escape"));
            Assert.Contains("menu: GARAGE", game.Do("click GarageButton"));
            Assert.Contains("menu: MAIN", game.Do("click BackButton"));
            Assert.False(Application.isQuitting);

            // Escape on MAIN offers the gift pack of show point 5; closing it quits.
            Assert.Contains("dialog: DynamicSpree", game.Do("key Escape"));
            Assert.False(Application.isQuitting);
            game.Do("key Escape");
            // The second Escape closes the gift pack dialog, and only then does the application
            // quit.
            Assert.True(Application.isQuitting);
        }
    }

    [Fact]
    public void OptionsAreSavedAndReadBackAfterARestart()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // Each toggle click turns its option off, and dragging the sensitivity knob by 1
            // across sets it to the 25% checked below; turning music off stops the menu music at
            // once.
            game.Do("key Escape", "click OptionButton", "click MusicToggleButton", "click EffectToggleButton", "click ShockToggleButton",
                "click ModeToggleButton", "click AutoAttackToggleButton", "drag SensitivityTurnButton 1 0");
            Assert.False(SoundManager.instance.MenuBackGroundMusic.isPlaying);
            // After a restart every option is read back from storage: the labels, the GameData
            // flags and the music all stay off.
            game.Restart();
            game.Guest();
            string screen = game.Do("key Escape", "click OptionButton");
            foreach (string toggle in new[] { "Music", "Effect", "Shock", "Mode", "AutoAttack" })
            {
                Assert.Contains(toggle + "ToggleButton: off", screen);
            }
            Assert.Contains("SensitivityTurnButton/label: 25%", screen);
            Assert.True(GameData.isMusicPaused && GameData.isEffectPaused && !GameData.isShockOpened && !GameData.isButtonMode && !GameData.isAutoAttack);
            Assert.False(SoundManager.instance.MenuBackGroundMusic.isPlaying);
        }
    }
}
