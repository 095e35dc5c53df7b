/*
 * Controls the account login screen. Awake publishes the singleton. Start loads the saved
 * credentials, then either hands login to the SDK or calls TryLogin, which ends in ClientLogin.
 * Every Show method first calls SetAllDisable, so only one panel, plus the background, is visible
 * at a time. The dialog controllers share the isRequseting flag to refuse input while a request is
 * pending, and they save credentials through SetLoginInfo. Logout destroys every object and
 * reloads scene 0.
 */
using UnityEngine;
using UI;
using Client;
using System;

namespace UI
{
    public class AccountLoginController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; the dialog controllers reach this screen only through it.
        /// </summary>
        public static AccountLoginController instance;
        public GameObject BackGround;

        public GameObject Loading;
        public GameObject NoConnectTip;
        public GameObject FirstEnterGameTip;

        public GameObject LoginDialog;
        public GameObject BindingDialog;
        public GameObject BindingSuccessDialog;
        public GameObject BindingCancelDialog;
        public GameObject RegistDialog;
        public GameObject RegistSuccessDialog;
        public GameObject ForgetPasswordDialog;
        public GameObject BlockTip;
        public GameObject BindingAccountTip;

        public GameObject ProgressBar;
        /// <summary>
        /// Set by a dialog before it sends a request and cleared in that request's callback; while
        /// it is true, dialog buttons return at once.
        /// </summary>
        public bool isRequseting = false;
        /// <summary>
        /// Latch that makes RepeatLogin show its dialog only once; Logout resets it.
        /// </summary>
        private bool isRepeatLogin = false;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            isRequseting = false;
            LoadLoginInfo();

