/*
 * Runs the results board shown after a multiplayer race. OnEnable works in a fixed order:
 * CalculateResult totals the race coins and feeds the mission counters, InitAnimation and
 * InitShowInfo reset the board and add the rank's experience, and, when a network connection
 * exists, ShowCountLabel animates time, coins and the level bar, ShowRewardInfo builds the reward
 * list, and GetReward grants it and reports the totals through Interface.MultiRaceEnd. iTween
 * drives the animations through the UpdateTime, UpdateCoinCount and UpdateExp callbacks, and
 * UpdateExp calls ShowLevelUp each time the bar fills. ReceiveDoubleGold grants the race coins a
 * second time.
 */
using System.Collections.Generic;

namespace UI
{
	using UnityEngine;
	public class MuityplayRecordBoardController : MonoBehaviour
	{
		public UISprite PlayerRank;
		public UISprite Picture;
		public UILabel labFinishTime;
		public UILabel labCoinCount;
		public UILabel LeftLevel;
		public UILabel RightLevel;
		public UILabel labExp;
		public GameObject LevelUp;
		public UISlider LevelSlider;
		/// <summary>
		/// Bar value the experience tween ends at; above 1 when the gained experience crosses into
		/// the next level.
		/// </summary>
		private float sliderEndValue;
		public GameObject Grid;
		private GameObject gridItem;
		public UIScrollBar barReward;
		public GameObject NoReward;

		public GameObject goReceiveDouble;

		/// <summary>
		/// Race coins from CalculateResult: the amount shown, granted by GetReward and granted
		/// again by ReceiveDoubleGold.
		/// </summary>
		private int GetCoinCount;

		/// <summary>
		/// Level shown at the bar's left end, raised once per fill by ShowLevelUp; tempExp holds
		/// the experience from before this race.
		/// </summary>
		private int tempLevel;
		private float tempExp;
		/// <summary>
		/// Payload for MultiRaceEnd, keyed by reward sign plus "g" and "e".
		/// </summary>
		private Dictionary<string,int> RewardDataForServer=new Dictionary<string, int>();

		void OnEnable()
		{
			SoundManager.instance.StopGameBackGroundMusic();
			// Must run first: it sets GetCoinCount, which the coin tween and GetReward read, and
			// it refreshes the missions.
			CalculateResult();
			// Clears tweens left from the last showing before new ones start.
			InitAnimation();
			// Experience is added and saved here, before the connection check, so it counts even
			// offline.
			InitShowInfo();
			// Offline, the board builds no reward list and grants no gold or rewards; the time and
			// coin labels stay at zero.
			if (!Interface.isNetworkConnected())
			{
				DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			}
			else
			{
				ShowCountLabel();
				ShowRewardInfo();
				// Reads rewardList, so it must follow ShowRewardInfo.
				GetReward();
			}
			BillingManager.ShowInterAds();
		}
		
		void OnDisable()
		{
			// Removes the reward items so the next showing starts with an empty grid.
			foreach( Transform child in Grid.transform )
			{ 
				GameObject.Destroy (child.gameObject);
			}
		}
		
		void InitShowInfo()
		{
			labFinishTime.text=CommonUtil.GetFormatTime(0);
			labCoinCount.text="0";
			Picture.spriteName=UIInfo.GetHeadIconName(UserAllInfo.allInfo.iconID);
			// The rank sprite and the experience gain both use the first entry of
			// MuityplayerInfos.
			PlayerRank.spriteName=UIInfo.GetRankSpriteName( GameData.MuityplayerInfos [0].Rank);

			tempExp=UserAllInfo.allInfo.exe;
			tempLevel= UIInfo.GetUserLevelByExe(tempExp);
			// The level is taken from the experience before the gain.
			UserAllInfo.allInfo.exe = tempExp + UIInfo.GetExpByRank(GameData.MuityplayerInfos [0].Rank);

			labExp.text="EXP + "+(UserAllInfo.allInfo.exe-tempExp);
			LevelUp.SetActive(false);
			CommonUtil.SetDataFloat("Player_Level",UserAllInfo.allInfo.exe);

			// Progress within the current level: with a level minimum of 100, a gap of 200 and 250
			// experience, the bar starts at 0.75.
			LevelSlider.value=(tempExp- UIInfo.GetMinExpByLevel(tempLevel))/UIInfo.GetGapExpByLevel(tempLevel,tempLevel+1);
			LeftLevel.text="Lv."+tempLevel.ToString();
			RightLevel.text="Lv."+(tempLevel+1).ToString();

			// Same formula with the new total: gaining 100 gives 350, so the end value is 1.25,
			// and the tween crosses 1 and triggers ShowLevelUp.
			sliderEndValue=(UserAllInfo.allInfo.exe-UIInfo.GetMinExpByLevel(tempLevel))/UIInfo.GetGapExpByLevel(tempLevel,tempLevel+1);

		}
		
