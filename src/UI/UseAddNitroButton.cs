/*
 * Uses the add-nitro prop during a race and runs a two-second cooldown on the button. A click uses
 * a stored prop if any remain. Otherwise it buys one with diamonds when they cover the price, or
 * opens the prop offer. Each use sends the nitro message, disables the button and drains the
 * cooldown fill until the button re-enables. Outside the guide scene, the count label refreshes
 * each frame and uses are reported to missions and analytics.
 */
using UnityEngine;

namespace UI
{
    public class UseAddNitroButton : MonoBehaviour
    {
        public UILabel labCount;
        public UILabel labCostCount;
        public UISprite sprCDTag;
        public UISprite sprCostIcon;
        public UIButton btnUse;
        public GameObject goBuyTip;
        public GameObject goCountInfo;

        float cdTime = 0f;
        /// <summary>
        /// The prop sits at index 7 in GameData.propDatas, but its price comes from
        /// PropSelectedInfo at index 6, one lower.
        /// </summary>
        int propIndex = 7;
        int shownCount = -1;
        PropData _data;
        void OnEnable()
        {
            sprCDTag.fillAmount = 0f;
            // The cost label and icon are filled once per enable from that entry.
            _data = PropSelectedInfo.instance.propDatas[propIndex - 1];
            _data.buyCost.UpdateLabel(labCostCount);
            _data.buyCost.UpdateIcon(sprCostIcon);
            UpdateInfo();
        }

        void Update()
        {
            if (!GameData.isInGuideScene)
            {
                UpdateInfo();
            }
        }

        void UpdateInfo()
        {
            // shownCount starts at -1, so the first call always fills the label and buy tip.
            if (shownCount != GameData.propDatas[propIndex].propCount)
            {
                shownCount = GameData.propDatas[propIndex].propCount;
                labCount.text = GameData.propDatas[propIndex].propCount + string.Empty;
                goBuyTip.SetActive(GameData.propDatas[propIndex].propCount <= 0);
            }
        }

        void OnClick()
        {
            TalkingDataAnalytics.SetEvent("Button_Click_UseAddNitro");
            
            // The count is reloaded from storage before deciding, defaulting to 0, so the saved
            // value replaces the in-memory one.
            GameData.propDatas[propIndex].propCount = CommonUtil.GetDataInt("Prop" + propIndex + "Count", 0);
            if (GameData.propDatas[propIndex].propCount <= 0)
            {
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                // Example: 20 diamonds and a cost of 15 leave 5, which is sent to the server and
                // saved. With a cost of 25 the offer opens and nothing is used.
                if(GameData.diamondCount >= _data.buyCost.value)
                {
                    GameData.diamondCount -= _data.buyCost.value;
                    // A bought prop is used at once, so the prop count sent stays at its current
                    // value of zero or less.
                    Interface.DiamondBuyProp(propIndex, GameData.propDatas[propIndex].propCount, GameData.diamondCount, null);
                    TalkingDataAnalytics.ItemPurchase(_data.propInfo.type, 1, _data.buyCost);
                    CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);
                    EventController.instance.CollectDataByType(EventContentType.AddUpCostDiamond, _data.buyCost.value);
                    UpdateInfo();
                    UseAddNitro();
                }
                else//show diamond interface
                {                    
                    DynamicPropController.instance.ShowDyanmicProp(propIndex);
                }
            }
            else
            {
                // The count is decremented before it is sent. Example: 3 becomes 2, and 2 is
                // reported.
                Interface.PropCountChange(propIndex, --GameData.propDatas[propIndex].propCount, null);
                UpdateInfo();
                UseAddNitro();
            }
        }

        void UseAddNitro()
        {
            //send msg to game
            PlayExeMessage.instance.UseAddNitro();
            //set button state
            btnUse.isEnabled = false;
            // The cooldown counts down from 2 in steps of 0.01, starting with the overlay full.
            cdTime = 2;
            sprCDTag.fillAmount = 1;
            // Any countdown already running is cancelled, so only one repeating call drains the
            // cooldown.
            if (IsInvoking("UpdateCD"))
            {
                CancelInvoke("UpdateCD");
            }
            InvokeRepeating("UpdateCD", 0, 0.01f);

            if (!GameData.isInGuideScene)
            {
                MissionDataCollector.CollectBuyProp(1);

                TalkingDataAnalytics.ItemUse(_data.propInfo.type);
            }
        }

        public void UpdateCD()
        {
            cdTime -= 0.01f;
            // The fill is the remaining fraction of 2. Example: 1.5 left gives 0.75.
            sprCDTag.fillAmount = cdTime / 2f;

            // Reaching zero or below re-enables the button and stops the countdown. Float steps
            // can land slightly below zero, which this check covers.
            if(sprCDTag.fillAmount <= 0)
            {
                btnUse.isEnabled = true;
                if (IsInvoking("UpdateCD"))
                {
                    CancelInvoke("UpdateCD");
                }
            }
        }
    }
}
