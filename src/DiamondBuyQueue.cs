/*
 * Holds at most one pending diamond purchase for the menus. Each Add method first clears any
 * earlier request through RemoveAll. It then sets one flag, the diamond price and the button or
 * controller that performs the purchase. ExecuteNext checks the saved diamond balance against that
 * price and, if the balance is enough, fills the price and question labels and opens a dialog.
 * DoDiamondBuy runs the stored target's own buy action for whichever flag is set, then clears
 * everything. Other classes reach it through the static instance, which is only set once Init has
 * run.
 */
using UnityEngine;

public class DiamondBuyQueue : MonoBehaviour {
	
	/// <summary>
	/// Set by Init; stays null until Init is called, so the Add methods cannot be reached through
	/// it before then.
	/// </summary>
	public static DiamondBuyQueue instance;
	
	public SeasonShowController seasonController;

	public UILabel countLabel;
	
	public UILabel infoLabel;
	
	private BuyMotorButton buyMotor;
	
	private WeaponSelectController buyWeapon;
	
	private UnLockSeasonButton buySeason;
	
	private UI.UnLockLevelButton buyLevel;

	private PropShowController buyProp;
	
	private BuyGoldButton buyGold;
	
	private UpdateUnitButton updateUnit;
	
	private UI.AllUpdateMotorButton allUpdateUnit;
	
	private bool isBuyMotor = false;
	
	private bool isBuyMissile = false;
	
	private bool isBuyCactus = false;
	
	private bool isBuySeason = false;
	
	private bool isBuyLevel = false;
	
	private bool isBuyGold = false;
	
	private bool isUpdateUnit = false;
	
	private bool isAllUpdateUnit = false;
	
	private bool isBuyProp = false;
	
	/// <summary>
	/// The price of the pending request; zero means nothing is pending, and ExecuteNext then shows
	/// no dialog.
	/// </summary>
	private int needDiamondCount = 0;
	
	public void Init(){
		instance = this;
	}

	/// <summary>
	/// A prop request stores no target, so DoDiamondBuy has no branch for it; ExecuteNext only
	/// opens the PropDeficiency dialog for it.
	/// </summary>
	public void AddBuyProp(int needCount){
		// Every Add starts with RemoveAll, so exactly one flag is true and a newer request always
		// replaces an older one.
		RemoveAll();
		isBuyProp = true;
		needDiamondCount = needCount;
	}
	
	public void AddBuyMotor(int needCount, BuyMotorButton buyMotor){
		RemoveAll();
		isBuyMotor = true;
		needDiamondCount = needCount;
		this.buyMotor = buyMotor;
	}
	
	public void AddBuyMissile(int needCount, PropShowController buyProp){
		RemoveAll();
		isBuyMissile = true;
		needDiamondCount = needCount;
		this.buyProp = buyProp;
	}
	
	public void AddBuyCactus(int needCount, WeaponSelectController buyWeapon){
		RemoveAll();
		isBuyCactus = true;
		needDiamondCount = needCount;
		this.buyWeapon = buyWeapon;
	}
	
	public void AddBuySeason(int needCount, UnLockSeasonButton buySeason){
		RemoveAll();
		isBuySeason = true;
		needDiamondCount = needCount;
		this.buySeason = buySeason;
	}
	
	public void AddBuyLevel(int needCount, UI.UnLockLevelButton buyLevel){
		RemoveAll();
		isBuyLevel = true;
		needDiamondCount = needCount;
		this.buyLevel = buyLevel;
	}
	
	public void AddBuyGold(int needCount, BuyGoldButton buyGold){
		RemoveAll();
		isBuyGold = true;
		needDiamondCount = needCount;
		this.buyGold = buyGold;
	}
	
	public void AddUpdateUnit(int needCount, UpdateUnitButton updateUnit){
		RemoveAll();
		isUpdateUnit = true;
		needDiamondCount = needCount;
		this.updateUnit = updateUnit;
	}
	
