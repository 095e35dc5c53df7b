/*
 * Collects the mission counters from MissionDataCollector into a JSON array and, when the device
 * is online and GameData.IsNeedPost is false, queues a MissionCountChange request for the Mission
 * module through WebManager. The optional callback gets true first, before any network check, and
 * a request that does not succeed falls back to ClientLogin's TryInvokePostAllInfo.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// Web网络请求接口
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 任务计数变化。
    /// </summary>
    public static void MissionCountChange(Action<bool> ondone = null)
    {
        // Thirteen values in fixed order, each total followed by its daily count, except
        // updateMotorCount, which has no daily partner.
        JArray missionCounts = new JArray();
        missionCounts.Add(MissionDataCollector.passLevelCount);
        missionCounts.Add(MissionDataCollector.dailyPassLevelCount);
        missionCounts.Add(MissionDataCollector.updateMotorCount);
        missionCounts.Add(MissionDataCollector.coinGetCount);
        missionCounts.Add(MissionDataCollector.dailyCoinGetCount);
        missionCounts.Add(MissionDataCollector.rollerCount);
        missionCounts.Add(MissionDataCollector.dailyRollerCount);
        missionCounts.Add(MissionDataCollector.spiralCount);
        missionCounts.Add(MissionDataCollector.dailySpiralCount);
        missionCounts.Add(MissionDataCollector.knockedCount);
        missionCounts.Add(MissionDataCollector.dailyKnockedCount);
        missionCounts.Add(MissionDataCollector.buyPropCount);
        missionCounts.Add(MissionDataCollector.dailyBuyPropCount);
        
        // ondone always receives true here, even when the request below is skipped or later fails.
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        // When IsNeedPost is true, nothing is queued here.
        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "MissionCountChange",
                P = new JArray(missionCounts),
                M = "Mission",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            // The item is stored in webItem as well as handed to WebManager.
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
}
