/*
 * Lottery requests that must follow any pending full upload. When GameData.IsNeedPost is set, each
 * method first calls ClientLogin.TryToPostAllData and queues its own request only if that upload
 * reports Success. Otherwise it hides the waiting dialog and reports false. A response whose Code
 * is 10000 updates the last gold or diamond lottery time in UserAllInfo and saved data. ondone
 * receives the transport success flag, not the outcome of the code check.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UI;
using SRF;

/// <summary>
/// 夺宝请求类
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 获取夺宝奖励。
    /// </summary>
    /// <param name="awardInfo"> 奖品信息。 </param>
    /// <param name="costInfo"> 消耗信息。 </param>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetLotteryAward(Dictionary<string, int> awardInfo, CostInfo costInfo, bool isNeedWait = false, Action<bool> ondone = null)
    {
        // With isNeedWait false this still closes a waiting dialog that is currently on top,
        // because ShowWaiting(false) closes it.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            // The upload runs first, and this request is built only inside its callback, after the
            // upload result is known.
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // The award dictionary goes through JsonConvert into a JObject. The cost is
                    // sent as 1 for Gold and 2 for any other type, followed by whether its value
                    // is 0.
                    WebItem item = new WebItem
                    {
                        A = "GetIndianaAward",
                        P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(awardInfo)), (costInfo.type == CostType.Gold ? 1 : 2), costInfo.value == 0 },
                        M = "Indiana",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // An empty result leaves both stored times unchanged.
                                    // Non-empty text must parse as a long, or the callback throws
                                    // before ondone runs.
                                    if (!string.IsNullOrEmpty(data["result"].ToString()))
                                    {
                                        // Only Gold and Diamond store a time. Other CostType
                                        // values fall through with nothing saved.
                                        switch (costInfo.type)
                                        {
                                            case CostType.Gold:
                                                UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(data["result"].ToString());
                                                CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                                break;
                                            case CostType.Diamond:
                                                UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(data["result"].ToString());
                                                CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                                break;
                                        }
                                    }
                                    // GetAward runs whenever Code is 10000, even when result was
                                    // empty.
                                    LotteryController.instance.GetAward();
                                }
                            }
                            if (isNeedWait)
                            {
                                ShowWaiting(false);
                            }
                            if (ondone != null)
                            {
                                // This reports transport success, so a Code other than 10000 still
                                // yields true.
                                ondone(callback.Success);
                            }
                        }
                    };
                    webItem = item;
                    WebManager.Ins.AddItem(item);
                }
                else
                {
                    // The upload failed, so the award request is never sent.
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        ondone(false);
                    }
                }
            });
        }
        else
        {
            WebItem item = new WebItem
            {
                A = "GetIndianaAward",
                P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(awardInfo)), (costInfo.type == CostType.Gold ? 1 : 2), costInfo.value == 0 },
                M = "Indiana",
                Callback = (callback) =>
                {
                    // In this path the dialog closes before the response is processed, the reverse
                    // of the upload path above.
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            if (!string.IsNullOrEmpty(data["result"].ToString()))
                            {
                                switch (costInfo.type)
                                {
                                    case CostType.Gold:
                                        UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(data["result"].ToString());
                                        CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                        break;
                                    case CostType.Diamond:
                                        UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(data["result"].ToString());
                                        CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                        break;
                                }
                            }
                            LotteryController.instance.GetAward();
                        }
                    }
                    if (ondone != null)
                    {
                        ondone(callback.Success);
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 获取最近一次夺宝的时间。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetLastLotteryTime(bool isNeedWait = false, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetIndianaTime",
                        P = new JArray() { },
                        M = "Indiana",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // result is read as an array of gold time, diamond time and
                                    // server time. An empty slot sets the in-memory time to 0
                                    // without touching saved data, so the older saved value
                                    // remains.
                                    if (string.IsNullOrEmpty(data["result"][0].ToString()))
                                    {
                                        UserAllInfo.allInfo.lastGoldLotteryTime = 0;
                                    }
                                    else
                                    {
                                        UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(data["result"][0].ToString());
                                        CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                    }
                                    if (string.IsNullOrEmpty(data["result"][1].ToString()))
                                    {
                                        UserAllInfo.allInfo.lastDiamondLotteryTime = 0;
                                    }
                                    else
                                    {
                                        UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(data["result"][1].ToString());
                                        CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                    }
                                    // The server time is kept as the raw string and is not
                                    // persisted.
                                    UserAllInfo.allInfo.currentSystemTime = data["result"][2].ToString();
                                }
                            }
                            if (isNeedWait)
                            {
                                ShowWaiting(false);
                            }
                            if (ondone != null)
                            {
                                ondone(callback.Success);
                            }
                        }
                    };
                    webItem = item;
                    WebManager.Ins.AddItem(item);
                }
                else
                {
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        ondone(false);
                    }
                }
            });
        }
        else
        {
            WebItem item = new WebItem
            {
                A = "GetIndianaTime",
                P = new JArray() { },
                M = "Indiana",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // This is the same three-slot parsing as the upload path: empty means
                            // 0 in memory only.
                            if (string.IsNullOrEmpty(data["result"][0].ToString()))
                            {
                                UserAllInfo.allInfo.lastGoldLotteryTime = 0;
                            }
                            else
                            {
                                UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(data["result"][0].ToString());
                                CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                            }
                            if (string.IsNullOrEmpty(data["result"][1].ToString()))
                            {
                                UserAllInfo.allInfo.lastDiamondLotteryTime = 0;
                            }
                            else
                            {
                                UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(data["result"][1].ToString());
                                CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                            }
                            UserAllInfo.allInfo.currentSystemTime = data["result"][2].ToString();
                        }
                    }
                    // The dialog is closed after parsing, then ondone gets the transport flag.
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        ondone(callback.Success);
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
}
