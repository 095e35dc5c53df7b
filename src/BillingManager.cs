/*
 * Runs in-app purchases and ads through SDKManager, whose results come back asynchronously as JSON
 * strings to the _IAPCallback and _AdsCallback methods. A purchase starts in DoBilling, which
 * keeps the CostInfo and order id in fields. DoSuccess, DoFail, DoQuery and DoCancel later read
 * those fields, so DoBilling must run first. Video ads work the same way: ShowVideoAds records a
 * placement number, and DoViewVideoAds uses it to pick the reward when the SDK reports success.
 */
using System;
using UnityEngine;
using XPlugin.Data.Json;
using UI;

public class BillingManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and again by InitManager, so other scripts can reach the manager before its own
    /// Awake has run.
    /// </summary>
    public static BillingManager instance = null;
    private CostInfo costInfo;
    private string orderId;
    public bool isDebug;
    private bool isNeedShowWait = true;
    /// <summary>
    /// Static and only overwritten, so a video reward always goes to the placement of the most
    /// recent ShowVideoAds call.
    /// </summary>
    private static int showVideoAdsPos;

    void Awake()
    {
        InitManager();
    }

    void Start()
    {
        // The callbacks are registered by method name as strings, so these names must stay in step
        // with _IAPCallback and _AdsCallback.
        SDKManager.SetOrderCallback(this, "_IAPCallback");
        SDKManager.SetAdsCallback(this, "_AdsCallback");
        SDKManager.InitAds();
    }

    public void InitManager()
    {
        instance = this;
    }

    /// <summary>
    /// Returns before the purchase finishes, because the outcome arrives later through
    /// _IAPCallback. A second call before that callback replaces costInfo and orderId, so the
    /// pending result is then applied to the newer purchase.
    /// </summary>
    public void DoBilling(CostInfo costInfo)
    {
        this.costInfo = costInfo;
        if (isDebug)
        {
            // Unity's Invoke calls by name, so debug builds report success after one second
            // without contacting the SDK.
            Invoke("DoSuccess", 1F);
        }
        else
        {
            TalkingDataAnalytics.SetEvent("Pay_" + this.costInfo.value);
            orderId = UIInfo.ConvertDateTimeLong(DateTime.Now).ToString();
            TalkingDataAnalytics.CurrencyRequest(orderId, this.costInfo);
            // The payload keys are read by the SDK side and must keep these exact spellings.
            JObject jo = new JObject();
            jo["CpOrder_Id"] = orderId;
            jo["Product_Id"] = this.costInfo.payCode;
            jo["Product_Price"] = this.costInfo.value;
            jo["Role_Name"] = UserAllInfo.allInfo.username;
            SDKManager.Order(jo);
        }
    }

    public void QueryPay()
    {
    }

    /// <summary>
    /// An absent or unknown code maps to OrderResultCode.None through OptEnum and reaches the
    /// default branch, so the message is only logged.
    /// </summary>
    void _IAPCallback(string msg)
    {
        JObject jo = JObject.Parse(msg);
        var code = jo["code"].OptEnum(OrderResultCode.None);
        var _msg = jo["msg"].OptString();
        Debug.Log("_IAPCallback code=" + code + ", msg=" + _msg);

        switch (code)
        {
            case OrderResultCode.NotSupport:
                break;
            case OrderResultCode.OrderInitSuccess:
            case OrderResultCode.OrderInitFailed:
                break;
            case OrderResultCode.OrderSuccess:
                DoSuccess();
                break;
            case OrderResultCode.OrderFailed:
                DoFail();
                break;
            case OrderResultCode.CloseWaiting:
                DoCloseWaitLoading();
                break;
            case OrderResultCode.ShowWaiting:
                isNeedShowWait = true;
                DialogRootController.instance.ShowDialog(DialogType.BuyWait);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Relies on costInfo from the last DoBilling. CostSuccess runs last, after the analytics call
    /// and after the wait dialog on top has been closed.
    /// </summary>
    public void DoSuccess()
    {
        if (!isDebug)
        {
            TalkingDataAnalytics.SetEvent("Pay_Success_" + costInfo.value);
            TalkingDataAnalytics.CurrencySuccess(orderId);
        }
        if (isNeedShowWait)
        {
            DialogRootController.instance.CloseDialog();
        }
        costInfo.CostSuccess();
    }

    /// <summary>
    /// Chooses the product list from the numeric range of the code, then matches entries by string
    /// equality. With 3 sprees and 5 diamonds, "2" searches the sprees, "6" searches the diamonds
    /// and "9" matches nothing. Every entry with an equal payCode is credited. Convert.ToInt32
    /// throws on text that is not a number.
    /// </summary>
    public void DoQueryPay(string payCodeStr)
    {
        int payCode = Convert.ToInt32(payCodeStr);
        int spreeCount = DynamicSpreeController.instance.localSpreeDatas.Count;
        if (payCode <= spreeCount)
        {
            foreach (DynamicSpreeData spreeData in DynamicSpreeController.instance.localSpreeDatas)
            {
                if (spreeData.costInfo.payCode.Equals(payCodeStr))
                {
                    spreeData.CostSuccess();
                }
            }
        }
        else if (payCode <= spreeCount + DynamicDiamondController.instance.diamondDatas.Length)
        {
            for (int i = 0; i < DynamicDiamondController.instance.diamondDatas.Length; i++)
            {
                if (DynamicDiamondController.instance.diamondDatas[i].costInfo.payCode.Equals(payCodeStr))
                {
                    DynamicDiamondController.instance.diamondDatas[i].CostSuccess(null);
                }
            }
        }
    }

    public void DoFail()
    {
        if (!isDebug)
        {
            TalkingDataAnalytics.SetEvent("Pay_Fail_" + costInfo.value);
        }
        if (isNeedShowWait)
        {
            DialogRootController.instance.CloseDialog();
        }
        DialogRootController.instance.ShowDialog(DialogType.BuyFail);
    }

    public void DoCancel()
    {
        if (!isDebug)
        {
            TalkingDataAnalytics.SetEvent("Pay_Cancel_" + costInfo.value);
        }
        if (isNeedShowWait)
        {
            DialogRootController.instance.CloseDialog();
        }
        DialogRootController.instance.ShowDialog(DialogType.BuyFail);
    }

    /// <summary>
    /// The second check runs after the first close, so when a DynamicSpree dialog sits under
    /// BuyWait, both dialogs are closed in one call.
    /// </summary>
    public void DoCloseWaitLoading()
    {
        if (isNeedShowWait)
        {
            if (DialogRootController.instance.CurrentType() == DialogType.BuyWait)
            {
                DialogRootController.instance.CloseDialog();
            }
            if (DialogRootController.instance.CurrentType() == DialogType.DynamicSpree)
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }

    /// <summary>
    /// Queries the order from the last DoBilling. A result code of 10000 is treated as success and
    /// any other code as failure.
    /// </summary>
    public void DoQuery()
    {
        if (!isDebug)
        {
            TalkingDataAnalytics.SetEvent("Pay_Query_" + costInfo.value);
        }
        Interface.QueryOrder(orderId, !isNeedShowWait, delegate (int code)
        {
            if (code == 10000)
            {
                DoSuccess();
            }
            else
            {
                DoFail();
            }
        });
    }

    public void DoExit()
    {
        DialogRootController.instance.ShowDialog(DialogType.Exit);
    }

    /// <summary>
    /// Falls back to a local price string when the SDK returns nothing, e.g. value 6 gives "￥
    /// 6.00".
    /// </summary>
    public static string GetPayPrice(CostInfo _costInfo)
    {
        string price = SDKManager.GetProductInfo(_costInfo.value + "");
        if (string.IsNullOrEmpty(price))
        {
            price = "￥ " + _costInfo.value + ".00";
        }
        return price;
    }

    public static bool isThirdLogin()
    {
        return SDKManager.IsSupport("Login");
    }


    //=============================================================================================
    //=============================           Video Logic         =================================
    //=============================================================================================


    public static void ShowVideoAds(int pos = 0)
    {
        showVideoAdsPos = pos;
        SDKManager.ShowVideoAds();
    }

    /// <summary>
    /// Only AdsVideoSuccess triggers an action. Every other code, including an unparsable one, is
    /// only logged.
    /// </summary>
    void _AdsCallback(string msg)
    {
        JObject jo = JObject.Parse(msg);
        var code = jo["code"].OptEnum(AdsResultCode.None);
        var _msg = jo["msg"].OptString();
        Debug.Log("[Client] Ads AdsCallback code=" + code + ", msg=" + _msg);

        switch (code)
        {
            case AdsResultCode.NotSupport:
                break;
            case AdsResultCode.AdsInitSuccess:
                break;
            case AdsResultCode.AdsInitFailed:
                break;
            case AdsResultCode.AdsVideoSuccess:
                DoViewVideoAds();
                break;
            case AdsResultCode.AdsVideoFailed:
                break;
            default:
                break;
        }
    }


    public void DoViewVideoAds()
    {
        Debug.Log("Billing Do View Video Ads");
        // Placement 0 doubles gold and 1 grants a free diamond. Any other placement gives no
        // reward.
        switch (showVideoAdsPos)
        {
            case 0:
                PlayExeMessage.instance.ReceiveDoubleGold();
                break;
            case 1:
                GetFreeDiamondButton.instance.GetFree();
                break;
        }
    }


    public static void ShowInterAds()
    {
        SDKManager.ShowInterAds();
    }

    public static void ShowBannerAds()
    {
        SDKManager.ShowBannerAds();
    }

    public static void HideBannerAds()
    {
        SDKManager.HideBannerAds();
    }

    public static bool isNetworkConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable ? true : false;
    }
}
