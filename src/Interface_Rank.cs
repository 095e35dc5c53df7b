/*
 * Fetches the leaderboard for the current versionId and passes the result object to
 * RankController. Like the lottery calls, it first runs a pending full upload when
 * GameData.IsNeedPost is set, and requests the list only after that upload succeeds. ondone then
 * learns whether usable data arrived.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UI;
using UnityEngine;

public partial class Interface
{
    /// <summary>
    /// 获取排行榜。
    /// </summary>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    /// <param name="ondone"> 回调操作。 </param>
    public static void GetRankList(bool isNeedWait = true, Action<bool> ondone = null)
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
                        A = "GetRankList",
                        P = new JArray() { UserAllInfo.allInfo.versionId },
                        M = "Rank",
                        Callback = (callback) =>
                        {
                            if (callback.Success)
                            {
                                JObject data = JObject.Parse(callback.content);
                                int code = int.Parse(data["Code"].ToString());
                                if (code == 10000)
                                {
                                    // result is converted to its string form and parsed again into
                                    // a JObject, so it must itself be a JSON object.
                                    RankController.instance.UpdateRankData(JObject.Parse(data["result"].ToString()));
                                }
                                else
                                {
                                    // A Code other than 10000 is turned into failure by
                                    // overwriting callback.Success, so ondone below sees false.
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
                    // If the upload fails, no list request is made and the caller gets false.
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
                A = "GetRankList",
                P = new JArray() { UserAllInfo.allInfo.versionId },
                M = "Rank",
                Callback = (callback) =>
                {
                    if (callback.Success)
                    {
                        JObject data = JObject.Parse(callback.content);
                        int code = int.Parse(data["Code"].ToString());
                        if (code == 10000)
                        {
                            // The handling is the same as the upload path: only 10000 refreshes
                            // the controller.
                            RankController.instance.UpdateRankData(JObject.Parse(data["result"].ToString()));
                        }
                        else
                        {
                            // The callback's flag is flipped here as well, so both paths report a
                            // non-10000 code as false.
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
}
