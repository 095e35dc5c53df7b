/*
 * Runs the current popup ad's action on click. Each frame, it swaps the ad for a tip once that
 * ad's offer is no longer available. The check applies only at the competition and multiplayer
 * positions. A competition ad whose competition has finished, or a special spree ad that has been
 * bought and cannot be bought again, hides goAd and shows goTip. Nothing here switches them back.
 */
using UnityEngine;
namespace UI
{
    public class PopupAdsButton : MonoBehaviour
    {
        public GameObject goAd;
        public GameObject goTip;

        public PopupAdsPos showPos;

        void OnClick()
        {
            PopupAdsController.instance.currentAd.AdOperation();
        }

        void Update()
        {
            if (showPos == PopupAdsPos.Competition || showPos == PopupAdsPos.Multiplay)
            {
                if (PopupAdsController.instance.currentAd != null)
                {
                    if (PopupAdsController.instance.currentAd.type == PopupAdsType.Competition)
                    {
                        // The ad's detail string holds the numeric id of its competition.
                        // int.Parse throws if the string is not a number.
                        CompetitionDatas data = CompetitionController.instance.GetCompetitionById(int.Parse(PopupAdsController.instance.currentAd.detail));
                        if (data.isFinish == 1)
                        {
                            goAd.SetActive(false);
                            goTip.SetActive(true);
                        }
                    }
                    if (PopupAdsController.instance.currentAd.type == PopupAdsType.SpecialSpree)
                    {
                        DynamicSpreeData data = DynamicSpreeController.instance.GetSpreeDataById(int.Parse(PopupAdsController.instance.currentAd.detail));
                        // A spree that allows buying more keeps its ad visible even after
                        // purchase.
                        if (data.isBuyMore == false && data.hasBuy == true)
                        {
                            goAd.SetActive(false);
                            goTip.SetActive(true);
                        }
                    }
                }
            }

        }
    }
}
