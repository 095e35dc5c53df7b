/*
 * Sets up one day's tile in the daily login reward grid and claims that reward. Start compares the
 * tile's day with the stored login count plus one. Earlier days are greyed and tagged as received.
 * The matching day is highlighted orange with its button enabled. Later days are shown blue with
 * the button disabled. ReceviedReward plays the purchase sound and tells the same reward store
 * that today's reward was received.
 */
using UnityEngine;
using UI;

public class RewardReceiveButon : MonoBehaviour
{
    public int dayCount;
    public int rewardCount;
    public DailyRewardType rewardType;
    public UILabel dayLabel;
    public UILabel rewardLabel;
    public UISprite icon;
    public UIButton receviedButton;
    public UISprite sprBG;
    public UISprite sprTopBG;
    public UISprite sprBottomBG;
    public GameObject goReceviedTag;

    void Start()
    {
        // A zero day count leaves the tile's labels and colours as they were set in the scene.
        if (dayCount == 0)
        {
            return;
        }

        dayLabel.text = CommonUtil.GetEnglishNumth(dayCount) + " day" ;
        rewardLabel.text = "x" + rewardCount;
        
        // Example: with a login count of 3, days 1 to 3 land here as already received, day 4 is
        // claimable, and days 5 and later are still ahead.
        if (dayCount < RewardDate.sharedInstance().getLoginCount() + 1)
        {
             dayLabel.color = new Color32(140, 140, 140, 255);
            sprBG.color = new Color32(140, 140, 140, 255);
            sprTopBG.color= new Color32(80, 80, 80, 255);
            sprBottomBG.color = new Color32(80, 80, 80, 255);
            goReceviedTag.SetActive(true);
            icon.color = GameData.GrayedColor;
            rewardLabel.color = new Color32(140, 140, 140, 255);
            receviedButton.enabled = false;

           
        }
        else if (dayCount == RewardDate.sharedInstance().getLoginCount() + 1)
        {
            dayLabel.color = Color.white;
            sprBG.color = new Color32(255, 132, 28, 255);
            sprTopBG.color = new Color32(255, 100, 0, 255);
            sprBottomBG.color = new Color32(255, 100, 0, 255);
            goReceviedTag.SetActive(false);
            icon.color = Color.white;
            rewardLabel.color = new Color32(255, 246, 00, 255);
            receviedButton.enabled = true;
            // Only the claimable tile registers its amount and type with the reward store.
            RewardDate.sharedInstance().SetRewardCount(rewardCount, rewardType);

        }
        else
        {
            dayLabel.color = Color.white;
            sprBG.color = new Color32(29, 104, 181, 255);
            sprTopBG.color = new Color32(11, 70, 181, 255);
            sprBottomBG.color = new Color32(11, 70, 181, 255);
            goReceviedTag.SetActive(false);
            icon.color = Color.white;
            rewardLabel.color = new Color32(255, 246, 00, 255);
           
            receviedButton.enabled = false;
        }
    }

    public void ReceviedReward()
    {
        SoundManager.instance.PlayBuySuccess();

        RewardDate.sharedInstance().receivedTodayReward();
    }
}
