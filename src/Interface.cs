/*
 * Holds the shared state behind the static request methods in the other parts of this partial
 * class. Awake picks the base URL once, hands the timeout on to GameData and sets the single
 * instance. isNetworkConnected gates every outgoing write, and ShowWaiting opens or closes the
 * NetworkWaiting dialog around requests that block the UI.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// Web请求接口。
/// </summary>
public partial class Interface : MonoBehaviour
{
    /// <summary>
    /// 域名。
    /// </summary>
    public static string url = string.Empty;

    /// <summary>
    /// Debug域名。
    /// </summary>
    public string DebugURL = string.Empty;

    /// <summary>
    /// 当前打包平台为Android时请求的域名。
    /// </summary>
    public string AndroidProductURL = string.Empty;

    /// <summary>
    /// 当前打包平台为iOS时请求的域名。
    /// </summary>
    public string iOSProductURL = string.Empty;

    /// <summary>
    /// 请求超时时限。
    /// </summary>
    public static float timeOut = 8f;

    /// <summary>
    /// 当前正在处理中的回调对象。
    /// </summary>
    public static WebItem webItem = new WebItem();

    /// <summary>
    /// 唯一实例。
    /// </summary>
    public static Interface instance;

    /// <summary>
    /// 场景UI摄像机。
    /// </summary>
    public static UICamera Camera;

    /// <summary>
    /// 开启等待界面时刻的时间。
    /// </summary>
    public static float timeNow;

    /// <summary>
    /// 调试模式。
    /// </summary>
    public bool isTestNoConnect;

    /// <summary>
    /// 是否开启调试模式。
    /// </summary>
    public bool isDebug;

    /// <summary>
    /// 打包平台标记。
    /// </summary>
    public bool isIOS;

    #region -- Unity底层函数。
    /// <summary>
    /// isDebug takes precedence over isIOS, so a debug build uses DebugURL whatever the platform
    /// flag says. Otherwise isIOS selects iOSProductURL, and every other case falls back to
    /// AndroidProductURL.
    /// </summary>
    void Awake()
    {
        if (isDebug)
        {
            url = DebugURL;
        }
        else if (isIOS)
        {
            url = iOSProductURL;
        }
        else
        {
            url = AndroidProductURL;
        }

        // isNetworkConnected reads instance, so static request methods must not run before this
        // Awake has executed.
        instance = this;
        // GameData gets its own float copy, so changing timeOut later does not update it.
        GameData.timeOut = timeOut;
    }
    #endregion
    /// <summary>
    /// 判断当前设备是否可用网络。
    /// </summary>
    /// <returns> 返回True表示网络可用，Flase反之。 </returns>
    public static bool isNetworkConnected()
    {
        // isTestNoConnect forces the offline path, so write methods keep their local update and
        // send nothing.
        if (instance.isTestNoConnect)
        {
            return false;
        }

        return BillingManager.isNetworkConnected();
    }

    /// <summary>
    /// 显示或关闭当前等待UI。
    /// </summary>
    /// <param name="isShow"> 显示为True，关闭为False。 </param>
    public static void ShowWaiting(bool isShow)
    {
        if (DialogRootController.instance == null)
        {
            return;
        }

        if (isShow)
        {
            // Unscaled time keeps the recorded moment independent of Time.timeScale.
            timeNow = Time.unscaledTime;
            DialogRootController.instance.ShowDialog(DialogType.NetworkWaiting);
        }
        else
        {
            // A call with false closes only the waiting dialog, never some other dialog that is
            // currently on top.
            if (DialogRootController.instance.CurrentType() == DialogType.NetworkWaiting)
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
