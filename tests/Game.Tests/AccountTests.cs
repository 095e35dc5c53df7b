using System.Linq;
using UnityEngine;
using Xunit;

/// <summary> Accounts, nickname, picture and rankings against the game-server stand-in (J21-J23). </summary>
public class AccountTests
{
    /// <summary> Fills in the open register dialog and sends it. </summary>
    static string Regist(Play game, string mail, string password, string confirm = null)
    {
        // A null confirm repeats the password, so only the mismatch check passes one; the dialog
        // must already be open, which lets validation tests call this again on the same dialog
        // after a refused attempt.
        return game.Do("type RegistAccount " + mail, "type RegistPassword " + password,
            "type RegistConfirmPassword " + (confirm ?? password), "click RegistOKButton");
    }

    static string Register(Play game, string mail, string password)
    {
        // Opens the register dialog from the login screen; the returned screen is the one after
        // RegistOKButton, so callers look in it for the success button or a tip.
        game.Do("click RegistButton");
        return Regist(game, mail, password);
    }

    static string Logout(Play game)
    {
        // Goes through user info and the logout confirmation, then returns the screen after a
        // one-second wait.
        return game.Do("click UserInfo", "click ShowLogoutButton", "click LogoutOKButton", "wait 1");
    }

    [Fact]
    public void RegisterLogOutThenLogInWithWrongThenRightPassword()
    {
        using (Play game = new Play())
        {
            // Registration success is seen as the success button; clicking it and waiting two
            // seconds reaches the main menu before the logout.
            Assert.Contains("RegistSuccessOKButton", Register(game, "rider@mail.com", "secret1"));
            Assert.Contains("menu: MAIN", game.Do("click RegistSuccessOKButton", "wait 2", "key Escape"));
            string screen = Logout(game);
            // After logout no menu is shown, only the plain login button is offered and the
            // account stays filled in; the true default makes the auto-login check fail unless
            // false was actually saved.
            Assert.Contains("menu: -", screen);
            Assert.Contains("OnlyLoginButton", screen);
            Assert.DoesNotContain("QuickLoginButton", screen);
            Assert.Contains("AccountLabel: rider@mail.com", screen);
            Assert.False(CommonUtil.GetDataBool("UserAllDataAutoLogin", true));

            // A wrong password gets an error and stays on the login screen; the right one reaches
            // the main menu, and the false default proves auto-login was saved as true again.
            Assert.Contains("ErrorLabel: 密码错误，请重新输入！", game.Do("type Password secret2", "click OnlyLoginButton"));
            Assert.Contains("menu: MAIN", game.Do("type Password secret1", "click OnlyLoginButton", "wait 2"));
            Assert.True(CommonUtil.GetDataBool("UserAllDataAutoLogin", false));

            // An account login is remembered: the next start logs straight in, and the server still knows the account.
            game.Restart();
            Assert.Contains("menu: MAIN", game.Do("screen"));
            Assert.Contains("rider@mail.com", CommonUtil.GetDataString("UserAllDataAccount", ""));
            game.CloseDialogs();
            // Logging out after the restart and in again with the same password shows the account
            // still holds on the server side.
            Logout(game);
            Assert.Contains("menu: MAIN", game.Do("type Password secret1", "click OnlyLoginButton", "wait 2"));
        }
    }