            if (BillingManager.isThirdLogin())
            {
                AccountLoginController.instance.ShowLoading(false);
                SDKManager.Login();
            }
            else
            {
                TryLogin();
            }
        }

        /// <summary>
        /// Code -1 with no network logs out of the SDK. Code -1 with a network, or code 10003,
        /// saves the credentials and continues to ClientLogin. Code 10019 shows the block tip. Any
        /// other code changes nothing, so the loading panel stays up.
        /// </summary>
        public void ThirdLogin(string uid)
        {
            Interface.ThirdLogin(UserAllInfo.allInfo.channelId, uid, (int code) =>
            {
                switch (code)
                {
                    case -1:
                        if (!Interface.isNetworkConnected())
                        {
                            SDKManager.Logout();
                        }
                        else
                        {
                            instance.SetLoginInfo();
                            ClientLogin.instance.Login();
                        }
                        break;
                    case 10003:
                        instance.SetLoginInfo();
                        ClientLogin.instance.Login();
                        break;
                    case 10019:
                        AccountLoginController.instance.ShowBlockTip();
                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// The username falls back in order: the stored UID, then the SDK UID, then the device's
        /// unique identifier. int.Parse throws if the SDK's VersionCode is not an integer; "0" is
        /// used only when the SDK supplies its default.
        /// </summary>
        private void LoadLoginInfo()
        {
            UserAllInfo.allInfo.username = CommonUtil.GetDataString("UserAllDataUID", System.String.Empty);
            if (System.String.IsNullOrEmpty(UserAllInfo.allInfo.username))
            {
                UserAllInfo.allInfo.username = SDKManager.GetUID();
                if (System.String.IsNullOrEmpty(UserAllInfo.allInfo.username))
                {
                    UserAllInfo.allInfo.username = SystemInfo.deviceUniqueIdentifier;
                }
            }
            UserAllInfo.allInfo.channelId = SDKManager.GetChannelID();
            UserAllInfo.allInfo.versionId = int.Parse(SDKManager.GetValue("VersionCode", "0"));
            UserAllInfo.allInfo.loginTime = CommonUtil.GetDataString("UserAllDataLoginTime", System.String.Empty);
            UserAllInfo.allInfo.account = CommonUtil.GetDataString("UserAllDataAccount", System.String.Empty);
            UserAllInfo.allInfo.password = CommonUtil.GetDataString("UserAllDataPassword", System.String.Empty);
            GameData.isAutoLogin = CommonUtil.GetDataBool("UserAllDataAutoLogin", false);
        }

        /// <summary>
        /// Writes the auto-login flag and the four UserAllInfo login strings back to storage, so
        /// the next LoadLoginInfo reads them.
        /// </summary>
        public void SetLoginInfo()
        {
            CommonUtil.SetDataBool("UserAllDataAutoLogin", GameData.isAutoLogin);
            CommonUtil.SetDataString("UserAllDataUID", UserAllInfo.allInfo.username, true);
            CommonUtil.SetDataString("UserAllDataLoginTime", UserAllInfo.allInfo.loginTime, true);
            CommonUtil.SetDataString("UserAllDataAccount", UserAllInfo.allInfo.account, true);
            CommonUtil.SetDataString("UserAllDataPassword", UserAllInfo.allInfo.password, true);
        }

        /// <summary>
        /// With no network it continues straight to ClientLogin using the saved data; with a
        /// network it waits for CheckUsername but continues whatever code comes back.
        /// </summary>
        public void TryLogin()
        {
            AccountLoginController.instance.ShowLoading(false);
            if (!Interface.isNetworkConnected())
            {
                instance.SetLoginInfo();
                ClientLogin.instance.Login();
            }
            else
            {
                Interface.CheckUsername(UserAllInfo.allInfo.username, (int code) =>
                {
                    instance.SetLoginInfo();
                    ClientLogin.instance.Login();
                });
            }
        }

        public void DoLogout()
        {
            if (BillingManager.isThirdLogin())
            {
                SDKManager.Logout();
            }
            else
            {
                Logout();
            }
        }

        /// <summary>
        /// Auto-login is turned off and saved before anything is torn down. Tweens are stopped
        /// before every GameObject, this one included, is destroyed. The method keeps running
        /// afterwards to clear the latch and reload scene 0.
        /// </summary>
        public void Logout()
        {
            GameData.isAutoLogin = false;
            CommonUtil.SetDataBool("UserAllDataAutoLogin", GameData.isAutoLogin);
            if (DialogRootController.instance != null)
            {
                DialogRootController.instance.Clear();
            }
            if (MenuRootController.instance != null)
            {
                MenuRootController.instance.Clear();
            }
            GameData.Clear();
            iTween.Stop();
            foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
            {
                DestroyImmediate(go);
            }
            isRepeatLogin = false;
            Application.LoadLevel(0);
        }

        /// <summary>
        /// Repeated calls show the repeat-login dialog only once, until Logout clears the flag.
        /// </summary>
        public void RepeatLogin()
        {
            if (isRepeatLogin)
            {
                return;
            }
            if (DialogRootController.instance != null)
            {
                DialogRootController.instance.ShowDialog(DialogType.RepeatLoginDialog);
            }
            isRepeatLogin = true;
        }

        /// <summary>
        /// ProgressBar is not in this list, so once it has been turned on it stays in that state.
        /// </summary>
        public void SetAllDisable()
        {
            BackGround.SetActive(false);
            Loading.SetActive(false);
            NoConnectTip.SetActive(false);
            FirstEnterGameTip.SetActive(false);
            LoginDialog.SetActive(false);
            BindingAccountTip.SetActive(false);
            BindingDialog.SetActive(false);
            BindingSuccessDialog.SetActive(false);
            BindingCancelDialog.SetActive(false);
            RegistDialog.SetActive(false);
            RegistSuccessDialog.SetActive(false);
            ForgetPasswordDialog.SetActive(false);
            BlockTip.SetActive(false);
        }

        /// <summary>
        /// Shows Loading without the background; the bar appears only when isShowBar is true.
        /// </summary>
        public void ShowLoading(bool isShowBar)
        {
            SetAllDisable();
            Loading.SetActive(true);
            if (isShowBar)
            {
                ProgressBar.SetActive(true);
            }
        }

        public void ShowNoConnectTip()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            NoConnectTip.SetActive(true);
        }

        public void ShowFirstEnterGameTip()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            FirstEnterGameTip.SetActive(true);
        }

        /// <summary>
        /// In third-party mode every panel stays hidden and the SDK login takes over.
        /// </summary>
        public void ShowLoginDialog()
        {
            SetAllDisable();
            if (BillingManager.isThirdLogin())
            {
                SDKManager.Login();
            }
            else
            {
                BackGround.SetActive(true);
                LoginDialog.SetActive(true);
            }   
        }

        public void ShowBindingDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            BindingDialog.SetActive(true);
        }

        public void ShowBindingSuccessDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            BindingSuccessDialog.SetActive(true);
        }

        public void ShowBindingCancelDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            BindingCancelDialog.SetActive(true);
        }

        public void ShowRegistDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            RegistDialog.SetActive(true);
        }

        public void ShowRegistSuccessDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            RegistSuccessDialog.SetActive(true);
        }

        public void ShowForgetPasswordDialog()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            ForgetPasswordDialog.SetActive(true);
        }

        public void ShowBlockTip()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            BlockTip.SetActive(true);
        }

        public void ShowBindingAccountTip()
        {
            SetAllDisable();
            BackGround.SetActive(true);
            BindingAccountTip.SetActive(true);
        }
    }
}
