/*
 * Sends the player's activity requests to the game server: spree and event rewards, competitions
 * and rankings, notices, nicknames, exchange codes, contact details and multiplayer data. Nearly
 * every method has the same shape. It shows the waiting view if asked. When GameData.IsNeedPost is
 * set, it first runs ClientLogin.TryToPostAllData and queues the real WebItem only if that upload
 * reports Success; otherwise it queues the item on WebManager at once. Each WebItem carries an
 * action A, a module M and positional parameters P. Its Callback parses a JSON body, where Code
 * 10000 marks success, before writing into a controller singleton.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// Web请求接口。
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 领取连续签到达标奖励。
    /// </summary>
    /// <param name="awardInfo"></param>
    public static void GetSpreeAward(Dictionary<string, int> awardInfo, Action<bool> ondone = null)
    {
        // ondone always receives true before anything is sent, so the caller carries on at once
        // and never learns whether the server accepted the award.
        if (ondone != null)
        {
            ondone(true);
        }
        // Without a network connection nothing is queued, and ondone has already been told true.
        if (!isNetworkConnected())
        {
            return;
        }
        // The request goes out only when GameData.IsNeedPost is false. When it is true this method
        // sends nothing at all.
        if (!GameData.IsNeedPost)
        {
            // The award dictionary is serialized to JSON and parsed back into one JObject, so it
            // travels as a single parameter. For example, a dictionary with "a" = 5 becomes P =
            // [{"a":5}].
            WebItem item = new WebItem
            {
                A = "SpreeAward",
                P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(awardInfo)) },
                M = "Spree",
                Callback = (callback) =>
                {
                    // Any outcome other than Success asks ClientLogin to try its full post of
                    // player data instead. No waiting view is involved here.
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            // webItem is overwritten by every method in this file and holds the most recently
            // queued request.
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    #region -- Compenition
    /// <summary>
    /// 获取本期赛车手活动的商品信息。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    /// <param name="ondone"> 回调操作。 </param>
    public static void GetCompetitionInfo(bool isNeedWait = false, Action<bool> ondone = null)
    {
        // Every path below clears the waiting view with ShowWaiting(false) when isNeedWait is
        // true, including the path where the upload fails.
        ShowWaiting(isNeedWait);
        // When IsNeedPost is set, pending player data is uploaded first. The actual request is
        // queued only from TryToPostAllData's callback, and only once that callback reports
        // Success.
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                // On Success the same request as the direct branch below is built. Any other
                // result skips the request and reports false.
                if (webCallBack == WebCallBackType.Success)
                {
                    // Parameters are the channel id, then the version id, both taken from
                    // UserAllInfo.allInfo.
                    WebItem item = new WebItem
                    {
                        A = "GetCompetitionInfoNew",
                        P = new JArray() { UserAllInfo.allInfo.channelId, UserAllInfo.allInfo.versionId },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            // A failed request leaves the competition list untouched but still
                            // clears the waiting view and reports false.
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                // Code is read from the JSON body and parsed as an int. Only 10000
                                // updates the controller; any other code leaves it unchanged,
                                // while ondone still gets true.
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // The whole competitions array is replaced, then UpdateData is
                                    // called so the controller works from the new array.
                                    CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(data["result"].ToString());
                                    CompetitionController.instance.UpdateData();
                                }
                            }
                            if (isNeedWait)
                            {
                                ShowWaiting(false);
                            }
                            if (ondone != null)
                            {
                                // ondone reports only whether the request itself succeeded, not
                                // the Code value.
                                ondone(callback.Success);
                            }
                        }
                    };
                    webItem = item;
                    WebManager.Ins.AddItem(item);
                }
                else
                {
                    // The upload failed, so the competition request is never sent.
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
            // Direct path when no upload is pending. The callback body matches the one in the
            // branch above.
            WebItem item = new WebItem
            {
                A = "GetCompetitionInfoNew",
                P = new JArray() { UserAllInfo.allInfo.channelId, UserAllInfo.allInfo.versionId },
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // Same replace-then-UpdateData order as in the upload path.
                            CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(data["result"].ToString());
                            CompetitionController.instance.UpdateData();
                        }
                    }
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        // A 10000 code is not required for true here either.
                        ondone(callback.Success);
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 提交ID的最佳通关时间
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    /// <param name="actId"> 活动ID。 </param>
    /// <param name="time"> 通关时间。 </param>
    public static void PostCompetitionInfo(bool isNeedWait, int actId, float time, int motorIndex, int isFirst, Action<bool> ondone = null)
    {
        // The reply body is never parsed in this method. Only callback.Success reaches ondone.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Parameter order is actId, time, motorIndex, isFirst. time stays a float and
                    // isFirst an int, exactly as passed in.
                    WebItem item = new WebItem
                    {
                        A = "PostCompetitionInfo",
                        P = new JArray() { actId, time, motorIndex, isFirst },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            // The waiting view is cleared before ondone runs, in both branches.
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
                    // Upload failed, so the time is not submitted and ondone gets false.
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
            // Direct path with the same four parameters in the same order.
            WebItem item = new WebItem
            {
                A = "PostCompetitionInfo",
                P = new JArray() { actId, time, motorIndex, isFirst },
                M = "Activity",
                Callback = (callback) =>
                {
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

    /// <summary>
    /// 获取所有玩家的排行名单。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetAllPlayersRanking(bool isNeedWait, int actId, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        // The parameter array is built once, before the branch, and whichever path runs sends it:
        // [actId, versionId].
        JArray infoArray = new JArray();
        infoArray.Add(actId);
        infoArray.Add(UserAllInfo.allInfo.versionId);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetCompetitionRankNew",
                        P = infoArray,
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // hasPlayersRanking becomes true only with a 10000 code, and
                                    // compResults is replaced at the same time.
                                    CompetitionController.instance.hasPlayersRanking = true;
                                    CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(data["result"].ToString());
                                }
                                else
                                {
                                    // Any other code clears the flag but keeps the previous
                                    // compResults. A failed request changes neither.
                                    CompetitionController.instance.hasPlayersRanking = false;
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
            // Direct path that sends the same shared infoArray.
            WebItem item = new WebItem
            {
                A = "GetCompetitionRankNew",
                P = infoArray,
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // Flag and results are set together, as in the upload path.
                            CompetitionController.instance.hasPlayersRanking = true;
                            CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(data["result"].ToString());
                        }
                        else
                        {
                            CompetitionController.instance.hasPlayersRanking = false;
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
    }

    /// <summary>
    /// 获取玩家自己的排名。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetMyRanking(bool isNeedWait, CompetitionDatas data, Action<bool> ondone = null)
    {
        // Results are written into the CompetitionDatas object the caller passed in, so the caller
        // sees them through its own reference.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Only the activity id of the passed data is sent.
                    WebItem item = new WebItem
                    {
                        A = "GetPlayerRanking",
                        P = new JArray() { data.actId },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject objdata = JObject.Parse(callback.content);
                                int code = int.Parse(objdata["Code"].ToString());
                                if (code == 10000)
                                {
                                    CompetitionController.instance.hasMyRanking = true;
                                    // result is a three-item array read by position: [0] is the
                                    // ranking as an int, [1] is the record time as a float via
                                    // JsonConvert, and [2] is isFirst as an int.
                                    data.playerRanking = int.Parse(objdata["result"][0].ToString());
                                    data.recordTime = JsonConvert.DeserializeObject<float>(objdata["result"][1].ToString());
                                    data.isFirst = int.Parse(objdata["result"][2].ToString());
                                }
                                else
                                {
                                    // On a non-10000 code the passed data keeps its old ranking,
                                    // time and isFirst.
                                    CompetitionController.instance.hasMyRanking = false;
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
            // Direct path. The callback fills the passed data the same way.
            WebItem item = new WebItem
            {
                A = "GetPlayerRanking",
                P = new JArray() { data.actId },
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject objdata = JObject.Parse(callback.content);
                        int code = int.Parse(objdata["Code"].ToString());
                        if (code == 10000)
                        {
                            CompetitionController.instance.hasMyRanking = true;
                            // Same positional reading: ranking, then record time, then isFirst.
                            data.playerRanking = int.Parse(objdata["result"][0].ToString());
                            data.recordTime = JsonConvert.DeserializeObject<float>(objdata["result"][1].ToString());
                            data.isFirst = int.Parse(objdata["result"][2].ToString());
                        }
                        else
                        {
                            CompetitionController.instance.hasMyRanking = false;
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
    }

    /// <summary>
    /// 活动结束，玩家领取奖励。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetCompetitionReward(bool isNeedWait, Action<bool> ondone = null)
    {
        // The reward is fetched from the server and stored on CompetitionController for display.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Sent with an empty parameter array.
                    WebItem item = new WebItem
                    {
                        A = "GetCompetitionReward",
                        P = new JArray() { },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // With a 10000 code, playerRewards is replaced with the
                                    // deserialized array and hasReward is set.
                                    CompetitionController.instance.hasReward = true;
                                    CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(data["result"].ToString());
                                }
                                else
                                {
                                    // Any other code clears hasReward but keeps the old
                                    // playerRewards.
                                    CompetitionController.instance.hasReward = false;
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
            // Direct path with the same empty parameters and the same handling.
            WebItem item = new WebItem
            {
                A = "GetCompetitionReward",
                P = new JArray() { },
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            CompetitionController.instance.hasReward = true;
                            CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(data["result"].ToString());
                        }
                        else
                        {
                            CompetitionController.instance.hasReward = false;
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
    }

    /// <summary>
    /// 活动结束，玩家结账。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void CompetitionEnd(bool isNeedWait, int gold, int diamond, int motorindex, int weaponindex, Action<bool> ondone = null)
    {
        // Local state is written before any request. Prop counts for indices 1 up to propCount - 1
        // are copied from GameData into UserAllInfo; index 0 is not copied.
        for (int i = 1; i < GameData.propCount; i++)
        {
            UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount;
        }
        // Only the chosen weapon and motor are copied, so both indexes must be valid in both the
        // GameData and UserAllInfo arrays.
        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount;
        UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes = GameData.motorDatas[motorindex].hiredTimes;
        UserAllInfo.allInfo.motorDatas[motorindex].isHired = GameData.motorDatas[motorindex].isHired;
        UserAllInfo.allInfo.motorDatas[motorindex].isLock = GameData.motorDatas[motorindex].isLock;
        // Gold and diamond are set in UserAllInfo, in GameData and in saved data through
        // SetDataInt. All three hold the new values even if the request below fails or is never
        // sent.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        // The waiting view starts only after the local save above.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Fourteen values in fixed positions: gold, props 1 to 5, the motor index, its
                    // hiredTimes, the weapon index, its weaponCount, the motor's isLock, diamond,
                    // then props 6 and 7. Any change must keep this order in both branches.
                    WebItem item = new WebItem
                    {
                        A = "CompetitionEnd",
                        P = new JArray() { gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes, weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, UserAllInfo.allInfo.motorDatas[motorindex].isLock, diamond, UserAllInfo.allInfo.propDatas[6].propCount, UserAllInfo.allInfo.propDatas[7].propCount },
                        M = "Activity",
                        Callback = (callback) =>
                        {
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
                    // Upload failed. Local gold, diamond and item counts are already saved, but
                    // the server is not told.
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
            // Direct path with the same fourteen values in the same order.
            WebItem item = new WebItem
            {
                A = "CompetitionEnd",
                P = new JArray() { gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes, weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, UserAllInfo.allInfo.motorDatas[motorindex].isLock, diamond, UserAllInfo.allInfo.propDatas[6].propCount, UserAllInfo.allInfo.propDatas[7].propCount },
                M = "Activity",
                Callback = (callback) =>
                {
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

    /// <summary>
    /// 计算当前奖励
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetAward(bool isNeedWait, CalculatedRewardInfo calculatedRewardInfo, Action<bool> ondone = null)
    {
        // Sends the already calculated reward entries and reports only whether the request
        // succeeded.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // rewardInfo entries are copied one by one into a new JArray, so each entry
                    // becomes one parameter. An empty list sends an empty array.
                    JArray array = new JArray();
                    for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
                    {
                        array.Add(calculatedRewardInfo.rewardInfo[i]);
                    }

                    // The reply body is not read.
                    WebItem item = new WebItem
                    {
                        A = "GetAward",
                        P = array,
                        M = "Activity",
                        Callback = (callback) =>
                        {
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
            // Built the same way as in the upload path, but only when no upload is pending.
            JArray array = new JArray();
            for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
            {
                array.Add(calculatedRewardInfo.rewardInfo[i]);
            }
            WebItem item = new WebItem
            {
                A = "GetAward",
                P = array,
                M = "Activity",
                Callback = (callback) =>
                {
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
    #endregion

    #region -- Notice
    /// <summary>
    /// 获取公告信息。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetNoticeInfo(bool isNeedWait, Action<bool> ondone = null)
    {
        // Fills NoticeController with the notices for this channel.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // The only parameter is the channel id.
                    WebItem item = new WebItem
                    {
                        A = "GetNoticeInfo",
                        P = new JArray() { UserAllInfo.allInfo.channelId },
                        M = "Notice",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // noticeDatas is replaced wholesale and then UpdateData
                                    // refreshes NoticeController. Other codes leave the notices as
                                    // they were.
                                    NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<NoticeData[]>(data["result"].ToString());
                                    NoticeController.instance.UpdateData();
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
            // Direct path with the same channel parameter and the same handling.
            WebItem item = new WebItem
            {
                A = "GetNoticeInfo",
                P = new JArray() { UserAllInfo.allInfo.channelId },
                M = "Notice",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // Same replace-then-UpdateData order as above.
                            NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<NoticeData[]>(data["result"].ToString());
                            NoticeController.instance.UpdateData();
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
    }

    /// <summary>
    /// 获取领取活动奖励所需玩家的昵称。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetNickName(bool isNeedWait, Action<bool> ondone = null)
    {
        // Reads the nickname stored on the server into local state.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetNickName",
                        P = new JArray() { },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // After a 10000 reply the nickname is stored both in memory
                                    // and in saved data under "NickName", so the two agree.
                                    UserAllInfo.allInfo.nickname = data["result"].ToString();
                                    CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetNickName",
                P = new JArray() { },
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // The memory copy is written before the saved copy, as above.
                            UserAllInfo.allInfo.nickname = data["result"].ToString();
                            CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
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
    }

    /// <summary>
    /// 获取随机生成的昵称。
    /// </summary>
    public static void GetRandomNickname(Action<int, string> ondone = null)
    {
        // Starts at -1 with an empty nickname. These are what ondone receives when the request
        // fails.
        int code = -1;
        string nickname = string.Empty;
        // Unlike the other calls in this file, this one never waits for a pending upload and never
        // shows the waiting view.
        WebItem item = new WebItem
        {
            A = "GetRandomNickname",
            P = new JArray() { },
            M = "User",
            Callback = (callback) =>
            {
                if (callback.Success)
                {
                    JObject data = JObject.Parse(callback.content);
                    // The code goes to ondone unchanged, and result is taken as the nickname even
                    // when the code is not 10000. The caller must check the code.
                    code = int.Parse(data["Code"].ToString());
                    nickname = data["result"].ToString();
                }

                if (ondone != null)
                {
                    ondone(code, nickname);
                }
            }
        };
        webItem = item;
        WebManager.Ins.AddItem(item);
    }
    /// <summary>
    /// 修改昵称
    /// </summary>
    public static void ChangeNickname(bool isNeedWait, string nickname, int diamond, Action<int> ondone = null)
    {
        // Diamonds travel with the new nickname. What the code means is left to the caller's
        // ondone.
        ShowWaiting(isNeedWait);
        // Captured by the callbacks. It stays -1 when the upload or the request fails, and
        // otherwise holds the server's Code.
        int code = -1;
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Parameter order is the new nickname, then the diamond value.
                    WebItem item = new WebItem
                    {
                        A = "ChangeNickname",
                        P = new JArray() { nickname, diamond },
                        M = "User",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                // Any code is passed through; this method checks none.
                                code = int.Parse(data["Code"].ToString());
                            }
                            if (isNeedWait)
                            {
                                ShowWaiting(false);
                            }
                            if (ondone != null)
                            {
                                ondone(code);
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
                        // The upload failed and the request was never sent, so ondone gets -1.
                        ondone(code);
                    }
                }
            });
        }
        else
        {
            // Direct path. Its own callback sets the same captured code.
            WebItem item = new WebItem
            {
                A = "ChangeNickname",
                P = new JArray() { nickname, diamond },
                M = "User",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        code = int.Parse(data["Code"].ToString());
                    }
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        // -1 here means the request itself failed.
                        ondone(code);
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
    #endregion

    /// <summary>
    /// 提交兑换码。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void PostExchangeCode(bool isNeedWait, string exchangeCode, Action<int> ondone = null)
    {
        ShowWaiting(isNeedWait);
        // Stays -1 unless a response arrives, so callers can tell a failed request apart from a
        // server refusal.
        int code = -1;
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // The only parameter is the code string as typed.
                    WebItem item = new WebItem
                    {
                        A = "PostExchangeCode",
                        P = new JArray() { exchangeCode },
                        M = "Exchange",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                code = int.Parse(data["Code"].ToString());
                                // Only a 10000 code fills exchangeRewardsArray with the returned
                                // int array. The caller gets the raw code either way.
                                if (code == 10000)
                                {
                                    CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(data["result"].ToString());
                                }
                            }
                            if (isNeedWait)
                            {
                                ShowWaiting(false);
                            }
                            if (ondone != null)
                            {
                                ondone(code);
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
                        // Upload failed, so the exchange code is never sent and ondone gets -1.
                        ondone(code);
                    }
                }
            });
        }
        else
        {
            // Direct path with the same parameter.
            WebItem item = new WebItem
            {
                A = "PostExchangeCode",
                P = new JArray() { exchangeCode },
                M = "Exchange",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // Rewards are stored only on 10000, as in the upload path.
                            CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(data["result"].ToString());
                        }
                    }
                    if (isNeedWait)
                    {
                        ShowWaiting(false);
                    }
                    if (ondone != null)
                    {
                        ondone(code);
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 提交地址与联系方式。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void PostTelAndAddress(bool isNeedWait, string tel, string address, string qq, Action<bool> ondone = null)
    {
        // Sends the contact details and reports only success or failure of the request.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Three string parameters in the order tel, address, qq. The reply body is not
                    // read.
                    WebItem item = new WebItem
                    {
                        A = "PostTelAndAddress",
                        P = new JArray() { tel, address, qq },
                        M = "Address",
                        Callback = (callback) =>
                        {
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
                        // Upload failed, so nothing is submitted.
                        ondone(false);
                    }
                }
            });
        }
        else
        {
            // Direct path with the same three parameters.
            WebItem item = new WebItem
            {
                A = "PostTelAndAddress",
                P = new JArray() { tel, address, qq },
                M = "Address",
                Callback = (callback) =>
                {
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

    /// <summary>
    /// 获取已经提交的地址与联系方式。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetTelAndAddress(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Sent with an empty parameter array.
                    WebItem item = new WebItem
                    {
                        A = "GetTelAndAddress",
                        P = new JArray() { },
                        M = "Address",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                // No Code check here. On any successful response, result is
                                // deserialized into a TelAndAddress that replaces telAndAddress.
                                JObject data = JObject.Parse(callback.content);
                                CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(data["result"].ToString());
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetTelAndAddress",
                P = new JArray() { },
                M = "Address",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        // As above, the stored contact details are replaced whatever the code.
                        CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(data["result"].ToString());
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
    }

    /// <summary>
    /// 获取活动Id
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetNewComp(bool isNeedWait, Action<bool> ondone = null)
    {
        // Asks the server for the current activity id and stores it on CompetitionController.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetActivityIdNew",
                        P = new JArray() { },
                        M = "Activity",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                // hasComp follows the code, but newComp is set from result
                                // whatever the code is.
                                CompetitionController.instance.hasComp = code == 10000 ? true : false;
                                CompetitionController.instance.newComp = data["result"].ToString();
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetActivityIdNew",
                P = new JArray() { },
                M = "Activity",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        CompetitionController.instance.hasComp = code == 10000 ? true : false;
                        // newComp is stored even when hasComp becomes false.
                        CompetitionController.instance.newComp = data["result"].ToString();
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
    }

    /// <summary>
    /// 获取公告Id
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetNewNoticeID(bool isNeedWait, Action<bool> ondone = null)
    {
        // Tracks whether the notice id has changed since the last successful check.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetNoticeIDNew",
                        P = new JArray() { UserAllInfo.allInfo.channelId },
                        M = "Notice",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                // hasNotice is true only when the code is 10000.
                                NoticeController.instance.hasNotice = code == 10000 ? true : false;
                                NoticeController.instance.newNotice = data["result"].ToString();
                                // hasNewNotice is true when the returned id differs from
                                // tempNotice, and tempNotice is then updated. So asking twice
                                // gives true, then false. For example, stored 6 and reply 7 set it
                                // true, and a second reply of 7 sets it false.
                                NoticeController.instance.hasNewNotice = NoticeController.instance.newNotice.Equals(NoticeController.instance.tempNotice) ? false : true;
                                NoticeController.instance.tempNotice = NoticeController.instance.newNotice;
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
            // Direct path. The same compare-then-store order must be kept, or hasNewNotice would
            // always be false.
            WebItem item = new WebItem
            {
                A = "GetNoticeIDNew",
                P = new JArray() { UserAllInfo.allInfo.channelId },
                M = "Notice",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        NoticeController.instance.hasNotice = code == 10000 ? true : false;
                        NoticeController.instance.newNotice = data["result"].ToString();
                        // The comparison must run before tempNotice is overwritten on the next
                        // line.
                        NoticeController.instance.hasNewNotice = NoticeController.instance.newNotice.Equals(NoticeController.instance.tempNotice) ? false : true;
                        NoticeController.instance.tempNotice = NoticeController.instance.newNotice;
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
    }
    #region -- Multiplayer
    /// <summary>
    /// 获取多人模式奖励信息。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetMultiRewardInfo(bool isNeedWait, Action<bool> ondone = null)
    {
        // Fills the multiplayer controller with the player count and two reward entries.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // Parameters are the channel id, then the version id.
                    WebItem item = new WebItem
                    {
                        A = "GetMultiRewardInfo",
                        P = new JArray() { UserAllInfo.allInfo.channelId, UserAllInfo.allInfo.versionId },
                        M = "Multi",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                // result is read by position with no Code check. [0] is the
                                // current player count, parsed by int.TryParse straight into
                                // CurrentPlayerCount, which becomes 0 if the text does not parse.
                                // [1] and [2] are JSON objects given to the first two RewardInfo
                                // entries.
                                int.TryParse(data["result"][0].ToString(), out MuiltyplayerController.instance.CurrentPlayerCount);
                                MuiltyplayerController.instance.RewardInfo[0].SetRewardInfo(JObject.Parse(data["result"][1].ToString()));
                                MuiltyplayerController.instance.RewardInfo[1].SetRewardInfo(JObject.Parse(data["result"][2].ToString()));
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
            // Direct path with the same positional reading.
            WebItem item = new WebItem
            {
                A = "GetMultiRewardInfo",
                P = new JArray() { UserAllInfo.allInfo.channelId, UserAllInfo.allInfo.versionId },
                M = "Multi",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        // As above, CurrentPlayerCount is overwritten even when parsing fails.
                        int.TryParse(data["result"][0].ToString(), out MuiltyplayerController.instance.CurrentPlayerCount);
                        MuiltyplayerController.instance.RewardInfo[0].SetRewardInfo(JObject.Parse(data["result"][1].ToString()));
                        MuiltyplayerController.instance.RewardInfo[1].SetRewardInfo(JObject.Parse(data["result"][2].ToString()));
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
    }

    /// <summary>
    /// 多人模式结束，玩家结账。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void MultiRaceEnd(Dictionary<string, int> awardInfo, bool isNeedWait, Action<bool> ondone = null)
    {
        // Unlike GetSpreeAward, this waits for the reply and reports its real outcome.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // The award dictionary is sent as a single JObject, made by serializing and
                    // parsing it back.
                    WebItem item = new WebItem
                    {
                        A = "MultiRaceEnd",
                        P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(awardInfo)) },
                        M = "Multi",
                        Callback = (callback) =>
                        {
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
                        // Upload failed, so the race result is not sent and ondone gets false.
                        ondone(false);
                    }
                }
            });
        }
        else
        {
            // Direct path with the same single-object parameter.
            WebItem item = new WebItem
            {
                A = "MultiRaceEnd",
                P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(awardInfo)) },
                M = "Multi",
                Callback = (callback) =>
                {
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

    /// <summary>
    /// 获取多人模式机器人。
    /// </summary>
    public static void GetMultiAi(bool isNeedWait, Action<bool> ondone = null)
    {
        // Fetches the AI opponents for multiplayer matching.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetMultiAi",
                        P = new JArray() { },
                        M = "Multi",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // MultiAis is replaced with the deserialized array only on a
                                    // 10000 code.
                                    MatchMuityplayerController.instance.MultiAis = JsonConvert.DeserializeObject<MultiAi[]>(data["result"].ToString());
                                }
                                else
                                {
                                    // A non-10000 code sets callback.Success to false, so unlike
                                    // most calls here ondone reports false when the server
                                    // refuses.
                                    callback.Success = false;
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetMultiAi",
                P = new JArray() { },
                M = "Multi",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            MatchMuityplayerController.instance.MultiAis = JsonConvert.DeserializeObject<MultiAi[]>(data["result"].ToString());
                        }
                        else
                        {
                            // The same Success override applies here.
                            callback.Success = false;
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
    }
    #endregion

    #region -- event
    /// <summary>
    /// 获取最新活动Id
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetEventsID(bool isNeedWait, Action<bool> ondone = null)
    {
        // Tracks whether the current event id has changed since the last successful check.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetEventsID",
                        P = new JArray() { UserAllInfo.allInfo.channelId },
                        M = "Events",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                // hasEvent follows the code, but newEvent is stored whatever the
                                // code is.
                                EventController.instance.hasEvent = code == 10000 ? true : false;
                                EventController.instance.newEvent = data["result"].ToString();
                                // hasNewEvent is true when newEvent differs from tempEvent, which
                                // is then updated. For example, stored 3 and reply 4 give true,
                                // and a second reply of 4 gives false.
                                EventController.instance.hasNewEvent = EventController.instance.newEvent.Equals(EventController.instance.tempEvent) ? false : true;
                                EventController.instance.tempEvent = EventController.instance.newEvent;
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
            // Direct path. The compare must still come before tempEvent is overwritten.
            WebItem item = new WebItem
            {
                A = "GetEventsID",
                P = new JArray() { UserAllInfo.allInfo.channelId },
                M = "Events",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        EventController.instance.hasEvent = code == 10000 ? true : false;
                        EventController.instance.newEvent = data["result"].ToString();
                        // Compared against the value stored by the previous successful call.
                        EventController.instance.hasNewEvent = EventController.instance.newEvent.Equals(EventController.instance.tempEvent) ? false : true;
                        EventController.instance.tempEvent = EventController.instance.newEvent;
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
    }

    /// <summary>
    /// 获取活动信息。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetEvents(bool isNeedWait, Action<bool> ondone = null)
    {
        // Hands the event list to EventController.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetEvents",
                        P = new JArray() { UserAllInfo.allInfo.channelId },
                        M = "Events",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                // The raw result token goes to UpdateEventData with no Code check.
                                EventController.instance.UpdateEventData(data["result"]);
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetEvents",
                P = new JArray() { UserAllInfo.allInfo.channelId },
                M = "Events",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        EventController.instance.UpdateEventData(data["result"]);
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
    }

    /// <summary>
    /// 获取活动中玩家的状态。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void GetEventsState(bool isNeedWait, Action<bool> ondone = null)
    {
        // Hands the player's event state to EventController.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    WebItem item = new WebItem
                    {
                        A = "GetEventsState",
                        P = new JArray() { UserAllInfo.allInfo.channelId },
                        M = "Events",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                // The raw result token goes to UpdateEventState with no Code
                                // check.
                                EventController.instance.UpdateEventState(data["result"]);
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
            // Direct path with the same handling.
            WebItem item = new WebItem
            {
                A = "GetEventsState",
                P = new JArray() { UserAllInfo.allInfo.channelId },
                M = "Events",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        EventController.instance.UpdateEventState(data["result"]);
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
    }

    /// <summary>
    /// 提交活动完成信息
    /// </summary>
    public static void PostEventsFinishInfo(Dictionary<int, Dictionary<string, int>> finishInfo, Action<bool> ondone = null)
    {
        // As in GetSpreeAward, ondone always gets true up front, before any network check or
        // request.
        if (ondone != null)
        {
            ondone(true);
        }
        if (!isNetworkConnected())
        {
            return;
        }
        // Sent only when no upload is pending. When GameData.IsNeedPost is set this method sends
        // nothing.
        if (!GameData.IsNeedPost)
        {
            // The nested dictionary travels as one JObject. Json.NET writes the int outer keys as
            // property names, so an outer key 1 holding "x" = 2 becomes {"1":{"x":2}}.
            WebItem item = new WebItem
            {
                A = "PostFinishInfo",
                P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(finishInfo)) },
                M = "Events",
                Callback = (callback) =>
                {
                    // Any non-Success outcome asks ClientLogin to try its full post of player
                    // data.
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
    /// 领取活动奖励。
    /// </summary>
    public static void GetEventReward(Dictionary<string, int> rewardInfo, Action<bool> ondone = null)
    {
        // No waiting view in this method. Otherwise it uses the same upload gate as the other
        // calls.
        if (GameData.IsNeedPost)
        {
            Client.ClientLogin.instance.TryToPostAllData((webCallBack) =>
            {
                if (webCallBack == WebCallBackType.Success)
                {
                    // The reward dictionary is sent as a single JObject.
                    WebItem item = new WebItem
                    {
                        A = "EventReward",
                        P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(rewardInfo)) },
                        M = "Events",
                        Callback = (callback) =>
                        {
                            // Only the request's success reaches ondone; the body is not read.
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
                    // Upload failed, so the reward request is never sent.
                    if (ondone != null)
                    {
                        ondone(false);
                    }
                }
            });
        }
        else
        {
            // Direct path with the same single-object parameter.
            WebItem item = new WebItem
            {
                A = "EventReward",
                P = new JArray() { JObject.Parse(JsonConvert.SerializeObject(rewardInfo)) },
                M = "Events",
                Callback = (callback) =>
                {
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
    #endregion
}