    [Fact]
    public void ForgotPasswordResetsWithTheMailedCodeAfterTheCountdown()
    {
        using (Play game = new Play())
        {
            Register(game, "rider@mail.com", "secret1");
            game.Do("click RegistSuccessOKButton", "wait 2", "key Escape");
            Logout(game);
            game.Do("click ForgetPasswordButton", "type ForgetAccount rider@mail.com", "type ForgetPassword newpassword12345", "type ForgetPasswordConfirm newpassword12345");
            // No code has been requested yet, so any typed code is refused as invalid.
            Assert.Contains("ForgetTips: 验证码无效，请重新获取！", game.Do("type Code 123456", "click ResetPasswordButton"));
            string screen = game.Do("click GetCodeButton");
            // Requesting a code starts a sixty-second countdown on the button, already at 59 when
            // the screen is read.
            Assert.Contains("ForgetTips: 验证码已发送至您的注册邮箱，有效期60秒！", screen);
            Assert.Contains("GetCodeButtonLabel: 59秒", screen);
            // The countdown keeps the button from asking again.
            string code = Driver.Server.LastCode("rider@mail.com");
            game.Do("click GetCodeButton");
            // An unchanged last code shows the click during the countdown sent no new one.
            Assert.Equal(code, Driver.Server.LastCode("rider@mail.com"));

            screen = game.Do("type Code 000000", "click ResetPasswordButton");
            // A wrong code gets a different tip from the missing one; after the full 60-second
            // wait the button label resets, and the mailed code is still accepted, resets the
            // password and logs in.
            Assert.Contains("ForgetTips: 验证码错误，请重新输入！", screen);
            Assert.Contains("GetCodeButtonLabel: 获取", game.Do("wait 60"));
            Assert.Contains("menu: MAIN", game.Do("type Code " + code, "click ResetPasswordButton", "wait 2"));
            // The saved password is the value GetMd5_16 gives for the new password, not the typed
            // text.
            Assert.Equal(StringEncryption.GetMd5_16("newpassword12345"), CommonUtil.GetDataString("UserAllDataPassword", ""));
            // A typed password of sixteen characters is hashed like any other.
            game.Do("key Escape");
            Logout(game);
            Assert.Contains("menu: MAIN", game.Do("type Password newpassword12345", "click OnlyLoginButton", "wait 2"));
        }
    }

    [Fact]
    public void GuestBindsAnAccountAndKeepsItsData()
    {
        using (Play game = new Play())
        {
            // Starts as a guest and sets a nickname, which must carry over into the bound account.
            game.Guest();
            game.Do("key Escape", "click UserInfo", "click EditNicknameButton", "type NickNameInput Guesty", "click NickNameOKButton", "key Escape");
            Logout(game);
            // Binding from the login screen turns the guest into a mail account; the kept nickname
            // and auto-login turned on show the guest's data moved to it.
            string screen = game.Do("click BindingButton", "type BindingAccount guest@mail.com", "type BindingPassword secret1",
                "type BindingConfirmPassword secret1", "click BindingOKButton");
            Assert.Contains("BindingSuccessOKButton", screen);
            screen = game.Do("click BindingSuccessOKButton", "wait 2");
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("UserInfo/Nickname: Guesty", screen);
            Assert.True(CommonUtil.GetDataBool("UserAllDataAutoLogin", false));

            // The mail is now taken, for binding and registering alike.
            game.Do("key Escape");
            Logout(game);
            screen = game.Do("click BindingButton", "type BindingAccount guest@mail.com", "type BindingPassword secret1",
                "type BindingConfirmPassword secret1", "click BindingOKButton");
            // The mail is refused a second time on both paths, and the binding and register
            // dialogs word their tips differently.
            Assert.Contains("BindingTips: The E-mail account has been registered.", screen);
            game.Do("click BindingCancelButton");
            Assert.Contains("RegistTips: 该邮箱账号已被注册，请重新输入！", Register(game, "guest@mail.com", "secret1"));
        }
    }

    [Fact]
    public void AccountFormsCheckMailAndPasswordBeforeAsking()
    {
        using (Play game = new Play())
        {
            // Five and sixteen characters are both refused for length, while the seven-character
            // secret1 used elsewhere is accepted; later calls reuse the dialog Register opened.
            Assert.Contains("RegistTips: 密码长度不符合要求！", Register(game, "rider@mail.com", "12345"));
            Assert.Contains("RegistTips: 密码长度不符合要求！", Regist(game, "rider@mail.com", "1234567890123456"));
            Assert.Contains("RegistTips: 两次输入的密码不相同，请重新输入！", Regist(game, "rider@mail.com", "secret1", "secret2"));
            // A mail with no @ part is refused by format.
            Assert.Contains("RegistTips: 邮箱账号格式错误，请重新填写！", Regist(game, "rider", "secret1"));
            game.Do("click RegistCancelButton", "click BindingButton", "type BindingAccount rider@mail.com", "type BindingPassword 12345",
                "type BindingConfirmPassword 12345");
            // Binding keeps its own length check, refusing five characters like registering does.
            Assert.Contains("BindingTips: Password Length is invalid", game.Do("click BindingOKButton"));
            // Login refuses empty fields, and an unregistered mail is refused both at login and
            // when asking for a reset code.
            Assert.Contains("ErrorLabel: 账号或密码不能为空！", game.Do("click BindingCancelButton", "click LoginButton"));
            Assert.Contains("ErrorLabel: 该邮箱未注册，请重新输入！", game.Do("type Account nobody@mail.com", "type Password secret1", "click LoginButton"));
            Assert.Contains("ForgetTips: 该邮箱账号未注册，请重新输入！", game.Do("click ForgetPasswordButton", "type ForgetAccount nobody@mail.com", "click GetCodeButton"));
        }
    }