	public void AddAllUpdateUnit(int needCount, UI.AllUpdateMotorButton allUpdateUnit){
		RemoveAll();
		isAllUpdateUnit = true;
		needDiamondCount = needCount;
		this.allUpdateUnit = allUpdateUnit;
	}
	
	/// <summary>
	/// Returns the queue to its empty state. DoDiamondBuy also ends with this call, so a confirmed
	/// purchase cannot be run a second time by a later DoDiamondBuy.
	/// </summary>
	public void RemoveAll(){
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyLevel = false;
		isBuyGold = false;
		isUpdateUnit = false;
		isAllUpdateUnit = false;
		isBuyProp = false;
		
		buyMotor = null;
		buyProp = null;
		buySeason = null;
		buyLevel = null;
		buyWeapon = null;
		buyGold = null;
		updateUnit = null;
		allUpdateUnit = null;
		
		needDiamondCount = 0;
	}
	
	public void ExecuteNext(){
		if(needDiamondCount > 0){
			// The balance is reloaded from saved data, with 0 when nothing is saved. For example,
			// with a price of 30 and a balance of 25, the check below fails and no dialog opens.
			GameData.diamondCount  = CommonUtil.GetDataInt("DiamondCount", 0);
			if(GameData.diamondCount >= needDiamondCount){
				countLabel.text = needDiamondCount + string.Empty;
				
				if(isBuyMotor){
					// The motor name comes from MotorShowController's current selection, not from
					// the stored buyMotor. The label and isFromMotorView are set even when the
					// selected motor is already unlocked; only the dialog depends on isLock.
					infoLabel.text = "Buy \"" + MotorShowController.instance.SelectedMotor().motorName + "\"?";
					GameData.isFromMotorView = true;
					if(MotorShowController.instance.SelectedMotor().isLock == true)
						DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuyMissile){
					infoLabel.text = "Buy \"Missile\"?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuyCactus){
					infoLabel.text = "Buy \"Cactus\"?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuySeason){
					infoLabel.text = "Unlock season \"" + seasonController.SelectedSeason().seasonName + "\"?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuyLevel){
					infoLabel.text = "Unlock level \"" + buyLevel.levelInfo.labLevelName.text + "\"?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuyGold){
					// The coin amount is the paid diamonds times CostInfo.DiamondToGold plus the
					// handsel value. For payCost 10 and handselCost 50, the label shows 10 ×
					// DiamondToGold + 50.
					infoLabel.text = "Exchange " + (buyGold.payCost.value * CostInfo.DiamondToGold + buyGold.handselCost.value) + " Coins?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isUpdateUnit){
					infoLabel.text = "Upgrade Car?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isAllUpdateUnit){
					infoLabel.text = "Full upgrade?";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else if(isBuyProp){
					DialogRootController.instance.ShowDialog(DialogType.PropDeficiency);
				}
			}
		}
	}
	
	/// <summary>
	/// Called after the user confirms. A null target is skipped silently, but RemoveAll still runs.
	/// </summary>
	public void DoDiamondBuy(){
		if(isBuyMotor){
			if(buyMotor != null){
				buyMotor.BuyMotor();
			}
		}else if(isBuyMissile){
			if(buyProp != null){
				buyProp.BuyProp();
			}
		}else if(isBuyCactus){
			if(buyWeapon != null){
				buyWeapon.BuySelectedWeapon();
			}
		}else if(isBuySeason){
			if(buySeason != null){
				buySeason.UnLockSeason();
			}
		}else if(isBuyLevel){
			if(buyLevel != null){
				buyLevel.OnClick();
			}
		}else if(isBuyGold){
			if(buyGold != null){
				buyGold.BuyGold();
			}
		}else if(isUpdateUnit){
			if(updateUnit != null){
				updateUnit.UpdateUnit();
			}
		}else if(isAllUpdateUnit){
			if(allUpdateUnit != null){
				allUpdateUnit.OnClick();
			}
		}
		RemoveAll();
	}
}
