using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Sends the WebItems one at a time to Interface.url as a form POST with the fields M, A, P (the
/// JArray as JSON text) and U (the player's user id), and calls each item's Callback exactly once,
/// from Update, also when the call fails or takes longer than Interface.timeOut seconds.
/// </summary>
public class WebManager : MonoBehaviour
{
    public static WebManager Ins;
    public bool isShowLog;

    private static HttpClient client = new HttpClient();
    private Queue<WebItem> items = new Queue<WebItem>();
    private WebItem current;
    private Task<string> request;

    void Awake()
    {
        Ins = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AddItem(WebItem item)
    {
        items.Enqueue(item);
    }

    void Update()
    {
        if (current == null && items.Count > 0)
        {
            current = items.Dequeue();
            request = Send(current);
        }
        if (current == null || !request.IsCompleted)
        {
            return;
        }

        WebItem item = current;
        current = null;
        item.Success = request.Status == TaskStatus.RanToCompletion;
        item.CallBackType = item.Success ? WebCallBackType.Success : request.IsCanceled ? WebCallBackType.Timeout : WebCallBackType.Failed;
        item.content = item.Success ? request.Result : string.Empty;
        if (isShowLog)
        {
            Debug.Log("WebManager " + item.M + "/" + item.A + " " + item.CallBackType + " " + item.content);
        }
        if (item.Callback != null)
        {
            item.Callback(item);
        }
    }

    /// <summary>
    /// Everything before the first await runs here on the main thread; the task ends faulted
    /// without a network or url, and cancelled on the time-out.
    /// </summary>
    private async Task<string> Send(WebItem item)
    {
        if (string.IsNullOrEmpty(Interface.url) || Application.internetReachability == NetworkReachability.NotReachable)
        {
            throw new InvalidOperationException("No network");
        }
        Dictionary<string, string> form = new Dictionary<string, string>();
        form["M"] = item.M;
        form["A"] = item.A;
        form["P"] = item.P.ToString(Formatting.None);
        form["U"] = UserAllInfo.ins != null ? UserAllInfo.allInfo.username : string.Empty;
        using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(Interface.timeOut)))
        {
            HttpResponseMessage response = await client.PostAsync(Interface.url, new FormUrlEncodedContent(form), cts.Token);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync(cts.Token);
        }
    }
}