    [Fact]
    public void BlockedAccountStopsAtTheBlockTipOnEveryLoginPath()
    {
        // The same tip is expected on all three paths: login by mail, a guest's quick login after
        // a restart, and the login made by itself at start.
        string blocked = "BlockTip/labTip: This account is blocked";
        using (Play game = new Play())
        {
            Register(game, "rider@mail.com", "secret1");
            game.Do("click RegistSuccessOKButton", "wait 2", "key Escape");
            Logout(game);
            // Blocked only after logout, so the next login is the one stopped.
            Driver.Server.Block("rider@mail.com");
            Assert.Contains(blocked, game.Do("click OnlyLoginButton"));
        }
        using (Play game = new Play())
        {
            game.Guest();
            // A guest is blocked by its server username, read from UserAllInfo.allInfo; after the
            // restart the quick login button is the path tried.
            Driver.Server.Block(UserAllInfo.allInfo.username);
            game.Restart();
            Assert.Contains(blocked, game.Do("click QuickLoginButton"));
        }
        using (Play game = new Play())
        {
            Register(game, "rider@mail.com", "secret1");
            // No Escape or logout here, so the login stays remembered and the restart logs in by
            // itself; the tip then shows with no menu behind it.
            game.Do("click RegistSuccessOKButton", "wait 2");
            Driver.Server.Block("rider@mail.com");
            game.Restart();
            string screen = game.Do("screen");
            Assert.Contains(blocked, screen);
            Assert.Contains("menu: -", screen);
        }
    }

    [Fact]
    public void FirstNicknameIsFreeTakenOneRefusedRenameCharged()
    {
        using (Play game = new Play())
        {
            game.Guest();
            // The first name is one the server already holds, so it is refused as existing.
            string screen = game.Do("key Escape", "click UserInfo", "click EditNicknameButton", "type NickNameInput Blaze", "click NickNameOKButton");
            Assert.Contains("NickNameError: Nickname is exists.", screen);
            // The space is dropped, so Rider One is shown and saved as RiderOne, and this first
            // accepted name costs nothing, the diamond label staying 0.
            screen = game.Do("type NickNameInput Rider One", "click NickNameOKButton", "key Escape");
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("UserInfo/Nickname: RiderOne", screen);
            Assert.Contains("DiamondLabel: 0", screen);
            Assert.Equal("RiderOne", CommonUtil.GetDataString("NickName", ""));

            // Gives 30 diamonds so the paid rename can go through: once a name is set, a change
            // asks for confirmation at a cost of 10, leaving 30 - 10 = 20 in the label, the saved
            // DiamondCount and UserAllInfo.allInfo.diamond alike.
            Interface.DiamondChange(30);
            screen = game.Do("click UserInfo", "click EditNicknameButton", "type NickNameInput Rider2", "click NickNameOKButton");
            Assert.Contains("dialog: ChangeNicknameConfirm", screen);
            Assert.Contains("RenameCost: 10", screen);
            screen = game.Do("click RenameOKButton", "key Escape");
            Assert.Contains("UserInfo/Nickname: Rider2", screen);
            Assert.Contains("DiamondLabel: 20", screen);
            Assert.Equal(20, CommonUtil.GetDataInt("DiamondCount", 0));
            Assert.Equal(20, UserAllInfo.allInfo.diamond);

            // After a restart and a new guest login the renamed name and the 20 diamonds come
            // back.
            game.Restart();
            screen = game.Guest();
            Assert.Contains("UserInfo/Nickname: Rider2", screen);
            Assert.Contains("DiamondLabel: 20", screen);
        }
    }

