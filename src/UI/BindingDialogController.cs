/*
 * Handles the bind-account panel. Binding checks the email and a password of 6 to 15 characters
 * typed twice, shows the first failing check in TipsLabel, and otherwise sends the email and the
 * hashed password. The shared isRequseting flag on AccountLoginController is set for the request
 * and cleared whatever the result.
 */
using UnityEngine;
using Client;
using System;

namespace UI
{
    public class BindingDialogController : MonoBehaviour
    {
        public UIInput Account;
        public UIInput Password;
        public UIInput ConfirmPassword;
        public UILabel TipsLabel;

        public static string en_bindTip = "In order to secure your data, please binding accounts!";
        public static string en_emptyTip = "Email and password can't empty.";
        public static string en_invalidAccount = "Error email format.";
        public static string en_passwordLength = "Password Length is invalid";
        public static string en_passwordDiff = "Twice password is different.";
        public static string en_bindingTip = "Binding...";
        public static string en_hasBeenRegistered = "The E-mail account has been registered.";

        void OnEnable()
        {
            TipsLabel.text = en_bindTip;
        }

        // 绑定账号
        public void Binding()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value) || UIInfo.IsStringEmpty(ConfirmPassword.value))
            {
                TipsLabel.text = en_emptyTip;
            }
            else if (!UIInfo.CheckEmail(Account.value))
            {
                TipsLabel.text = en_invalidAccount;
            }
            else if (Password.value.Length < 6 || Password.value.Length > 15)
            {
                TipsLabel.text = en_passwordLength;
            }
            else if (!Password.value.Equals(ConfirmPassword.value))
            {
                TipsLabel.text = en_passwordDiff;
            }
            else
            {
                TipsLabel.text = en_bindingTip;
                AccountLoginController.instance.isRequseting = true;
                // The password is sent as StringEncryption.GetMd5_16 output, not as typed.
                Interface.BindingAccount(Account.value, StringEncryption.GetMd5_16(Password.value), (int code) =>
                {
                    // Code -1 shows the first-enter tip. Code 10000 saves the login info and opens
                    // the success dialog. Code 10003 shows the already-registered text, and other
                    // codes leave the binding tip shown.
                    switch (code)
                    {
                        case -1:
                            AccountLoginController.instance.ShowFirstEnterGameTip();
                            break;
                        case 10000:
                            AccountLoginController.instance.SetLoginInfo();
                            AccountLoginController.instance.ShowBindingSuccessDialog();
                            break;
                        case 10003:
                            TipsLabel.text = en_hasBeenRegistered;
                            break;
                    }
                    AccountLoginController.instance.isRequseting = false;
                });
            }
        }
    }
}