		void InitAnimation()
		{
			iTween.Stop();
			goReceiveDouble.SetActive(false);
		}

		void ShowLevelUp()
		{
			SoundManager.instance.PlayExpUp();

			// Each fill moves up one level, so a gain spanning several levels fills the bar
			// several times.
			tempLevel++;

			LeftLevel.text="Lv."+tempLevel.ToString();
			RightLevel.text="Lv."+(tempLevel+1).ToString();

			LevelSlider.value=0f;

			// End value relative to the new level: if it starts at 300 with a gap of 300, 350
			// experience ends at about 0.17.
			sliderEndValue=(UserAllInfo.allInfo.exe-UIInfo.GetMinExpByLevel(tempLevel))/UIInfo.GetGapExpByLevel(tempLevel,tempLevel+1);

			LevelUp.SetActive(true);
			// Stops the running experience tween by name before restarting from 0, so only one
			// tween drives the bar.
			iTween.StopByName("ExpValueTo");
			iTween.ValueTo
				(
					gameObject,
					iTween.Hash
					(
						"name","ExpValueTo",
						"from",0f,
						"to", sliderEndValue,
						"onupdate", "UpdateExp",
						"ignoretimescale", true
					)
				);
			TalkingDataAnalytics.SetAccount();
		}
		
		void CalculateResult()
		{
			// Reset because the component is reused across races.
			GetCoinCount=0;
			// The rank bonus is added first.
			RecordRank();
			//collect coin get data
			GetCoinCount+=GameData.selectedLevel.GetCoinCount;
			MissionDataCollector.CollectCoinGet(GameData.selectedLevel.GetCoinCount);
			//Collect roller data
			GetCoinCount+=GameData.selectedLevel.RollerCount*GameData.levelDefaultCoinRoller;
			MissionDataCollector.CollectRoller(GameData.selectedLevel.RollerCount);
			//Coolect spiral data
			GetCoinCount+=GameData.selectedLevel.SpiralCount*GameData.levelDefaultCoinSpiral;
			MissionDataCollector.CollectSpiral(GameData.selectedLevel.SpiralCount);
			//Coolect knock data
			GetCoinCount+=GameData.selectedLevel.KnockedCount*GameData.levelDefaultCoinKnocked;
			MissionDataCollector.CollectKnocked(GameData.selectedLevel.KnockedCount);
			//Top Gun Bonus
			GetCoinCount += GameData.selectedLevel.DamageCount <= 0 ? GameData.levelDefaultCoinNoDamage : 0;
			//Coin prop function
			if(GameData.selectedProp.isCoin )
			{
				// The multiplier applies to the whole total and truncates: a 100 rank bonus, 30
				// picked-up coins, two rollers at 10 and a no-damage bonus of 50 make 200, and
				// coinValue 50 turns that into 300.
				GetCoinCount=(int)(GetCoinCount*(1f+GameData.selectedProp.coinValue/100f));
			}
			// Runs after the collectors are fed, so mission counts include this race;
			// AllMissionsController.Init must already have set the instance.
			AllMissionsController.instance.UpdateAllMissions();
		}

		private void RecordRank( )
		{
			// Only ranks 1 to 3 earn a bonus; any other rank adds nothing.
			switch( GameData.selectedLevel.OverRank )
			{
			case 1:
				GetCoinCount+=GameData.levelDefaultCoinRankFirst;
				break;
			case 2:
				GetCoinCount+=GameData.levelDefaultCoinRankSecond;
				break;
			case 3:
				GetCoinCount+=GameData.levelDefaultCoinRankThird;
				break;
			};
			GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
			
			// Only first place counts toward the daily pass-level counter.
			if(GameData.selectedLevel.playerRank == 1)
			{
				MissionDataCollector.CollectDailyPassLevel(1);
			}
		}
		
