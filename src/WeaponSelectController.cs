/*
 * Keeps the weapon selection and drives weapon purchases. SelectByIndex marks exactly one
 * WeaponData as selected and stores the index in GameData and saved data; WeaponShowController
 * cards read isSelected and call BuyWeapon or SelectByIndex. BuyWeapon records buyIndex, which the
 * asynchronous cost callback and CostSuccess read later, so a later BuyWeapon call changes which
 * weapon they use.
 */
using UnityEngine;

public class WeaponSelectController : MonoBehaviour {
	public WeaponData[] weapons;
	public LotteryBoardController lotteryController;
	public int selectedIndex = 0;
	private int buyIndex = 0;
	/// <summary>
	/// Set in Init, not Awake, so it stays null until Init runs.
	/// </summary>
	public static WeaponSelectController instance;

	public void Init(){
		instance = this;
		SelectByIndex(GameData.weaponShowIndex);
	}

	void OnEnable(){
		SelectByIndex(GameData.weaponShowIndex);
	}

	public void AddWeaponUseCount(WeaponType type,int count){
		for(int i = 0;i < weapons.Length; i ++){
			if(weapons[i].type == type){
				Interface.WeaponCountChange(weapons[i].weaponIndex,GameData.weaponDatas[weapons[i].weaponIndex].weaponCount + count,null);
			}
		}
	}

	public void UpdateSelectedWeapon(){
		// Scans from the last weapon down, so the highest-index weapon that is owned or permanent
		// becomes selected; if none qualify, the stored index is left as it was.
		for(int i= weapons.Length - 1; i >= 0 ; i --){
			weapons[i].UpdateValue();
			if(weapons[i].weaponCount >= 1 || weapons[i].isForever){
				GameData.weaponShowIndex = i;
				break;
			}
		}
		SelectByIndex(GameData.weaponShowIndex);
	}

	public WeaponData SelectedWeapon(){
		weapons[GameData.weaponShowIndex].UpdateValue();
		return weapons[GameData.weaponShowIndex];
	}

	public void SelectByIndex(int index){
		selectedIndex = index;
		for(int i = 0; i < weapons.Length; i ++){
			if(i == index){
				weapons[i].isSelected = true;
			}else{
				weapons[i].isSelected = false;
			}

		}
		GameData.weaponShowIndex = index;
		CommonUtil.SetDataInt("WeaponShowIndex", GameData.weaponShowIndex, true);
	}

	public void LotteryWeapon(){
		lotteryController.ShowDiamond();
	}

	public void BuySelectedWeapon(){
		BuyWeapon(buyIndex);
	}
	public void BuyWeapon(int index){
		buyIndex = index;
		TalkingDataAnalytics.SetEvent("Button_Click_BuyWeapon_"+weapons[buyIndex].type.ToString());
		// During the menu guide, the weapon is granted without any charge and then selected.
		if(GameData.isShowMenuGuide){
			CostSuccess();
			Interface.WeaponCountChange(buyIndex,GameData.weaponDatas[buyIndex].weaponCount + 1,null);
			return;
		}
		if(weapons[buyIndex].type == WeaponType.Cactus){
			DiamondBuyQueue.instance.AddBuyCactus(weapons[buyIndex].buyCost.value,this);
		}
		weapons[buyIndex].buyCost.Cost(gameObject,(bool isSuccess) => {
			switch(weapons[buyIndex].buyCost.type){
			case CostType.Diamond:{
				// The balance is reloaded from saved data, defaulting to 20, and the value passed
				// on is that balance minus the cost; CostSuccess runs when the interface call
				// answers.
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
				Interface.DiamondBuyWeapon(buyIndex,GameData.weaponDatas[buyIndex].weaponCount + 1,GameData.diamondCount - weapons[buyIndex].buyCost.value,(bool ondone) => {
					CostSuccess();
				});
				UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond,weapons[buyIndex].buyCost.value);
				break;
			}
			case CostType.Gold:{
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
				Interface.GoldBuyWeapon(buyIndex,GameData.weaponDatas[buyIndex].weaponCount + 1,GameData.goldCount - weapons[buyIndex].buyCost.value,(bool ondone) => {
					CostSuccess();
				});
				UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostGold,weapons[buyIndex].buyCost.value);
				break;
			}
			}
		});
	}

	/// <summary>
	/// Relies on buyIndex from the last BuyWeapon call: it logs the purchase, plays the sound and
	/// selects that weapon.
	/// </summary>
	public void CostSuccess(){
		TalkingDataAnalytics.ItemPurchase(weapons[buyIndex].type, 1, weapons[buyIndex].buyCost);
		SoundManager.instance.PlayBuySuccess();
		SelectByIndex(buyIndex);
	}
}
