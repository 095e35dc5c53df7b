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
        JArray tempJArray = new JArray();
        tempJArray.Add(MissionDataCollector.passLevelCount);
        tempJArray.Add(MissionDataCollector.dailyPassLevelCount);
        tempJArray.Add(MissionDataCollector.updateMotorCount);
        tempJArray.Add(MissionDataCollector.coinGetCount);
        tempJArray.Add(MissionDataCollector.dailyCoinGetCount);
        tempJArray.Add(MissionDataCollector.rollerCount);
        tempJArray.Add(MissionDataCollector.dailyRollerCount);
        tempJArray.Add(MissionDataCollector.spiralCount);
        tempJArray.Add(MissionDataCollector.dailySpiralCount);
        tempJArray.Add(MissionDataCollector.knockedCount);
        tempJArray.Add(MissionDataCollector.dailyKnockedCount);
        tempJArray.Add(MissionDataCollector.buyPropCount);
        tempJArray.Add(MissionDataCollector.dailyBuyPropCount);
        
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
                A = "MissionCountChange",
                P = new JArray(tempJArray),
                M = "Mission",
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