		public void ShowCountLabel()
		{
			// The time tween starts at once and the coin and experience tweens follow after 0.3
			// seconds; ignoretimescale makes all three run independently of the game's time scale.
			iTween.ValueTo
				(
					gameObject,
					iTween.Hash
					(
					"from",0f,
					"to", GameData.MuityplayerInfos [0].Time,
					"onupdate", "UpdateTime",
					"ignoretimescale", true
					)
				);
			iTween.ValueTo
				(
					gameObject,
					iTween.Hash
					(
					"from",0,
					"to", GetCoinCount,
					"onupdate", "UpdateCoinCount",
					"delay",0.3f,
					"ignoretimescale", true
					)
				);

			// Named "ExpValueTo" so ShowLevelUp can stop it; it starts from the bar value
			// InitShowInfo set.
			iTween.ValueTo
				(
					gameObject,
					iTween.Hash
					(
						"name","ExpValueTo",
						"from",LevelSlider.value,
						"to", sliderEndValue,
						"onupdate", "UpdateExp",
						"delay",0.3f,
						"ignoretimescale", true
					)
				);
			// Doubling is offered once the counts start.
			goReceiveDouble.SetActive(true);

		}
		
		public void UpdateTime(float time)
		{
			labFinishTime.text= CommonUtil.GetFormatTime(time);
		}
		
		public void UpdateCoinCount(int count)
		{
			labCoinCount.text = count + string.Empty;
		}

		public void UpdateExp(float value)
		{
			LevelSlider.value=value;
			// Reaching 1 means the bar filled; ShowLevelUp restarts it for the next level.
			if(LevelSlider.value>=1f)
			{
				ShowLevelUp();
			}
		}

		/// <summary>
		/// Set by ShowRewardInfo and read by GetReward.
		/// </summary>
		List<MultiRewardData> rewardList;
		void ShowRewardInfo()
		{
			// Rewards depend on the level type and on the rank in the first MuityplayerInfos
			// entry.
			rewardList = MuiltyplayerController.instance.GetRewardList(GameData.selectedLevel.levelType,GameData.MuityplayerInfos[0].Rank);
			if (rewardList != null && rewardList.Count > 0) {
				foreach (MultiRewardData data in rewardList) {
					// One item per reward, built from the "MultiplayRewardItem" prefab in
					// Resources.
					gridItem = NGUITools.AddChild (Grid, Resources.Load ("MultiplayRewardItem") as GameObject);
					gridItem.GetComponent<MultiplayRewardItem> ().Name.text = data.name;
					gridItem.GetComponent<MultiplayRewardItem> ().Icon.spriteName = data.icon;
					gridItem.GetComponent<MultiplayRewardItem> ().Count.text = "x" + data.count;
				}

				NoReward.SetActive (false);
				// Sorts the new items, then the bar scrolls back to the start.
				Grid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
				barReward.value = 0;
			} else {
				NoReward.SetActive (true);
			}
		}
		
		private void GetReward()
		{
			// Each reward adds to the stored count and then puts the resulting total, not the
			// amount added, into the server payload under the reward's sign; a repeated sign keeps
			// only the latest total. An earlier race's totals are dropped, or they would go again.
			RewardDataForServer.Clear();
			if (rewardList != null && rewardList.Count > 0) {
				foreach (MultiRewardData data in rewardList) {
					// A reward type with no case here changes nothing and adds no payload entry.
					switch (data.type) {
					case MultiRewardType.Gold:
				
						// Gold is re-read from storage, defaulting to 500 when nothing is saved,
						// so the grant adds to the saved total.
						GameData.goldCount = CommonUtil.GetDataInt ("GoldCount", 500);
						UserAllInfo.allInfo.gold = GameData.goldCount = GameData.goldCount + data.count;

						// The analytics label packs season index, level index, level type and
						// level name.
						TalkingDataAnalytics.CurrencyReward (data.count, true, "S:" + GameData.selectedLevel.seasonIndex + ",L:" + GameData.selectedLevel.levelIndex + ",T:" + GameData.selectedLevel.levelType.ToString () + ",N:" + GameData.selectedLevel.levelName);
				
						CommonUtil.SetDataInt ("GoldCount", UserAllInfo.allInfo.gold, true);

						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.goldCount);
						} else {
							RewardDataForServer [data.sign] = GameData.goldCount;
						}

						break;

					case MultiRewardType.Diamond:

						// Diamonds work the same way, defaulting to 20.
						GameData.diamondCount = CommonUtil.GetDataInt ("DiamondCount", 20);
						UserAllInfo.allInfo.diamond = GameData.diamondCount = GameData.diamondCount + data.count;

				
						TalkingDataAnalytics.CurrencyReward (data.count, false, "S:" + GameData.selectedLevel.seasonIndex + ",L:" + GameData.selectedLevel.levelIndex + ",T:" + GameData.selectedLevel.levelType.ToString () + ",N:" + GameData.selectedLevel.levelName);

						CommonUtil.SetDataInt ("DiamondCount", UserAllInfo.allInfo.diamond, true);


						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.diamondCount);
						} else {
							RewardDataForServer [data.sign] = GameData.diamondCount;
						}
						break;

