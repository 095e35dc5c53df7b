/*
 * Drives the forgotten-password panel. GetVerificationCode validates the email and requests a
 * code, and on success runs UpdateCDCode once a second to count the button down from 60.
 * ResetPassword validates the inputs, sends the hashed new password with the code, and on success
 * saves the credentials and logs in. Both methods respect the shared isRequseting flag, and
 * getCodeCD blocks a second code request while one is pending.
 */
using UnityEngine;
using Client;
using System;
using UI;

namespace UI
{
    public class ForgetPasswordDialogController : MonoBehaviour
    {
        public UIInput Account;
        public UIInput Password;
        public UIInput PasswordConfirm;
        public UIInput Code;
        public UILabel Tips;
        public UIButton GetCodeButton;
        public UILabel GetCodeButtonLabel;
        /// <summary>
        /// True only while a code request waits for its callback; it is cleared for every result
        /// code.
        /// </summary>
        private bool getCodeCD = false;
        private string tempAccout;
        private string tempPassword;
        /// <summary>
        /// Seconds left on the button countdown; reset to 60 on each successful send.
        /// </summary>
        private int CDTime = 60;

        void OnEnable()
        {
            Tips.text = "点击“获取”将向您注册邮箱中发送验证码！";
        }
        
        // 获取验证码
        public void GetVerificationCode()
        {
            if (getCodeCD || AccountLoginController.instance.isRequseting)
            {
                return;
            }
            if (UIInfo.IsStringEmpty(Account.value))
            {
                Tips.text = "邮箱账号不能为空！";
            }
            else if (!UIInfo.CheckEmail(Account.value))
            {
                Tips.text = "邮箱账号格式错误，请重新输入！";
            }
            else
            {
                getCodeCD = true;
                Tips.text = "正在请求验证码...";
                Interface.GetVerificationCode(Account.value, (int code) =>
                {
                    switch (code)
                    {
                        case -1:
                            Tips.text = "发送失败，请检查网络是否正常！";
                            break;
                        case 10000:
                            Tips.text = "验证码已发送至您的注册邮箱，有效期60秒！";
                            CDTime = 60;
                            // The countdown starts only on success; after other codes the button
                            // stays enabled.
                            InvokeRepeating("UpdateCDCode", 0, 1.0f);
                            break;
                        case 10015:
                            Tips.text = "发送失败，请检查邮箱是否有效！";
                            break;
                        case 10017:
                            Tips.text = "该邮箱账号未注册，请重新输入！";
                            break;
                        case 10019:
                            AccountLoginController.instance.ShowBlockTip();
                            break;
                    }
                    getCodeCD = false;
                });
            }
        }

        /// <summary>
        /// The first call runs immediately, so the label shows 59 at once. After 60 calls CDTime
        /// reaches 0, the button is re-enabled, and the repeating invoke is cancelled.
        /// </summary>
        public void UpdateCDCode()
        {
            CDTime--;
            GetCodeButtonLabel.text = CDTime + "秒";
            GetCodeButton.isEnabled = false;
            if (CDTime <= 0)
            {
                GetCodeButton.isEnabled = true;
                GetCodeButtonLabel.text = "获取";
                CancelInvoke("UpdateCDCode");
            }
        }

        // 重置密码
        public void ResetPassword()
        {
            if (AccountLoginController.instance.isRequseting)
            {
                return;
            }
            // Only empty fields, the email format and matching passwords are checked; Code.value
            // is sent as typed.
            if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value) || UIInfo.IsStringEmpty(PasswordConfirm.value))
            {
                Tips.text = "请完整输入以上内容！";
            }
            else if (!UIInfo.CheckEmail(Account.value))
            {
                Tips.text = "邮箱账号格式错误，请重新输入！";
            }
            else if (!Password.value.Equals(PasswordConfirm.value))
            {
                Tips.text = "两次输入的密码不相同，请重新输入！";
            }
            else
            {
                Tips.text = "正在重置密码...";
                AccountLoginController.instance.isRequseting = true;
                // The account and the hashed password are kept in fields, so the callback saves
                // exactly what was sent even if the inputs change in the meantime.
                tempAccout = Account.value;
                tempPassword = StringEncryption.GetMd5_16(Password.value);
                Interface.UpdatePassword(tempAccout, tempPassword, Code.value, (int code) =>
                {
                    switch (code)
                    {
                        case -1:
                            Tips.text = "密码重置失败，请检查网络是否正常！";
                            break;
                        case 10000:
                            Tips.text = "重置成功，正在登陆...";
                            // On success the hash, not the typed password, is stored, and
                            // auto-login is turned on before SetLoginInfo saves both.
                            GameData.isAutoLogin = true;
                            UserAllInfo.allInfo.account = tempAccout;
                            UserAllInfo.allInfo.password = tempPassword;
                            AccountLoginController.instance.SetLoginInfo();
                            AccountLoginController.instance.SetAllDisable();
                            ClientLogin.instance.Login();
                            break;
                        case 10013:
                            Tips.text = "验证码错误，请重新输入！";
                            break;
                        case 10014:
                            Tips.text = "密码重置失败，请重新尝试或者联系客服！";
                            break;
                        case 10016:
                            Tips.text = "验证码无效，请重新获取！";
                            break;
                        case 10017:
                            Tips.text = "该邮箱账号未注册，请重新输入！";
                            break;
                        case 10019:
                            AccountLoginController.instance.ShowBlockTip();
                            break;
                    }
                    AccountLoginController.instance.isRequseting = false;
                });
            }
        }

        /// <summary>
        /// Ignored while a request is running, so the panel cannot be swapped out under a pending
        /// callback.
        /// </summary>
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
