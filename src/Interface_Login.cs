/*
 * Account requests: third-party login, registration, password login, quick login, verification
 * codes, password change, binding and username check. Each method queues a WebItem immediately,
 * with no network check, no IsNeedPost check and no waiting dialog. Its callback reports an int to
 * ondone: -1 when the transport failed, otherwise the Code parsed from the JSON body. On one
 * particular code, some callbacks copy fields from the result array into UserAllInfo.allInfo.
 * ondone is invoked without a null check, so callers must always pass one.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// Web请求接口。
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 第三方登录。
    /// </summary>
    /// <param name="channelId"> 渠道编号。 </param>
    /// <param name="uid"> 获取用户ID。 </param>
    public static void ThirdLogin(int channelId, string uid, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "ThirdLogin",
            P = new JArray() { channelId, uid },
            M = "Login",
            Callback = (callback) =>
            {
                // -1 stands for a transport failure. Any other value comes from the body.
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    // ToString followed by int.Parse accepts Code as either a JSON number or a
                    // string. A missing or non-numeric Code throws inside the callback, and ondone
                    // is then never reached.
                    code = int.Parse(data["Code"].ToString());
                    if (code == 10003)
                    {
                        // result[0] fills username, account and password in one chained
                        // assignment.
                        UserAllInfo.allInfo.username = UserAllInfo.allInfo.account = UserAllInfo.allInfo.password = data["result"][0].ToString();
                        string tempTime = data["result"][2].ToString();
                        // When result[2] differs from the stored loginTime, every PlayerPrefs
                        // entry is erased. result[1] is then stored as the new loginTime.
                        if (!tempTime.Equals(UserAllInfo.allInfo.loginTime))
                        {
                            PlayerPrefs.DeleteAll();
                        }
                        UserAllInfo.allInfo.loginTime = data["result"][1].ToString();
                    }
                }
                // This runs for every outcome, including -1 after a failed transport.
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

       /// <summary>
    /// 账号密码注册。
    /// </summary>
    /// <param name="account"> 用户名</param>
    /// <param name="password"> 密码。 </param>
    public static void RegistAccount(string account, string password, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "Register",
            P = new JArray() { account, password },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    code = int.Parse(data["Code"].ToString());
                    // Registration stores data only on 10000, while the login calls check 10003.
                    // result[0] and result[1] become username and loginTime.
                    if (code == 10000)
                    {
                        UserAllInfo.allInfo.username = data["result"][0].ToString();
                        UserAllInfo.allInfo.loginTime = data["result"][1].ToString();
                    }
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 账号密码登录。
    /// </summary>
    /// <param name="account"> 用户名</param>
    /// <param name="password"> 密码。 </param>
    public static void LoginAccount(string account, string password, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "Account_Login",
            P = new JArray() { account, password },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    code = int.Parse(data["Code"].ToString());
                    // Only username is taken from the result here. account and password keep
                    // whatever UserAllInfo already held.
                    if (code == 10003)
                    {
                        UserAllInfo.allInfo.username = data["result"][0].ToString();
                        string tempTime = data["result"][2].ToString();
                        // This uses the same rule as ThirdLogin: saved prefs are wiped when
                        // result[2] does not match the current loginTime.
                        if (!tempTime.Equals(UserAllInfo.allInfo.loginTime))
                        {
                            PlayerPrefs.DeleteAll();
                        }
                        UserAllInfo.allInfo.loginTime = data["result"][1].ToString();
                    }
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 检查登录信息。
    /// </summary>
    /// <param name="uid"> 获取用户ID。 </param>
    public static void QuickLoginAccount(string uid, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "Quick_Login",
            P = new JArray() { uid },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    code = int.Parse(data["Code"].ToString());
                    if (code == 10000)
                    {
                        // Here result is a single value, not an array. It is stored as loginTime
                        // and also saved under "UserAllDataLoginTime".
                        UserAllInfo.allInfo.loginTime = data["result"].ToString();
                        CommonUtil.SetDataString("UserAllDataLoginTime", UserAllInfo.allInfo.loginTime, true);
                    }
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 获取验证码。
    /// </summary>
    /// <param name="account"> 手机号。</param>
    public static void GetVerificationCode(string account, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "GetCode",
            P = new JArray() { account },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    // Only the code is passed on, and nothing in UserAllInfo changes.
                    code = int.Parse(data["Code"].ToString());
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 修改密码。
    /// </summary>
    /// <param name="account"> 手机号。</param>
    /// <param name="password"> 密码。</param>
    /// <param name="vc"> 验证码。</param>
    public static void UpdatePassword(string account, string password, string vc, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "UpdatePwd",
            P = new JArray() { account, password, vc },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    code = int.Parse(data["Code"].ToString());
                    // On 10000 the same username, wipe-on-mismatch and loginTime steps as the
                    // login calls are applied.
                    if (code == 10000)
                    {
                        UserAllInfo.allInfo.username = data["result"][0].ToString();
                        string tempTime = data["result"][2].ToString();
                        if (!tempTime.Equals(UserAllInfo.allInfo.loginTime))
                        {
                            PlayerPrefs.DeleteAll();
                        }
                        UserAllInfo.allInfo.loginTime = data["result"][1].ToString();
                    }
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 绑定第三方账号。
    /// </summary>
    /// <param name="account"> 手机号。</param>
    /// <param name="password"> 密码。</param>
    public static void BindingAccount(string account, string password, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "Binding",
            P = new JArray() { account, password },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    code = int.Parse(data["Code"].ToString());
                    if (code == 10000)
                    {
                        UserAllInfo.allInfo.username = data["result"][0].ToString();
                        UserAllInfo.allInfo.loginTime = data["result"][1].ToString();
                        // Binding keeps the submitted account and password locally and turns on
                        // GameData.isAutoLogin.
                        UserAllInfo.allInfo.account = account;
                        UserAllInfo.allInfo.password = password;
                        GameData.isAutoLogin = true;
                    }
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }

    /// <summary>
    /// 判断是否绑定密码。
    /// </summary>
    /// <param name="uid"> 获取用户ID。 </param>
    public static void CheckUsername(string uid, Action<int> ondone)
    {
        WebItem item = new WebItem
        {
            A = "CheckUsername",
            P = new JArray() { uid },
            M = "Login",
            Callback = (callback) =>
            {
                int code = -1;
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    // Only the code is reported. The caller interprets it to decide whether a
                    // password is bound.
                    code = int.Parse(data["Code"].ToString());
                }
                ondone(code);
            }
        };
        WebManager.Ins.AddItem(item);
    }
}
