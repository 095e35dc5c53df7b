/*
 * Unlocks a season by paying its cost, then plays the unlock animation. Update redraws the cost
 * label and icon only when the cost value or type changes. UnLockSeason queues the purchase, pays
 * and reports the new balance to the server; the server callback runs CostSuccess. CostSuccess
 * blocks menu clicks and starts the season lock animation. EndAnimation later unlocks the season
 * and its first level and restores clicks.
 */
using UnityEngine;

public class UnLockSeasonButton : MonoBehaviour
{
    public SeasonData seasonData;
    public UIButton uiButton;
    public UILabel costLabel;
    public UISprite costIcon;
    public SeasonLockInfo seasonLockInfo;

    /// <summary>
    /// Set to -1 and None at first, so the first Update usually finds a change and draws the cost.
    /// </summary>
    private CostType costType = CostType.None;
    private int costValue = -1;

    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        if(costValue != seasonData.unlockCost.value)
        {
            costValue = seasonData.unlockCost.value;
            seasonData.unlockCost.UpdateLabel(costLabel);
        }

        if(costType != seasonData.unlockCost.type)
        {
            costType = seasonData.unlockCost.type;
            seasonData.unlockCost.UpdateIcon(costIcon);
        }
    }

    public void OnClick()
    {
        UnLockSeason();
    }

    public void UnLockSeason()
    {
        TalkingDataAnalytics.SetEvent("Button_Click_UnLock_Season");
        DiamondBuyQueue.instance.AddBuySeason(seasonData.unlockCost.value, this);

        // The diamond count is reloaded from storage before paying, with 20 as the default when
        // nothing is stored.
        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
        seasonData.unlockCost.Cost(gameObject, delegate(bool onDone) 
        {
            // The balance reported is GameData.diamondCount at callback time minus the cost.
            // CostSuccess runs whatever the save result is.
            Interface.UnlockSeason(seasonData.seasonIndex, GameData.diamondCount - seasonData.unlockCost.value, delegate(bool ondone) 
            {
                CostSuccess();
            });
            // The spent amount is added to the event tally without waiting for the server reply.
            UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond, seasonData.unlockCost.value);
        });
    }

    public void CostSuccess()
    {
        TalkingDataAnalytics.ItemPurchase("赛季解锁S:" + seasonData.seasonIndex, 1, seasonData.unlockCost);

        SoundManager.instance.PlayBuySuccess();
        seasonData.unlockCost.ShowSuccess();
        StartAnimation();
        TalkingDataAnalytics.ItemUse("赛季解锁S:" + seasonData.seasonIndex);
    }

    public void StartAnimation()
    {
        GameData.isPlayAnimation = true;
        MenuRootController.instance.SetUnClickLayer();
        seasonLockInfo.ShowUnLockAnimation();
    }

    public void EndAnimation()
    {
        GameData.seasonDatas[seasonData.seasonIndex].isLock = seasonData.isLock = false;
        // Only level 0 of the season is unlocked. Its other levels keep their lock state.
        GameData.seasonDatas[seasonData.seasonIndex].levelDatas[0].isLock = false;
        
        GameData.isPlayAnimation = false;
        MenuRootController.instance.SetClickLayer();
    }
}
