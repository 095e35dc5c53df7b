/*
 * Loads bundles of items from server JSON, decides which bundle to show, and grants its contents
 * after payment. DynamicSpreeController starts from the inspector list. UpdateSpreeData replaces
 * that list with parsed entries, and UpdateSpreeShowInfo maps display points to bundle ids.
 * ShowSpree prefers a popup ad for the bundle; otherwise it stores the bundle as currentSpree and
 * opens the bundle dialog. A purchase goes through DynamicSpreeData.BuySpree, which pays via
 * CostInfo. CostSuccess then sends DataForServer to the server, and in its callback GetAward
 * applies the same items locally, persists them and marks one-time bundles as bought.
 */
using RENRELOR;
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace UI
{
    public class DynamicSpreeController : MonoBehaviour
    {   
        public static DynamicSpreeController instance;
        [HideInInspector]
        public List<DynamicSpreeData> spreeDatas;
        public List<DynamicSpreeData> localSpreeDatas;
        public DynamicSpreeShowInfo[] spreeShowInfos;
        public DynamicSpreeData currentSpree;
        private JObject tempAward;
        /// <summary>
        /// Scratch state reused across calls: priceParts holds the split price of the entry being
        /// parsed, and tempIndex the next slot in spreeShowInfos.
        /// </summary>
        private string[] priceParts;
        private int tempIndex;
        void Awake()
        {
            // Until server data arrives, lookups run on the inspector-configured bundles.
            spreeDatas = localSpreeDatas;
            instance = this;
        }
        /// <summary>
        /// Replaces the whole list. Each entry must carry id, name, icon, hot, buy_more, receive,
        /// type and price, since a missing key gives a null token and ToString then throws. The
        /// award key may be absent or not an array, which leaves the bundle with no contents.
        /// </summary>
        public void UpdateSpreeData(JToken data){
            spreeDatas = new List<DynamicSpreeData>();
            DynamicSpreeData _data;
            DynamicSpreeItem _item;
            foreach(JToken jt in data){
                _data = new DynamicSpreeData();
                int.TryParse(jt["id"].ToString(), out _data.spreeId);
                _data.spreeName = jt["name"].ToString();
                _data.iconName = jt["icon"].ToString();
                JArray awardArray = jt["award"] as JArray;
                if (awardArray != null)
                {
                    for (int i = 0; i < awardArray.Count; i++)
                    {
                        _item = new DynamicSpreeItem();
                        JArray item = awardArray[i] as JArray;
                        // Each award entry is a two-element array of item id and count. A value
                        // that fails to parse becomes 0, and a count of 0 is skipped later when
                        // the items are granted.
                        int.TryParse(item[0].ToString(), out _item.itemId);
                        int.TryParse(item[1].ToString(), out _item.count);
                        _data.contents.Add(_item); 
                    }
                }
                // These flags are true only for the exact string "1".
                _data.isHot = jt["hot"].ToString().Equals("1");
                _data.isBuyMore = jt["buy_more"].ToString().Equals("1"); 
                _data.isReceive = jt["receive"].ToString().Equals("1");
                // The bought state comes from local storage, keyed by the bundle id, not from the
                // server.
                _data.hasBuy = CommonUtil.GetDataBool("Spree" + _data.spreeId, false);
                // int.Parse throws on a non-numeric type, which aborts the rest of the list.
                _data.costType = (SpreeCostType)(int.Parse(jt["type"].ToString()));
                // The price is a comma-separated list. RMBBuy and Cash expect a pay code and a
                // value, while the other types read only the first entry.
                priceParts = jt["price"].ToString().Split(',');
                // Cost types not listed here keep the default CostInfo from the field initializer.
                switch (_data.costType)
                {
                    case SpreeCostType.FirstSpree:
                        _data.costInfo.payCode = string.Empty;
                        int.TryParse(priceParts[0], out _data.costInfo.value);
                        // Integer division truncates: "1990" becomes 19 and "50" becomes 0.
                        _data.costInfo.value = _data.costInfo.value / 100;
                        _data.costInfo.type = CostType.Yuan;
                        break;
                    case SpreeCostType.DiamondBuy:
                        _data.costInfo.payCode = string.Empty;
                        int.TryParse(priceParts[0], out _data.costInfo.value);
                        _data.costInfo.value = _data.costInfo.value / 100;
                        _data.costInfo.type = CostType.Diamond;
                        break;
                    case SpreeCostType.RMBBuy:
                    case SpreeCostType.Cash:
                        _data.costInfo.payCode = priceParts[0];
                        int.TryParse(priceParts[1], out _data.costInfo.value);
                        _data.costInfo.value = _data.costInfo.value / 100;
                        _data.costInfo.type = CostType.Yuan;
                        break;
                }
                spreeDatas.Add(_data);
            }
        }
        public void UpdateSpreeShowInfo(JToken data){
            if (data == null)
                return;
            // Fills slots in order, so the nth id gets showPointIndex n (1-based). Slots beyond
            // the number of ids keep their old values, and more ids than slots throws an index
            // error.
            tempIndex = 0;
            foreach (JToken spreeIdToken in data)
            {
                spreeShowInfos[tempIndex].showPointIndex = tempIndex + 1;
                int.TryParse(spreeIdToken.ToString(), out spreeShowInfos[tempIndex].showSpreeId);
                tempIndex++;
            }
        }
        public DynamicSpreeData GetSpreeDataById(int spreeId)
        {
            for (int i = 0; i < spreeDatas.Count; i++)
            {
                if (spreeDatas[i].spreeId == spreeId)
                {
                    return spreeDatas[i];
                }
            }
            return null;
        }
        public DynamicSpreeData GetSeletedData(){
            return currentSpree;
        }
        public bool ShowSpree(int spreeId)
        {
            // A popup ad for this bundle takes priority and is shown even if the bundle is unknown
            // or already bought.
            PopupAds _showAd = PopupAdsController.instance.GetAd(PopupAdsType.Spree, PopupAdsPos.PopupDialog, spreeId.ToString());
            if (_showAd != null)
            {
                DialogRootController.instance.ShowDialog(DialogType.PopAds);
                PopupAdsDialog.Instance.ShowAd(_showAd);
                return true;
            }else{
                DynamicSpreeData _data = GetSpreeDataById(spreeId);
                if (_data != null)
                {
                    // A one-time bundle that has already been bought is not shown, and the call
                    // returns false.
                    if (!_data.isBuyMore && _data.hasBuy)
                    {
                        return false;
                    }
                    // The dialog reads this field back through GetSeletedData, so it must be set
                    // before ShowDialog.
                    currentSpree = _data;
                    DialogRootController.instance.ShowDialog(DialogType.DynamicSpree);
                    return true;
                }
                return false;
            }
        }
        public bool ShowSpreeByPointIndex(int showPointIndex){
            for (int i = 0; i < spreeShowInfos.Length; i++)
            {
                if (spreeShowInfos[i].showPointIndex == showPointIndex)
                {
                    return ShowSpree(spreeShowInfos[i].showSpreeId);
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the id of the first bundle whose contents include the given motor, or -1 if none
        /// does.
        /// </summary>
        public int GetSpreeIdByMotor(int motorIndex){
            int spreeId = -1;
            for (int i = 0; i < spreeDatas.Count; i++)
            {
                if (spreeDatas[i].hasMotor(motorIndex))
                {
                    spreeId = spreeDatas[i].spreeId;
                    break;
                }
            }
            return spreeId;
        }
        public bool isSpreeContainMotor(int motorIndex){
            int spreeId = GetSpreeIdByMotor(motorIndex);
            if (spreeId == -1)
            {
                return false;
            }else{
                return true;
            }
        }
        public bool ShowSpreeByMotor(int motorIndex){
            int spreeId = GetSpreeIdByMotor(motorIndex);
            // With no matching bundle, -1 is passed on, and the result depends on whether an ad or
            // bundle exists under that id.
            return ShowSpree(spreeId);
        }
        public void TryBuySpree(DynamicSpreeData _data){
        	if (_data == null)
        		return;
              // A first-purchase bundle is granted directly once a diamond recharge has been made.
              // Otherwise, the dialog closes and the diamond store opens, so the player recharges
              // first. Other types are paid through BuySpree.
              if (_data.costType == SpreeCostType.FirstSpree)
              {
                   if (GameData.hasRechargeDiamond)
                   {
                   	_data.CostSuccess();
		        }else
                   {
		        	DialogRootController.instance.CloseDialog();
                        StoreBoardController.instance.ShowDiamond();
		        }
              }else{
                  TalkingDataAnalytics.SetEvent("Button_Click_Buy_Spree_" + _data.spreeId);
		        _data.BuySpree();
              }
        }
        public bool HasFirstSpree()
        {
            // An empty list and a list without a FirstSpree entry both return false.
            if (spreeDatas.Count != 0)
            {
                foreach (DynamicSpreeData item in spreeDatas)
                {
                    if (item.costType == SpreeCostType.FirstSpree)
                    {
                        return true;
                    }
                }
                return false;
            }else
            {
                return false;
            }
        }
    }
	/// <summary>
	/// One bundle: its parsed fields, item list and cost, plus the logic that builds the award
	/// request and grants the items.
	/// </summary>
	[Serializable]
    public class DynamicSpreeData
    { 
        public int spreeId;
        public string spreeName;
        public string iconName;
        public bool isHot;
        public bool isBuyMore;
        public bool hasBuy;
        public bool isReceive;
        public bool isConvert;
        public SpreeCostType costType;
        public CostInfo costInfo = new CostInfo();
        public List<DynamicSpreeItem> contents = new List<DynamicSpreeItem>();
        private Dictionary<string, int> dataForServer;
        /// <summary>
        /// Builds a fresh map of resulting totals, not deltas. Each key gets the current stored
        /// amount plus the item count, and repeated items with the same id add on. Items with a
        /// count of 0 or less are skipped. For example, stored gold of 500 with two gold items of
        /// 100 and 50 gives g = 650.
        /// </summary>
        public Dictionary<string, int> DataForServer{
        	get{
				dataForServer = new Dictionary<string, int>();
				for (int i = 0; i < contents.Count ; i++)
				{
					if (contents[i].count <= 0)
						continue;
					switch (contents[i].itemId)
					{
						case 0:
                            if (dataForServer.ContainsKey("g"))
							{
                                dataForServer["g"] += contents[i].count;
							}else{
								// Gold and diamonds are reread from storage before the count is
								// added; prop and weapon totals come from GameData as they stand.
								GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
                                dataForServer.Add("g", GameData.goldCount + contents[i].count);
							}
						break;
						case 1:
                            if (dataForServer.ContainsKey("d"))
							{
                                dataForServer["d"] += contents[i].count;
							}else{
								GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                                dataForServer.Add("d", GameData.diamondCount + contents[i].count);
							}
						break;
						case 2:
                            if (dataForServer.ContainsKey("p6"))
							{
                                dataForServer["p6"] += contents[i].count;
							}else{
                                // Item ids 2 to 7 map to props 6, 1, 2, 3, 4 and 5, and ids 8 to
                                // 10 map to weapons 3, 2 and 1. GetAward uses the same mapping, so
                                // the two must change together.
                                dataForServer.Add("p6", GameData.propDatas[6].propCount + contents[i].count);
							}
						break;
						case 3:
                            if (dataForServer.ContainsKey("p1"))
							{
                                dataForServer["p1"] += contents[i].count;
							}else{
                                dataForServer.Add("p1", GameData.propDatas[1].propCount + contents[i].count);
							}
						break;
						case 4:
                            if (dataForServer.ContainsKey("p2"))
							{
                                dataForServer["p2"] += contents[i].count;
							}else{
                                dataForServer.Add("p2", GameData.propDatas[2].propCount + contents[i].count);
							}
						break;
						case 5:
                            if (dataForServer.ContainsKey("p3"))
							{
                                dataForServer["p3"] += contents[i].count;
							}else{
                                dataForServer.Add("p3", GameData.propDatas[3].propCount + contents[i].count);
							}
						break;
						case 6:
                            if (dataForServer.ContainsKey("p4"))
							{
                                dataForServer["p4"] += contents[i].count;
							}else{
                                dataForServer.Add("p4", GameData.propDatas[4].propCount + contents[i].count);
							}
						break;
						case 7:
                            if (dataForServer.ContainsKey("p5"))
							{
                                dataForServer["p5"] += contents[i].count;
							}else{
                                dataForServer.Add("p5", GameData.propDatas[5].propCount + contents[i].count);
							}
						break;
						case 8:
							if (dataForServer.ContainsKey("w3"))
							{
                                dataForServer["w3"] += contents[i].count;
							}else{
                                dataForServer.Add("w3", GameData.weaponDatas[3].weaponCount + contents[i].count);
							}
						break;
						case 9:
                            if (dataForServer.ContainsKey("w2"))
							{
                                dataForServer["w2"] += contents[i].count;
							}else{
                                dataForServer.Add("w2", GameData.weaponDatas[2].weaponCount + contents[i].count);
							}
						break;
						case 10:
                            if (dataForServer.ContainsKey("w1"))
							{
                                dataForServer["w1"] += contents[i].count;
							}else{
                                dataForServer.Add("w1", GameData.weaponDatas[1].weaponCount + contents[i].count);
							}
						break;
						case 11:
							// For a motor item, count is the motor index. A still-locked motor is
							// sent under m; an already-unlocked one is turned into its unlock cost
							// in gold or diamonds, with Lottery counted as diamonds.
							MotorData nextMotor = MotorShowController.instance.GetMotorDataFromBack(contents[i].count);
							if (nextMotor.isLock)
							{
								// Add throws ArgumentException if a second locked motor item
								// appears; the same holds for season items under s.
								dataForServer.Add("m", contents[i].count);
							}else{
								switch (nextMotor.unLockCost.type)
								{
									case CostType.Gold:
										if (dataForServer.ContainsKey("g"))
										{
                                            dataForServer["g"] += nextMotor.unLockCost.value;
										}else{
											GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
                                            dataForServer.Add("g", GameData.goldCount + nextMotor.unLockCost.value);
										}
									break;
									case CostType.Diamond:
									case CostType.Lottery:
										if (dataForServer.ContainsKey("d"))
										{
                                            dataForServer["d"] += nextMotor.unLockCost.value;
										}else{
											GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                                            dataForServer.Add("d", GameData.diamondCount + nextMotor.unLockCost.value);
										}
									break;
								}
							}
						break;
						case 12:
							// The season value is sent as given, not added to a stored total.
							dataForServer.Add("s", contents[i].count);
						break;
						case 13:
						if (dataForServer.ContainsKey("p7"))
						{
						    dataForServer["p7"] += contents[i].count;
						}
						else
						{
						    dataForServer.Add("p7", GameData.propDatas[7].propCount + contents[i].count);
                        }
                        break;
					}
				}
				// A first-purchase bundle also carries f = 1.
				if (costType == SpreeCostType.FirstSpree)
					dataForServer.Add("f", 1);
				return dataForServer;
			}
        }
		public bool hasMotor(){
			for (int i = 0; i < contents.Count; i++)
			{
				if (contents[i].isMotor())
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Returns the count of the first motor item, which is the motor index, or -1 if the bundle
        /// has no motor.
        /// </summary>
        public int GetMotorId()
        {
            for (int i = 0; i < contents.Count; i++)
            {
                if (contents[i].isMotor())
                {
                    return contents[i].count;
                }
            }
            return -1;
        }
		/// <summary>
		/// Same scan as hasMotor(), but it matches only the given motor index.
		/// </summary>
		public bool hasMotor(int index){
			for (int i = 0; i < contents.Count; i++)
			{
				if (contents[i].isMotor(index))
				{
					return true;
				}
			}
			return false;
		}
		public bool hasSeason(){
			for (int i = 0; i < contents.Count; i++)
			{
				if (contents[i].isSeason())
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// After a successful payment, a diamond-priced bundle deducts its cost locally and records
        /// the spend before the award request. Other cost types rely on the payment alone.
        /// </summary>
        public void BuySpree()
        {
        	costInfo.Cost(null, (isSuccess) => {
        		if (costInfo.type == CostType.Diamond)
        		{
        			Interface.DiamondChange(GameData.diamondCount - costInfo.value);
        			EventController.instance.CollectDataByType(EventContentType.AddUpCostDiamond, costInfo.value);
        		}
        		this.CostSuccess();
        	});
        }
        public void CostSuccess()
        {
            // The award map is built from the totals at call time, and GetAward runs only in the
            // server callback. After that, the bundle dialog closes if it is on top and the
            // success dialog opens.
            Interface.GetSpreeAward(DataForServer, (ondone) =>
            {
                GetAward();
                if (DialogRootController.instance.CurrentType() == DialogType.DynamicSpree)
                {
                    DialogRootController.instance.CloseDialog();
                }
                SoundManager.instance.PlayBuySuccess();
                DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
            });
        }
        public void GetAward()
        {
            // isConvert is reset on each grant and ends true only when an already-unlocked motor
            // is turned into currency.
            isConvert = false;
            
			for (int i = 0; i < contents.Count ; i++)
			{
                if (contents[i].count <= 0)
					continue;
				switch (contents[i].itemId)
				{
					case 0:
                        // Mirrors DataForServer: each item updates UserAllInfo, GameData and local
                        // storage, then reports to analytics. Gold and diamonds are rebuilt from
                        // the stored value plus the count, while props and weapons add to the
                        // GameData count.
                        UserAllInfo.allInfo.gold = GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500) + contents[i].count;
                        CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold, true);
						TalkingDataAnalytics.CurrencyReward(contents[i].count, true, spreeName);
					break;
					case 1:
                        UserAllInfo.allInfo.diamond = GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20) + contents[i].count;
                        CommonUtil.SetDataInt("DiamondCount", UserAllInfo.allInfo.diamond, true);
						TalkingDataAnalytics.CurrencyReward(contents[i].count, false, spreeName);
					break;
					case 2:
						UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);
						TalkingDataAnalytics.ItemPurchase("导弹", contents[i].count);
					break;
					case 3:
						UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);
						TalkingDataAnalytics.ItemPurchase("开局冲刺", contents[i].count);
					break;
					case 4:
						UserAllInfo.allInfo.propDatas[2].propCount = GameData.propDatas[2].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 2 + "Count", GameData.propDatas[2].propCount, true);
						TalkingDataAnalytics.ItemPurchase("氮气翻倍", contents[i].count);
					break;
					case 5:
						UserAllInfo.allInfo.propDatas[3].propCount = GameData.propDatas[3].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount, true);
						TalkingDataAnalytics.ItemPurchase("抵御伤害", contents[i].count);
					break;
					case 6:
						UserAllInfo.allInfo.propDatas[4].propCount = GameData.propDatas[4].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 4 + "Count", GameData.propDatas[4].propCount, true);
						TalkingDataAnalytics.ItemPurchase("重置加速", contents[i].count);
					break;
					case 7:
						UserAllInfo.allInfo.propDatas[5].propCount = GameData.propDatas[5].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 5 + "Count", GameData.propDatas[5].propCount, true);
						TalkingDataAnalytics.ItemPurchase("提升属性", contents[i].count);
					break;
					case 8:
						UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount += contents[i].count;
						CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);
						TalkingDataAnalytics.ItemPurchase("仙人掌", contents[i].count);
					break;
					case 9:
						UserAllInfo.allInfo.weaponDatas[2].weaponCount = GameData.weaponDatas[2].weaponCount += contents[i].count;
						CommonUtil.SetDataInt("Weapon" + 2 + "Count", GameData.weaponDatas[2].weaponCount, true);
						TalkingDataAnalytics.ItemPurchase("链条", contents[i].count);
					break;
					case 10:
						UserAllInfo.allInfo.weaponDatas[1].weaponCount = GameData.weaponDatas[1].weaponCount += contents[i].count;
						CommonUtil.SetDataInt("Weapon" + 1 + "Count", GameData.weaponDatas[1].weaponCount, true);
						TalkingDataAnalytics.ItemPurchase("棒球棍", contents[i].count);
					break;
					case 11:
						MotorData nextMotor = MotorShowController.instance.GetMotorDataFromBack(contents[i].count);
						if (nextMotor.isLock)
						{
                            // Unlocks the motor, clears its hired flag, persists both and
                            // refreshes the motor data. In the garage, it switches to this motor
                            // if another one is selected and starts the buy-button animation.
                            GameData.motorDatas[contents[i].count].isLock = UserAllInfo.allInfo.motorDatas[contents[i].count].isLock = false;
                            CommonUtil.SetDataBool("Motor" + contents[i].count + "Lock", false);
							GameData.motorDatas[contents[i].count].isHired = UserAllInfo.allInfo.motorDatas[contents[i].count].isHired = false;
							CommonUtil.SetDataBool("Motor" + contents[i].count + "Hired", false);
							nextMotor.Update();
                            TalkingDataAnalytics.ItemPurchase("购买摩托:" + MotorShowController.instance.GetMotorDataFromBack(contents[i].count).motorName, 1);
							if (MenuRootController.instance.currentType() == MenuType.GARAGE)
							{
								if (MotorShowController.instance.SelectedMotor().motorIndex != contents[i].count)
								{
									MotorShowController.instance.ShowByRealIndex(contents[i].count);
								}
								BuyMotorButton.instance.StartAnimation();
							}
						}else{
							// The motor is already unlocked, so the player gets its unlock cost
							// instead, matching the conversion in DataForServer.
							switch (nextMotor.unLockCost.type)
							{
								case CostType.Gold:
                                    UserAllInfo.allInfo.gold = GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500) + nextMotor.unLockCost.value;
                                    CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold, true);
									TalkingDataAnalytics.CurrencyReward(nextMotor.unLockCost.value, true, spreeName);
								break;
								case CostType.Diamond:
								case CostType.Lottery:
                                    UserAllInfo.allInfo.diamond = GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20) + nextMotor.unLockCost.value;
                                    CommonUtil.SetDataInt("DiamondCount", UserAllInfo.allInfo.diamond, true);
									TalkingDataAnalytics.CurrencyReward(nextMotor.unLockCost.value, false, spreeName);
								break;
							}
							isConvert = true;
						}
					break;
					case 12:
						// A season count of n unlocks seasons 1 through n-1, each with its first
						// level. A count of 3 unlocks seasons 1 and 2, and a count of 1 unlocks
						// nothing.
						for (int j = 1; j < contents[i].count; j++)
						{
                            GameData.seasonDatas[j].isLock = UserAllInfo.allInfo.seasonDatas[j].isLock = false;
                            CommonUtil.SetDataBool("Season" + j + "Lock", false);
						    GameData.seasonDatas[j].levelDatas[0].isLock = UserAllInfo.allInfo.seasonDatas[j].levelDatas[0].isLock = false;
							TalkingDataAnalytics.ItemPurchase("关卡解锁S:" + j + "L:0", 1);
							CommonUtil.SetDataBool("Season" + j + "Level" + 0 + "Lock", false);
                            TalkingDataAnalytics.ItemPurchase("赛季解锁S:" + j, 1);
						}
					break;
					case 13:
						UserAllInfo.allInfo.propDatas[7].propCount = GameData.propDatas[7].propCount += contents[i].count;
						CommonUtil.SetDataInt("Prop" + 7 + "Count", GameData.propDatas[7].propCount, true);
						TalkingDataAnalytics.ItemPurchase("氮气瓶", contents[i].count);
					    break;
				}
			}
			// Only one-time bundles are marked as bought, persisted under the same "Spree" plus id
			// key that UpdateSpreeData reads.
			if (!isBuyMore)
			{
				this.hasBuy = true;
				CommonUtil.SetDataBool("Spree" + spreeId, true);
			}
			if (this.costType == SpreeCostType.FirstSpree)
			{
                          // The first-purchase flag is set in memory and in storage, so it holds
                          // across sessions.
                          GameData.hasBuyFirstSpree = UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree = true;
                          CommonUtil.SetDataBool("hasBuyFirstSpree", true);
			}
        }
    }
    /// <summary>
    /// Groups an icon sprite and a count label for assignment in the inspector.
    /// </summary>
    [Serializable]
    public class DynamicSpreeContainer
    {
        public UISprite sprIcon;
        public UILabel labCount;
    }
}
