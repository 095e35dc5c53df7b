/*
 * Grants freeCount diamonds tied to video ads. Start hides the whole object when the feature
 * switch is off and shows the amount as "x" plus the count. The button is enabled only while an ad
 * is ready. ShowVideos disables it and requests an ad. GetFree adds the diamonds to the stored
 * balance and reports the new total through Interface.DiamondChange.
 */
using UnityEngine;

namespace UI
{
    public class GetFreeDiamondButton : MonoBehaviour
    {
        public static GetFreeDiamondButton instance;

        public int freeCount;
        public UILabel labCount;
        public UIButton btnGet;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            gameObject.SetActive(FunctionSwitchController.instance.IsShowGetFreeDiamond);
            labCount.text = "x" + freeCount;
        }

        void OnEnable()
        {
            btnGet.isEnabled = SDKManager.IsVideoAdsReady();
        }

        public void ShowVideos()
        {
            btnGet.isEnabled = false;
            BillingManager.ShowVideoAds(1);
        }

        public void GetFree()
        {
            // The balance starts from the stored value, defaulting to 0. With 3 stored and
            // freeCount 5, the new total is 8.
            GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
            GameData.diamondCount += freeCount;
            Interface.DiamondChange(GameData.diamondCount, false, null);
            btnGet.isEnabled = SDKManager.IsVideoAdsReady();
        }
    }
}
