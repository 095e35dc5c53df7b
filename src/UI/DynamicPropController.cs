/*
 * Offers props for direct purchase in diamonds. DynamicPropController holds the configured
 * DynamicPropData entries and remembers which prop id to show before opening the prop-deficiency
 * dialog, which reads it back through GetSeletedDyanmicProp. Each DynamicPropData prices its
 * quantity from the prop's buy cost. When auto-pay is on or an immediate buy is asked for, it
 * first buys the matching diamond pack and then spends the diamonds. Otherwise it spends diamonds
 * the player already owns, or queues the amount and opens the shortage dialog.
 */
using RENRELOR;
using System;
using UnityEngine;

namespace UI
{
    [Serializable]
    public class DynamicPropData
    { 
        public int propId;
        public int backCount;
        private PropData _propData;
        public PropData PropData{
            get{
                if (_propData == null)
                {
                    // propId is 1-based here, so it indexes propDatas at propId - 1. The result is
                    // cached after the first read.
                    _propData = PropSelectedInfo.instance.propDatas[propId - 1];
                }
                return _propData;
            }
        }
        private int propCount;
        public int PropCount{
            get{
                return propCount;
            }
            set{
                // The quantity never drops below 1; zero or negative values become 1.
                propCount = value <= 0 ? 1 : value;
            }
        }
        private DynamicDiamondData _diamondData = null;
        public DynamicDiamondData DiamondData
        {
            get
            {
                // Cached on first access, so the pack stays the one chosen for the quantity at
                // that moment even if PropCount changes afterwards.
                if (_diamondData == null)
                {
                    _diamondData = DynamicDiamondController.instance.GetDiamondDataByNeedCount(DiamondCount);
                }
                return _diamondData;
            }
        }
        private int diamondCount;
        public int DiamondCount{
            get{
                // Recomputed on every read; for example, 3 props with a buy cost of 10 give 30
                // diamonds.
                return this.PropCount * this.PropData.buyCost.value;
            }
        }

        public void Cost(bool isBuyNow = false){
            if (FunctionSwitchController.instance.IsAutoPay || isBuyNow)
            {
                // The diamond pack is credited first, and then the props are bought from the new
                // balance.
                DiamondData.costInfo.Cost(null, (isSuccess) => {
                    DiamondData.CostSuccess();
                    CostSuccess();
                });
            }else{
                if (DiamondCount > GameData.diamondCount)
                {
                    DiamondBuyQueue.instance.AddBuyProp(DiamondCount);
                    // The shortfall shown to the player; 30 needed with 12 owned gives 18.
                    DiamondDeficiencyDialog.ShortDiamond = DiamondCount - GameData.diamondCount;
                    DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
                }else{
                    CostSuccess();
                }
            }
        }
        void CostSuccess()
        {
            TalkingDataAnalytics.ItemPurchase(this.PropData.propInfo.type, this.PropCount, this.DiamondCount * CostInfo.DiamondToGold);
            // GameData.diamondCount is reduced inline before the call, and the prop total sent is
            // the current count plus PropCount.
            Interface.DiamondBuyProp (propId, GameData.propDatas[propId].propCount + PropCount, GameData.diamondCount = GameData.diamondCount - DiamondCount, (ondone) => {
                DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
            });
        }

    }
    public class DynamicPropController : MonoBehaviour
    {
        public static DynamicPropController instance;
        public DynamicPropData[] propDatas;
        public DynamicPropData GetDynamicPropById(int propId)
        {
            for (int i = 0; i < propDatas.Length; i++)
            {
                if (propDatas[i].propId == propId)
                {
                    return propDatas[i];
                }
            }
            return null;
        }
        private int showPropId;
        public DynamicPropData GetSeletedDyanmicProp(){
            return GetDynamicPropById(showPropId);
        }
        public void ShowDyanmicProp(int propId){
            showPropId = propId;
            DialogRootController.instance.ShowDialog(DialogType.PropDeficiency);
        }
        void Awake()
        {
            instance = this;
        }
    }
}
