/*
 * Shows one weapon's card: name, attribute text, damage, count, purchase controls and selected
 * markers. Start fills in the static parts once. Update then refreshes the count and selection
 * every frame, touching labels and objects only when a value changes. Clicks go through
 * SelectWeapon to selection, the lottery board or a purchase on the shared WeaponSelectController.
 */
using UnityEngine;

public class WeaponShowController : MonoBehaviour {
	
	public WeaponData weaponData;
	public WeaponSelectController selectController;
	public UILabel nameLabel;
	public UILabel countLabel;
	public UILabel damageLabel;
	public UILabel attributeLabel;
	public GameObject buyButton;
	public GameObject lotteryButton;
	public UILabel costLabel;
	public UISprite costIcon;

	public GameObject foreverTag;
	public GameObject selectedTag;
	public GameObject selectedLight;

	/// <summary>
	/// Starts at -1, so the first UpdateCount writes the label for any count of zero or more.
	/// </summary>
	private int weaponCount = -1;

	void Start () {
		ShowInfo();
		ShowButton();
		Update();
	}

	/// <summary>
	/// Refreshes on each re-enable, so the card shows changes made while it was hidden.
	/// </summary>
	void OnEnable(){
		Update();
	}
	
	void Update () {
		UpdateCount();
		UpdateSelected();
	}

	void ShowInfo(){
		nameLabel.text = weaponData.weaponName;
		switch(weaponData.type){
		case WeaponType.Boots:
			attributeLabel.text = "None";
			break;
		case WeaponType.Bat:
			attributeLabel.text = "The original amount of nitrogen increases at 30%";
			break;
		case WeaponType.Chain:
			attributeLabel.text = "Addition of gold coins at 20%";
			break;
		case WeaponType.Cactus:
			attributeLabel.text = "Auto refill nitrogen";
			break;
		default:
			attributeLabel.text = "Error";
			break;
		}
		damageLabel.text = weaponData.damageValue+"";
	}

	void ShowButton(){
		switch(weaponData.buyCost.type){
		case CostType.Gold:
			buyButton.SetActive(true);
			foreverTag.SetActive(false);
			lotteryButton.SetActive(false);
			weaponData.buyCost.UpdateIcon(costIcon);
			weaponData.buyCost.UpdateLabel(costLabel);
			break;
		case CostType.Diamond:
			buyButton.SetActive(true);
			foreverTag.SetActive(false);
			lotteryButton.SetActive(false);
			weaponData.buyCost.UpdateIcon(costIcon);
			weaponData.buyCost.UpdateLabel(costLabel);
			break;
		case CostType.Lottery:
			// A lottery weapon shows the permanent tag once won; otherwise only the lottery button
			// is shown.
			if(weaponData.isForever){
				buyButton.SetActive(false);
				foreverTag.SetActive(true);
				lotteryButton.SetActive(false);
			}else{
				buyButton.SetActive(false);
				foreverTag.SetActive(false);
				lotteryButton.SetActive(true);
			}
			break;
		case CostType.None:
			buyButton.SetActive(false);
			foreverTag.SetActive(true);
			lotteryButton.SetActive(false);
			break;
		}
	}

	void UpdateCount(){
		if(weaponCount != weaponData.weaponCount){
			weaponCount = weaponData.weaponCount;
			// Boots show Infinite in place of a number.
			if(weaponData.type == WeaponType.Boots){
				countLabel.text = "Infinite";
			}else{
				countLabel.text = weaponCount+"";
			}
		}
	}

	void UpdateSelected(){
		if(weaponData.isSelected){
			// Checked first, so SetActive is called only when the state actually changes.
			if(!selectedTag.activeInHierarchy){
				selectedTag.SetActive(true);
			}
			if(!selectedLight.activeInHierarchy){
				selectedLight.SetActive(true);
			}
		}else{
			if(selectedTag.activeInHierarchy){
				selectedTag.SetActive(false);
			}
			if(selectedLight.activeInHierarchy){
				selectedLight.SetActive(false);
			}
		}
	}

	public void SelectWeapon(){
		// Owned, free or permanent weapons are selected; unowned lottery weapons open the lottery;
		// anything else is bought. For example, a Gold weapon with count 0 goes to BuyWeapon.
		if(weaponData.weaponCount > 0 || weaponData.buyCost.type == CostType.None || weaponData.isForever){
			selectController.SelectByIndex(weaponData.weaponIndex);
		}else if(weaponData.buyCost.type == CostType.Lottery && !weaponData.isForever){
			LotteryWeapon();
		}else{
			BuyWeapon();
		}
	}

	public void BuyWeapon(){
		selectController.BuyWeapon(weaponData.weaponIndex);
		// In the menu guide the purchase is free, and the guide moves on to its
		// end-of-weapon-select step.
		if(GameData.isShowMenuGuide){
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.END_SELECT_WEAPON);
		}
	}

	public void LotteryWeapon(){
		selectController.LotteryWeapon();
	}
}
