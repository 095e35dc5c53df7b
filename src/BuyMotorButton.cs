/*
 * Handles buying the selected motor. On enable it shows the unlock price, plus a promo tip when a
 * bundle holds the motor. BuyMotor and BuyPromoMotor remember which cost they charged and start
 * it. Its callback runs CostSuccess, which settles balances, opens the garage, shows success and
 * starts the unlock animation. EndAnimation undoes the animation state and returns to the motor
 * view.
 */
using UnityEngine;

public class BuyMotorButton : MonoBehaviour
{
    /// <summary>
    /// Set only by Init, not by Awake, so it stays null until Init is called.
    /// </summary>
    public static BuyMotorButton instance;
    public UILabel costLabel;
    public UISprite costIcon;
	public MotorLockTag motorLockTag;
	
	public GameObject tips;
	public UILabel tipsLabel;
	public UILabel tipsDownLabel;
	
    private MotorData motorData;
    /// <summary>
    /// Cost chosen by the last buy call; CostSuccess switches on its type, so a buy method must run
    /// first.
    /// </summary>
    private CostInfo currentCost;

    public void Init()
    {
        instance = this;
    }

    void OnEnable()
    {
        UpdateInfo();
    }

    public void OnClick()
    {
        BuyMotor();
    }

    void UpdateInfo()
    {
        motorData = MotorShowController.instance.SelectedMotor();

        motorData.unLockCost.UpdateLabel(costLabel);
        motorData.unLockCost.UpdateIcon(costIcon);

        // test promo motor
        if (UI.DynamicSpreeController.instance.isSpreeContainMotor(motorData.motorIndex))
        {
            tips.SetActive(true);
            tipsLabel.text = "Car promotion";
            tipsDownLabel.text = "Special offers";
        }
        else
        {
            tips.SetActive(false);
        }
    }

    public void BuyMotor()
    {
        motorData = MotorShowController.instance.SelectedMotor();
		TalkingDataAnalytics.SetEvent( "Button_Click_BuyMotor_" + motorData.motorType.ToString() );
		
        currentCost = motorData.unLockCost;

        // Only the regular unlock is placed in the diamond buy queue; the promo path goes straight
        // to the cost.
        DiamondBuyQueue.instance.AddBuyMotor(currentCost.value, this);

        motorData.unLockCost.Cost(gameObject, delegate(bool result)
        {
            CostSuccess();
        });
    }

    public void BuyPromoMotor()
    {
        motorData = MotorShowController.instance.SelectedMotor();
		TalkingDataAnalytics.SetEvent( "Button_Click_BuyMotor_" + motorData.motorType.ToString() );
		
        currentCost = motorData.promoCost;

        motorData.promoCost.Cost(gameObject, delegate(bool result)
        {
            CostSuccess();
        });
    }
    
    public void CostSuccess()
    {
        DialogRootController.instance.CloseDialog();

       
		TalkingDataAnalytics.ItemPurchase("Buy: " + motorData.motorName, 1, motorData.unLockCost);
		
        // Diamond falls through to Lottery, so both clear the queue and send stored diamonds minus
        // the unlock price: 500 stored and a price of 200 sends 300. Gold subtracts from stored
        // gold the same way. A Yuan payment adds the motor's bonus diamonds instead. Any other
        // cost type changes no balance here.
        switch (currentCost.type)
        {
            case CostType.Diamond:

            case CostType.Lottery:
                DiamondBuyQueue.instance.RemoveAll();
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount");
                Interface.DiamondUnlockMotor(GameData.diamondCount - motorData.unLockCost.value, motorData.motorIndex);
                UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond,motorData.unLockCost.value);
                break;
            case CostType.Gold:
                GameData.goldCount = CommonUtil.GetDataInt("GoldCount");
                Interface.GoldUnlockMotor(GameData.goldCount - motorData.unLockCost.value, motorData.motorIndex);
                UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostGold,motorData.unLockCost.value);
                break;
            case CostType.Yuan:
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount");
                Interface.DiamondUnlockMotor(GameData.diamondCount + motorData.handselCost.value, motorData.motorIndex);
                break;
        }
        // Buying from outside the garage flags the attempt and opens the garage before the success
        // dialog.
        if (MenuRootController.instance.currentType() != MenuType.GARAGE)
        {
            GameData.isTryToBuyMotor = true;
            MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        }
        DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
        SoundManager.instance.PlayBuySuccess();
        StartAnimation();
    }

    public void StartAnimation()
    {
        // Clicks stay blocked and the playing flag stays set until EndAnimation clears both.
        GameData.isPlayAnimation = true;
        MenuRootController.instance.SetUnClickLayer();
        motorLockTag.ShowUnLockAnimation();
    }

    public void EndAnimation()
    {
        GameData.isPlayAnimation = false;
        MenuRootController.instance.SetClickLayer();
        MenuRootController.instance.ShowMenu(MenuType.MOTOR_VIEW);
        MotorShowController.instance.ShowMotorFront();
    }
}
