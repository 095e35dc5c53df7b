/*
 * Currency, login-count, icon and settings updates that follow the same local-first pattern as the
 * item methods. Values go into UserAllInfo.allInfo, and into GameData where a mirror exists, and
 * are saved through CommonUtil. ondone gets true at once, and a WebItem is queued only when online
 * and GameData.IsNeedPost is false, with failures passed to TryInvokePostAllInfo. GetTime differs:
 * it reads year, week and day from the server and sends nothing while IsNeedPost is set.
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
    /// 钻石购买并兑换金币。
    /// </summary>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    /// <param name="gold"> 累计的金币数。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void DiamondBuyGold(int diamond, int gold, Action<bool> ondone = null)
    {
        // Both balances are absolute totals after the exchange, for example 50 diamonds left and
        // 3000 gold in total.
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("GoldCount", gold, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is diamond, gold.
            WebItem item = new WebItem
            {
                A = "DiamondBuyGold",
                P = new JArray() { diamond, gold },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    ///金币重置。
    /// </summary>
    /// <param name="gold"> 金币数。 </param>
    public static void GoldChange(int gold, Action<bool> ondone = null)
    {
        // gold replaces the balance outright, whatever it held before.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        // RewardDate.hasGetReward is set to true on every call, whatever the amount.
        RewardDate.hasGetReward = true;
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "GoldChange",
                P = new JArray() { gold },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 钻石变化。
    /// </summary>
    /// <param name="diamond"> 钻石数。 </param>
    public static void DiamondChange(int diamond, bool isRecharge = false, Action<bool> ondone = null)
    {
        // diamond is the new total. isRecharge only travels with the request and is not stored
        // locally.
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "DiamondChange",
                P = new JArray() { diamond, isRecharge },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 登录次数变化。
    /// </summary>
    /// <param name="logincount"> 改变后的登录次数。 </param>
    /// <param name="getRewardYear"> 领取奖金的年份。 </param>
    /// <param name="getRewardWeekOfYear"> 领取奖金属于当年的周。 </param>
    /// <param name="getRewardDayOfWeek"> 领取奖金属于当周的日期。 </param>
    public static void LoginCountChange(int logincount, int getRewardYear, int getRewardWeekOfYear, int getRewardDayOfWeek, Action<bool> ondone = null)
    {
        // The login data has no GameData mirror here. Only UserAllInfo and the four saved keys
        // change.
        UserAllInfo.allInfo.loginCount = logincount;
        UserAllInfo.allInfo.getrwdyear = getRewardYear;
        UserAllInfo.allInfo.getrwdweek = getRewardWeekOfYear;
        UserAllInfo.allInfo.getrwdday = getRewardDayOfWeek;
        CommonUtil.SetDataInt("LoginCount", logincount, true);
        CommonUtil.SetDataInt("LoginYear", getRewardYear, true);
        CommonUtil.SetDataInt("LoginWeekOfYear", getRewardWeekOfYear, true);
        CommonUtil.SetDataInt("LoginDayOfWeek", getRewardDayOfWeek, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is logincount, year, week of year, day of week.
            WebItem item = new WebItem
            {
                A = "LoginCountChange",
                P = new JArray() { logincount, getRewardYear, getRewardWeekOfYear, getRewardDayOfWeek },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 获取服务器时间。
    /// </summary>
    public static void GetTime(Action<bool> ondone = null)
    {
        // While IsNeedPost is set, no request goes out and ondone gets true at once. loginYear,
        // loginWeekOfYear and loginDayOfWeek stay unchanged.
        if (GameData.IsNeedPost)
        {
            if (ondone != null)
            {
                ondone(true);
            }

            return;
        }

        WebItem item = new WebItem
        {
            A = "GetTime",
            P = new JArray() {  },
            M = "User",
            Callback = (callback) =>
            {
                if (callback.Success)
                {
                    JObject content = JObject.Parse(callback.content);
                    // Each of year, week and day is converted to int through JsonConvert. A
                    // missing field throws inside the callback.
                    UserAllInfo.allInfo.loginYear = JsonConvert.DeserializeObject<int>(content["result"]["year"].ToString());
                    UserAllInfo.allInfo.loginWeekOfYear = JsonConvert.DeserializeObject<int>(content["result"]["week"].ToString());
                    UserAllInfo.allInfo.loginDayOfWeek = JsonConvert.DeserializeObject<int>(content["result"]["day"].ToString());
                }

                if (ondone != null)
                {
                    // ondone gets true whether or not the request succeeded.
                    ondone(true);
                }
            }
        };
        webItem = item;
        WebManager.Ins.AddItem(item);
    }

   /// <summary>
   /// 选购头像。
   /// </summary>
   /// <param name="diamond"> 选购后的剩余钻石数。 </param>
   /// <param name="id"> 头像的ID。 </param>
    public static void ChangeIcon(int diamond, int id, Action<bool> ondone = null)
    {
        // The icon id and the remaining diamond balance are stored together. Only diamond has a
        // GameData mirror.
        UserAllInfo.allInfo.iconID = id;
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("IconID", id, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is diamond, id, which is the parameter order.
            WebItem item = new WebItem
            {
                A = "ChangeIcon",
                P = new JArray() { diamond, id },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 设置用户个人设置。
    /// </summary>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void HasRechargeDiamond(Action<bool> ondone = null)
    {
        // The flag is only ever set to true here, both in settingDatas and in GameData.
        UserAllInfo.allInfo.settingDatas.hasRechargeDiamond = true;
        GameData.hasRechargeDiamond = true;
        CommonUtil.SetDataBool("hasRechargeDiamond", true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The request sent is "PostConsume" with an empty argument array. The flag itself is
            // not transmitted.
            WebItem item = new WebItem
            {
                A = "PostConsume",
                P = new JArray() {},
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

   /// <summary>
   ///  设置新手标志是否通过。 。
   /// </summary>
   /// <param name="isNeedMenuGuide"> 是否通过设置。 </param>
   /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void NeedMenuGuideChange(bool isNeedMenuGuide, Action<bool> ondone = null)
    {
        // The value is stored as given, so passing false clears the guide flag as well.
        UserAllInfo.allInfo.settingDatas.isNeedMenuGuide = isNeedMenuGuide;
        GameData.isNeedMenuGuide = isNeedMenuGuide;
        CommonUtil.SetDataBool("isNeedMenuGuide", isNeedMenuGuide);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "NeedMenuGuideChange",
                P = new JArray() { isNeedMenuGuide },
                M = "Setting",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 设置游戏升级引导。
    /// </summary>
    public static void NeedUpdateGuideChange(bool isNeedUpdateGuide, Action<bool> ondone = null)
    {
        // This follows the same pattern as NeedMenuGuideChange, saved under "isNeedUpdateGuide".
        UserAllInfo.allInfo.settingDatas.isNeedUpdateGuide = isNeedUpdateGuide;
        GameData.isNeedUpdateGuide = isNeedUpdateGuide;
        CommonUtil.SetDataBool("isNeedUpdateGuide", isNeedUpdateGuide);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "NeedUpdateGuideChange",
                P = new JArray() { isNeedUpdateGuide },
                M = "Setting",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 设置是否获取了通关礼物。
    /// </summary>
    public static void GetGuideRewardChange(bool hasGetGuideReward, int gold, int diamond, Action<bool> ondone = null)
    {
        // Only the flag is stored locally. gold and diamond are not written to any balance here.
        UserAllInfo.allInfo.settingDatas.hasGetGuideReward = hasGetGuideReward;
        GameData.hasGetGuideReward = hasGetGuideReward;
        CommonUtil.SetDataBool("hasGetGuideReward", hasGetGuideReward);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // gold and diamond travel only with the request, after the flag.
            WebItem item = new WebItem
            {
                A = "GetGuideRewardChange",
                P = new JArray() { hasGetGuideReward, gold, diamond },
                M = "Setting",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 显示升级提醒。
    /// </summary>
    public static void UpdateTipseeChange(bool isUpdateTipSee, Action<bool> ondone = null)
    {
        // The settings field is isUpdateTipsee, while GameData and the saved key use
        // isUpdateTipSee.
        UserAllInfo.allInfo.settingDatas.isUpdateTipsee = isUpdateTipSee;
        GameData.isUpdateTipSee = isUpdateTipSee;
        CommonUtil.SetDataBool("isUpdateTipSee", isUpdateTipSee);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "UpdateTipseeChange",
                P = new JArray() { isUpdateTipSee },
                M = "Setting",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 是否第一次进入游戏（如果不是第一次则不会再跳弹窗提示公告信息）。
    /// </summary>
    public static void FirstIntoGameChange(bool isFirstIntoGame, Action<bool> ondone = null)
    {
        // This is saved under "isFirstIntoGame" in both copies, and the same bool is sent as the
        // only argument.
        UserAllInfo.allInfo.settingDatas.isFirstIntoGame = isFirstIntoGame;
        GameData.isFirstIntoGame = isFirstIntoGame;
        CommonUtil.SetDataBool("isFirstIntoGame", isFirstIntoGame);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "FirstIntoGameChange",
                P = new JArray() { isFirstIntoGame },
                M = "Setting",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
}
