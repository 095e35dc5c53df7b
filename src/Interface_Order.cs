/*
 * Asks the server about one order, identified by the user's channelId and the order id, with an
 * optional waiting dialog. ondone may be null and receives -1 on transport failure, otherwise the
 * parsed Code.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// 订单验证。
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 查询订单。
    /// </summary>
    /// <param name="orderId"> 订单编号。 </param>
    /// <param name="isNeedWait"> 界面是否需要等待。 </param>
    public static void QueryOrder(string orderId, bool isNeedWait = true, Action<int> ondone = null)
    {
        // isNeedWait defaults to true here. The dialog is closed in the callback only when it was
        // requested.
        ShowWaiting(isNeedWait);
        WebItem item = new WebItem
        {
            A = "QueryOrder",
            P = new JArray() { UserAllInfo.allInfo.channelId, orderId },
            M = "User",
            Callback = (callback) =>
            {
                int code = -1;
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
                    ondone(code);
                }
            }
        };
        WebManager.Ins.AddItem(item);
    }
}