					// Weapons use fixed slots: Cactus 3, Chain 2, Bat 1. Each weapon or prop
					// reward sets UserAllInfo.allInfo and GameData to the same new count and saves
					// it under a key with that slot number.
					case MultiRewardType.Weapon_Cactus:
						WeaponDatas weaponData3 = UserAllInfo.allInfo.weaponDatas [3];
						WeaponSaveData selectedWeaponData3 = GameData.weaponDatas [3];
						weaponData3.weaponCount = selectedWeaponData3.weaponCount = selectedWeaponData3.weaponCount + data.count;
						
						CommonUtil.SetDataInt ("Weapon" + 3 + "Count", GameData.weaponDatas [3].weaponCount, true);
				
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.weaponDatas [3].weaponCount);
						} else {
							RewardDataForServer [data.sign] = GameData.weaponDatas [3].weaponCount;
						}
						TalkingDataAnalytics.ItemPurchase (WeaponType.Cactus, data.count, null);
						break;
					case MultiRewardType.Weapon_Chain:
						WeaponDatas weaponData2 = UserAllInfo.allInfo.weaponDatas [2];
						WeaponSaveData selectedWeaponData2 = GameData.weaponDatas [2];
						weaponData2.weaponCount = selectedWeaponData2.weaponCount = selectedWeaponData2.weaponCount + data.count;
						
						CommonUtil.SetDataInt ("Weapon" + 2 + "Count", GameData.weaponDatas [2].weaponCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.weaponDatas [2].weaponCount);
						} else {
							RewardDataForServer [data.sign] = GameData.weaponDatas [2].weaponCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (WeaponType.Chain, data.count, null);
						break;
					case MultiRewardType.Weapon_Bat:
						WeaponDatas weaponData1 = UserAllInfo.allInfo.weaponDatas [1];
						WeaponSaveData selectedWeaponData1 = GameData.weaponDatas [1];
						weaponData1.weaponCount = selectedWeaponData1.weaponCount = selectedWeaponData1.weaponCount + data.count;
						
						CommonUtil.SetDataInt ("Weapon" + 1 + "Count", GameData.weaponDatas [1].weaponCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.weaponDatas [1].weaponCount);
						} else {
							RewardDataForServer [data.sign] = GameData.weaponDatas [1].weaponCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (WeaponType.Bat, data.count, null);

						break;
					// Props use fixed slots: Missile 6, StartSprint 1, Reserve_Double 2, Shield 3,
					// RevivalSprint 4, Performance 5, AddNitrogen 7.
					case MultiRewardType.Prop_Missile:
						PropDatas propData6 = UserAllInfo.allInfo.propDatas [6];
						PropSaveData selectedPropData6 = GameData.propDatas [6];
						propData6.propCount = selectedPropData6.propCount = selectedPropData6.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 6 + "Count", GameData.propDatas [6].propCount, true);

						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [6].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [6].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.Missile, data.count, null);
						break;
					case MultiRewardType.Prop_StartSprint:
						PropDatas propData1 = UserAllInfo.allInfo.propDatas [1];
						PropSaveData selectedPropData1 = GameData.propDatas [1];
						propData1.propCount = selectedPropData1.propCount = selectedPropData1.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 1 + "Count", GameData.propDatas [1].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [1].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [1].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.StartSprint, data.count, null);
						break;
					case MultiRewardType.Prop_Reserve_Double:
						PropDatas propData2 = UserAllInfo.allInfo.propDatas [2];
						PropSaveData selectedPropData2 = GameData.propDatas [2];
						propData2.propCount = selectedPropData2.propCount = selectedPropData2.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 2 + "Count", GameData.propDatas [2].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [2].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [2].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.Reserve, data.count, null);
						break;
					case MultiRewardType.Prop_Shield:
						PropDatas propData3 = UserAllInfo.allInfo.propDatas [3];
						PropSaveData selectedPropData3 = GameData.propDatas [3];
						propData3.propCount = selectedPropData3.propCount = selectedPropData3.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 3 + "Count", GameData.propDatas [3].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [3].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [3].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.Shield, data.count, null);
						break;
					case MultiRewardType.Prop_RevivalSprint:
						PropDatas propData4 = UserAllInfo.allInfo.propDatas [4];
						PropSaveData selectedPropData4 = GameData.propDatas [4];
						propData4.propCount = selectedPropData4.propCount = selectedPropData4.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 4 + "Count", GameData.propDatas [4].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [4].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [4].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.RevivalSprint, data.count, null);
						break;
					case MultiRewardType.Prop_Performance:
						PropDatas propData5 = UserAllInfo.allInfo.propDatas [5];
						PropSaveData selectedPropData5 = GameData.propDatas [5];
						propData5.propCount = selectedPropData5.propCount = selectedPropData5.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 5 + "Count", GameData.propDatas [5].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [5].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [5].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.Performance, data.count, null);
						break;
					case MultiRewardType.Prop_AddNitrogen:
						PropDatas propData7 = UserAllInfo.allInfo.propDatas [7];
						PropSaveData selectedPropData7 = GameData.propDatas [7];
						propData7.propCount = selectedPropData7.propCount = selectedPropData7.propCount + data.count;
						
						CommonUtil.SetDataInt ("Prop" + 7 + "Count", GameData.propDatas [7].propCount, true);
						if (!RewardDataForServer.ContainsKey (data.sign)) {
							RewardDataForServer.Add (data.sign, GameData.propDatas [7].propCount);
						} else {
							RewardDataForServer [data.sign] = GameData.propDatas [7].propCount;
						}
				
						TalkingDataAnalytics.ItemPurchase (PropType.AddNitrogen, data.count, null);
						break;
					}
				}
			}

			// Race coins are added after the loop, reading the same "GoldCount" key the gold
			// rewards wrote.
			GameData.goldCount = CommonUtil.GetDataInt ("GoldCount", 500);
			UserAllInfo.allInfo.gold = GameData.goldCount = GameData.goldCount + GetCoinCount;
			
			TalkingDataAnalytics.CurrencyReward (GetCoinCount, true, "S:" + GameData.selectedLevel.seasonIndex + ",L:" + GameData.selectedLevel.levelIndex + ",T:" + GameData.selectedLevel.levelType.ToString () + ",N:" + GameData.selectedLevel.levelName);
		
			CommonUtil.SetDataInt ("GoldCount", UserAllInfo.allInfo.gold, true);
			
			// "g" carries the final gold total and replaces any reward entry that used that sign.
			if (!RewardDataForServer.ContainsKey ("g")) {
				RewardDataForServer.Add ("g", GameData.goldCount);
			} else {
				RewardDataForServer ["g"] = GameData.goldCount;
			}

			if (!RewardDataForServer.ContainsKey ("e")) {
				// Experience is truncated to an int for the payload.
				RewardDataForServer.Add ("e",(int) UserAllInfo.allInfo.exe);
			} else {
				RewardDataForServer ["e"] = (int)UserAllInfo.allInfo.exe;
			}
			// Local counts are already saved before this call; the failure branch only shows a
			// timeout dialog and undoes nothing.
			Interface.MultiRaceEnd (RewardDataForServer, true,(bool isSuccess)=>
			                        {
				if(isSuccess)
				{
					TalkingDataAnalytics.CompletedLevel(GameData.selectedLevel);
					SoundManager.instance.PlayGameWin();
					Interface.MissionCountChange(null);
					DynamicSpreeController.instance.ShowSpreeByPointIndex(3);
				}
				else
				{
					//timeout error
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
		}
		
		/// <summary>
		/// The board's navigation actions hand off to PlayExeMessage.
		/// </summary>
		public void QuitMuityplay()
		{
			PlayExeMessage.instance.BackMain();
		}
		
		public void ChangeMotor()
		{
			PlayExeMessage.instance.RestartGame();
		}
		
		public void StartNext()
		{
			PlayExeMessage.instance.NextLevel();
		}

		public void ReceiveDoubleGold()
		{

			// The coin label counts up from the race coins to twice that amount.
			iTween.ValueTo
				(
					gameObject,
					iTween.Hash
					(
					"from",GetCoinCount,
					"to", GetCoinCount*2,
					"onupdate", "UpdateCoinCount",
					"ignoretimescale", true
					)
				);
			TalkingDataAnalytics.CurrencyReward(GetCoinCount, true, "Ad Reward");

			// Adds GetCoinCount again on top of the stored gold, which already holds the first
			// grant from GetReward.
			GameData.goldCount=CommonUtil.GetDataInt("GoldCount",500);
			GameData.goldCount+=GetCoinCount;
			// Only GameData.goldCount changes and is sent through Interface.GoldChange;
			// "GoldCount" and UserAllInfo.allInfo.gold are not written here.
			Interface.GoldChange (GameData.goldCount,null);
			
			// Hidden so the bonus is granted once per showing; ShowCountLabel shows it again after
			// the next race.
			goReceiveDouble.SetActive(false);
		}
		
	}

}