    [Fact]
    public void NicknameRulesLengthSameNameWordFilterAndRandomName()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.Do("key Escape", "click UserInfo", "click EditNicknameButton");
            // One character and nine characters both get this same error.
            string tooShort = "NickNameError: Error,please try again!\nTips：no more than 8 characters.";
            Assert.Contains(tooShort, game.Do("type NickNameInput A", "click NickNameOKButton"));
            Assert.Contains(tooShort, game.Do("type NickNameInput Ninechars", "click NickNameOKButton"));
            Assert.Contains("NickNameError: There are sensitive characters.", game.Do("type NickNameInput BigShiT", "click NickNameOKButton"));
            // None of the three refused names reached the saved NickName.
            Assert.Equal("", CommonUtil.GetDataString("NickName", ""));

            string screen = game.Do("click RandomNicknameButton");
            // The random name is read from the first screen line under NickNameInput/, taking the
            // text after ': '.
            string name = screen.Split('\n').First(l => l.StartsWith("NickNameInput/")).Split(": ")[1];
            // The random name is saved, then typed again so the next OK is refused as unchanged.
            game.Do("click NickNameOKButton", "click EditNicknameButton", "type NickNameInput " + name);
            Assert.Equal(name, CommonUtil.GetDataString("NickName", ""));
            Assert.Contains("NickNameError: Nickname don't change,please input different name!", game.Do("click NickNameOKButton"));
        }
    }

    [Fact]
    public void PictureChosenIsSavedAndShownAgain()
    {
        using (Play game = new Play())
        {
            game.Guest();
            string screen = game.Do("key Escape", "click UserInfo", "click EditPictureButton");
            // Head0 is selected by default; choosing Head3 moves the label, OK closes the dialog
            // and IconID saves 3, which the picture dialog shows again after a restart.
            Assert.Contains("SelectedLabel: Head0 selected", screen);
            screen = game.Do("click Head3");
            Assert.Contains("SelectedLabel: Head3 selected", screen);
            Assert.DoesNotContain("Head0 selected", screen);
            Assert.Contains("dialog: None", game.Do("click PictureOKButton"));
            Assert.Equal(3, CommonUtil.GetDataInt("IconID", 0));

            game.Restart();
            game.Guest();
            Assert.Contains("SelectedLabel: Head3 selected", game.Do("key Escape", "click UserInfo", "click EditPictureButton"));
        }
    }

    [Fact]
    public void RankingsListThePostedResult()
    {
        using (Play game = new Play())
        {
            game.Guest();
            game.Do("key Escape");
            // The 90.5 posted here comes back as 01:30.500 in the ranking, as 90.5 seconds is 1
            // minute 30.5 seconds.
            Interface.PostCompetitionInfo(false, 1, 90.5f, 2, 1);
            // The rank dialog opens on the recharge ranking, and the player's own row shows its
            // no-recharge label.
            string screen = game.Do("click RankButton");
            Assert.Contains("dialog: Rank", screen);
            Assert.Contains("RankTitle(Clone)/labTitle: Recharge ranking", screen);
            Assert.Contains("RankDiamondItem(Clone)/labNickname: Blaze\nRankDiamondItem(Clone)/labLevel: Lv.25\nRankDiamondItem(Clone)/labCount: 980", screen);
            Assert.Contains("SelfItem/labRank: 未充值", screen);

            // #2 picks the second RankTitle clone, the competition tab; the guest's posted time is
            // listed above the other entry and the recharge items are gone.
            screen = game.Do("click RankTitle(Clone)#2");
            Assert.Contains("RankCompItem(Clone)/labNickname: Visitor@def\nRankCompItem(Clone)/labMotor: " + CommonUtil.GetMotorNameByMotorId(2) + "\nRankCompItem(Clone)/labTime: 01:30.500", screen);
            Assert.True(screen.IndexOf("labNickname: Visitor@def") < screen.IndexOf("labNickname: Blaze"));
            Assert.Contains("SelfItem/labTime: 01:30.500", screen);
            Assert.DoesNotContain("RankDiamondItem", screen);

            // Reachability is a static setting, so finally puts it back even if the assertion
            // fails, keeping it from carrying into later tests.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                Assert.Contains("dialog: NoConnection", game.Do("key Escape", "click RankButton"));
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
    }
}
