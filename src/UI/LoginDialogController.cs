/*
 * Controls the login panel. OnEnable fills the fields from the saved account and chooses between
 * two button layouts. Login validates and sends the email and password, and QuicklyLogin logs in
 * with the device username. Both requests set the shared isRequseting flag and clear it in their
 * callback, and the other buttons do nothing while it is set. Successful logins continue to
 * ClientLogin.
 */
using UnityEngine;
using Client;
using System;

namespace UI
{
    public class LoginDialogController : MonoBehaviour
    {
        public GameObject goQuickLoginButton;
        public GameObject goLoginButton;
        public GameObject goOnlyLoginButton;
        public UIInput Account;
        public UIInput Password;
        public UILabel errorLabel;
        private string tempAccout;
        private string tempPassword;

        void OnEnable()
        {
            Account.value = UserAllInfo.allInfo.account;
            // The saved password is the value stored at the last login, normally a GetMd5_16 hash,
            // so the field is filled with that hash.
            Password.value = UserAllInfo.allInfo.password;
            errorLabel.text = string.Empty;
            // With a saved account only the single login button shows; otherwise the quick-login
            // and login buttons both show.
            if (!string.IsNullOrEmpty(UserAllInfo.allInfo.account))
            {
                goQuickLoginButton.SetActive(false);
                goLoginButton.SetActive(false);
                goOnlyLoginButton.SetActive(true);
            }
            else
            {
                goQuickLoginButton.SetActive(true);
                goLoginButton.SetActive(true);
                goOnlyLoginButton.SetActive(false);
            }
        }
        
        // 用户登录
        public void Login()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value))
            {
                errorLabel.text = "账号或密码不能为空！";
            }
            else if (!UIInfo.CheckEmail(Account.value))
            {
                errorLabel.text = "邮箱账号格式错误，请重新填写！";
            }
            else
            {
                errorLabel.text = "正在登陆...";
                AccountLoginController.instance.isRequseting = true;
                // Spaces are removed only after validation, so the checks ran on the raw text.
                tempAccout = Account.value.Replace(" ", string.Empty);
                // A password equal to the saved value is taken as already hashed and sent with
                // only its spaces removed; anything else is hashed. A prefilled, untouched field
                // sends the stored hash as is, while a newly typed password goes through
                // GetMd5_16.
                tempPassword = Password.value == UserAllInfo.allInfo.password ? Password.value.Replace(" ", string.Empty) : StringEncryption.GetMd5_16(Password.value.Replace(" ", string.Empty));
                Interface.LoginAccount(tempAccout, tempPassword, (int code) =>
                {
                    switch (code)
                    {
                        case -1:
                            AccountLoginController.instance.ShowFirstEnterGameTip();
                            break;
                        // In this call, code 10003 is the success path: the credentials are saved
                        // with auto-login on, then ClientLogin starts.
                        case 10003:
                            AccountLoginController.instance.SetAllDisable();
                            GameData.isAutoLogin = true;
                            UserAllInfo.allInfo.account = tempAccout;
                            UserAllInfo.allInfo.password = tempPassword;
                            AccountLoginController.instance.SetLoginInfo();
                            AccountLoginController.instance.SetAllDisable();
                            ClientLogin.instance.Login();
                            break;
                        case 10010:
                            errorLabel.text = "该邮箱未注册，请重新输入！";
                            break;
                        case 10011:
                            errorLabel.text = "密码错误，请重新输入！";
                            break;
                        case 10019:
                            AccountLoginController.instance.ShowBlockTip();
                            break;
                    }
                    AccountLoginController.instance.isRequseting = false;
                });
            }
        }

        // 快速登录
        public void QuicklyLogin()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            errorLabel.text = "正在登陆...";
            AccountLoginController.instance.isRequseting = true;
            // Only code 10019, or code -1 with no network, stops the login; every other code
            // continues to ClientLogin.
            Interface.QuickLoginAccount(UserAllInfo.allInfo.username, (int code) =>
            {
                switch (code)
                {
                    case -1:
                        if (!Interface.isNetworkConnected())
                        {
                            AccountLoginController.instance.ShowFirstEnterGameTip();
                        }
                        else
                        {
                            AccountLoginController.instance.SetAllDisable();
                            ClientLogin.instance.Login();
                        }
                        break;
                    case 10019:
                        AccountLoginController.instance.ShowBlockTip();
                        break;
                    default:
                        AccountLoginController.instance.SetAllDisable();
                        ClientLogin.instance.Login();
                        break;
                }
                AccountLoginController.instance.isRequseting = false;
            });
        }

        public void ShowRegist()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            AccountLoginController.instance.ShowRegistDialog();
        }

        public void ShowForgetPasswordDialog()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            AccountLoginController.instance.ShowForgetPasswordDialog();
        }
    }
}
