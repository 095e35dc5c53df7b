/*
 * Handles the register panel. Regist validates the email and a password of 6 to 15 characters
 * typed twice, then sends the account with the hashed password. On success it saves the new
 * credentials and shows the success dialog. The shared isRequseting flag blocks repeated submits,
 * and Cancel, while the request is pending.
 */
using UnityEngine;
using Client;
using System;

namespace UI
{
    public class RegistDialogController : MonoBehaviour
    {
        public UIInput Account;
        public UIInput Password;
        public UIInput ConfirmPassword;
        public UILabel TipsLabel;
        private string tempAccout;
        private string tempPassword;

        void OnEnable()
        {
            TipsLabel.text = "请输入对应的账号信息！";
        }

        // 添加账号
        public void Regist()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value) || UIInfo.IsStringEmpty(ConfirmPassword.value))
            {
                TipsLabel.text = "邮箱账号或密码不能为空！";
            }
            else if (!UIInfo.CheckEmail(Account.value))
            {
                TipsLabel.text = "邮箱账号格式错误，请重新填写！";
            }
            else if (Password.value.Length < 6 || Password.value.Length > 15)
            {
                TipsLabel.text = "密码长度不符合要求！";
            }
            else if (!Password.value.Equals(ConfirmPassword.value))
            {
                TipsLabel.text = "两次输入的密码不相同，请重新输入！";
            }
            else
            {
                TipsLabel.text = "正在注册账号...";
                AccountLoginController.instance.isRequseting = true;
                tempAccout = Account.value;
                tempPassword = StringEncryption.GetMd5_16(Password.value);
                Interface.RegistAccount(tempAccout, tempPassword, (int code) =>
                {
                    switch (code)
                    {
                        case -1:
                            AccountLoginController.instance.ShowFirstEnterGameTip();
                            break;
                        case 10000:
                            GameData.isAutoLogin = true;
                            // Registering an account other than the saved one first wipes all
                            // PlayerPrefs. The wipe runs before SetLoginInfo, so the new
                            // credentials are written after it and survive.
                            if (!tempAccout.Equals(UserAllInfo.allInfo.account))
                            {
                                PlayerPrefs.DeleteAll();
                            }
                            UserAllInfo.allInfo.account = tempAccout;
                            UserAllInfo.allInfo.password = tempPassword;
                            AccountLoginController.instance.SetLoginInfo();
                            // No login starts here; the success dialog's Login button starts it.
                            AccountLoginController.instance.ShowRegistSuccessDialog();
                            break;
                        case 10003:
                            TipsLabel.text = "该邮箱账号已被注册，请重新输入！";
                            break;
                    }
                    AccountLoginController.instance.isRequseting = false;
                });
            }
        }

        public void Cancel()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            AccountLoginController.instance.ShowLoginDialog();
        }
    }
}
