/*
 * Describes the diamond packs on sale and picks one for a given need. On Awake,
 * DynamicDiamondController picks one of two inspector arrays and sorts it by ascending count. Its
 * lookups scan that sorted array, so the first match is the smallest qualifying pack.
 * DynamicDiamondData.Cost runs the pack's CostInfo payment, and its callback calls CostSuccess,
 * which credits the diamonds, plays the purchase sound and reports the top-up. Other code reaches
 * the controller through the static instance, which is set only once Awake has run.
 */
using RENRELOR;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [Serializable]
    public class DynamicDiamondData
    { 
        public int diamondId;  
        public int count;
        public CostInfo costInfo;
        public bool isHot;

        public void Cost(){
        	costInfo.Cost (null, (isSuccess) => {
        		CostSuccess();
        	});
        }
        /// <summary>
        /// Reloads the stored diamond total before adding count, so the new total is based on the
        /// persisted figure rather than the in-memory one. When next is given, it receives true and
        /// the success popup is not shown.
        /// </summary>
        public void CostSuccess(Action<bool> next = null)
        {
            GameData.diamondCount = CommonUtil.GetDataInt ("DiamondCount", 20);
            Interface.DiamondChange(GameData.diamondCount + count, true, (ondone) =>{
                SoundManager.instance.PlayBuySuccess ();
                if (next != null) {
                    next(true);
                }else{
                   costInfo.ShowSuccess();
                }
            });
            // The recharge flag is set only while it is still false and only for a purchase whose
            // cost value is at least 6.
            if (costInfo.value >= 6 && !GameData.hasRechargeDiamond)
            {
                Interface.HasRechargeDiamond(null);
            }
            EventController.instance.CollectDataByType(EventContentType.AddUpRecharge, count);
            // The reported reward is the bonus over the base conversion: count minus value times
            // YuanToDiamond.
            TalkingDataAnalytics.CurrencyReward (count - costInfo.value * CostInfo.YuanToDiamond, false, "充值钻石");
        }
    }
    public class DynamicDiamondController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the lookups below fail with a null reference if they are called before
        /// any controller has awakened.
        /// </summary>
        public static DynamicDiamondController instance;
        public DynamicDiamondData[] diamondDatas;
        public DynamicDiamondData[] bigDiamond;
        public DynamicDiamondData[] smallDiamond;
        public bool isBig = true;
        /// <summary>
        /// Rebuilt by InitPriceMap on each Awake; it is cleared first so that a second Awake does
        /// not throw on duplicate keys.
        /// </summary>
        public static Dictionary<int, float> priceMap = new Dictionary<int, float>(); 
        static void InitPriceMap()
        {
            priceMap.Clear();
            priceMap.Add(1, .16f);
            priceMap.Add(2, .33f);
            priceMap.Add(6, .99f);
            priceMap.Add(8, 1.33f);
            priceMap.Add(10, 1.66f);
            priceMap.Add(18, 2.99f);
            priceMap.Add(20, 3.33f);
            priceMap.Add(25, 4.16f);
            priceMap.Add(30, 4.99f);
        }
        void Awake()
        {
            instance = this;
            InitPriceMap();
            // The array is chosen once here; changing isBig later does not swap it.
            diamondDatas = isBig?bigDiamond : smallDiamond;
            this.UpdateDiamondData();
        }
        /// <summary>
        /// The lookup methods below rely on this ascending sort by count to return the smallest
        /// match first.
        /// </summary>
        public void UpdateDiamondData(){
            Array.Sort(diamondDatas, (d1, d2) =>
            {
                return d1.count.CompareTo(d2.count);
            });
        }
        public DynamicDiamondData GetDiamondDataById(int diamondId)
        {
            for (int i = 0; i < diamondDatas.Length; i++)
            {
                if (diamondDatas[i].diamondId == diamondId)
                {
                    return diamondDatas[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first, and so smallest, pack whose count covers needCount, or the largest
        /// pack if none does. With counts 60, 300 and 980, a need of 250 returns the 300 pack and a
        /// need of 5000 returns the 980 pack. An empty array throws.
        /// </summary>
        public DynamicDiamondData GetDiamondDataByNeedCount(int needCount){
        	for (int i = 0; i < diamondDatas.Length; i++)
            {
                if (needCount <= diamondDatas[i].count)
                {
                    return diamondDatas[i];
                }
            }
            return diamondDatas[diamondDatas.Length - 1];
        }
        /// <summary>
        /// Same scan on costInfo.value. The array is sorted by count alone, so this finds the
        /// lowest price only when prices rise with counts.
        /// </summary>
        public DynamicDiamondData GetDiamondDataByPayValue(int payValue){
            for (int i = 0; i < diamondDatas.Length; i++)
            {
                if (payValue <= diamondDatas[i].costInfo.value)
                {
                    return diamondDatas[i];
                }
            }
            return diamondDatas[diamondDatas.Length - 1];
        }
        /// <summary>
        /// The comparison is strictly greater. If no pack is larger, it wraps around to the
        /// smallest pack.
        /// </summary>
        public DynamicDiamondData GetBiggerThan(int count)
        {
            for (int i = 0; i < diamondDatas.Length; i++)
            {
                if (count < diamondDatas[i].count)
                {
                    return diamondDatas[i];
                }
            }
            return diamondDatas[0];
        }
        /// <summary>
        /// Scans from the largest pack down for the first count strictly below the given one. If
        /// none is smaller, it returns the last, largest entry.
        /// </summary>
        public DynamicDiamondData GetSmallerThan(int count)
        {
            for (int i = diamondDatas.Length - 1; i >= 0; i--)
            {
                if (count > diamondDatas[i].count)
                {
                    return diamondDatas[i];
                }
            }
            return diamondDatas[diamondDatas.Length - 1];
        }
    }
}
