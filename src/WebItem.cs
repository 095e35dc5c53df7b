using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// One server call: module M, action A and parameters P. WebManager fills Success, CallBackType
/// and content (the answer's text) before it calls Callback.
/// </summary>
public class WebItem
{
    public string M;
    public string A;
    public JArray P;
    public Action<WebItem> Callback;
    public bool Success;
    public WebCallBackType CallBackType;
    public string content;
}
