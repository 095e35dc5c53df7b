/*
 * On each enable, shows an interstitial ad unless the first spree has been bought. It shows the
 * video button only when a video ad is ready. ShowVideos hides that button before playing a video
 * ad.
 */
using UnityEngine;

namespace UI
{
    public class ShowVideosButton : MonoBehaviour
    {
        public GameObject goVideosBtn;
        
        void OnEnable()
        {
            if (!GameData.hasBuyFirstSpree)
            {
                BillingManager.ShowInterAds();
            }
            goVideosBtn.SetActive(SDKManager.IsVideoAdsReady());
        }

        public void ShowVideos()
        {
            goVideosBtn.SetActive(false);
            BillingManager.ShowVideoAds(0);
        }
    }
}
