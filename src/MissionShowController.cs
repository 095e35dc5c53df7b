/*
 * Drives one mission card. Every frame it rebuilds the name, reward, icon, type and description
 * only when the mission level changes, and refreshes the progress bar only when the executed or
 * required count changes. It then shows or hides the claim button from the current level's state.
 * ReceiveReward grants the reward, marks the level Received, and then either advances to the next
 * level, which the following frame picks up and redraws, or stores the final state.
 */
using UnityEngine;

public class MissionShowController : MonoBehaviour
{
	public MissionData missionData;
	public int missionIndex;
	public DailyMissions dailyMissions;
	public UILabel nameLabel;
	public UILabel typeLabel;
	public UILabel rewardCountLabel;
	public UILabel descriptionLabel;
	public UISlider progressSlider;
	public UILabel progressLabel;
	public GameObject receivedButtonGO;
	public UIButton receivedButton;
	public UILabel receivedLabel;
	public UISprite iconSprite;
	public PropSelectedInfo propSelectedInfo;
	
	
	/// <summary>
	/// These hold the level and counts last drawn. Starting at -1 makes the first comparison differ
	/// for any valid level index, so the first pass draws the labels.
	/// </summary>
	private MissionInfo missionInfo;
	private int missionLevel = -1;
	private int exeCount = -1;
	private int totalCount = -1;
	
	void Start ()
	{
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	void Update ()
	{
		UpdateMissionInfo();
	}
	
	void UpdateMissionInfo()
	{
		if(missionData == null)
		{
			// Fetched once from dailyMissions by missionIndex. The same MissionData object is read
			// every frame after that.
			missionData = dailyMissions.GetMissionData(missionIndex);
		}
		// Only a level change rebuilds missionInfo and the labels. When ReceiveReward raises
		// missionLevel, the next frame switches to that level's info.
		if(missionLevel != missionData.missionLevel)
		{
			missionLevel = missionData.missionLevel;
			missionInfo = missionData.missinInfo[missionData.missionLevel];
			UpdateLabel();
		}
		UpdateProgress();
		UpdateButton();
	}
	
	void UpdateLabel()
	{
		nameLabel.text = missionData.missionName;
		rewardCountLabel.text = "x" + missionInfo.reward.rewardCount;
		UpdateIcon();
		UpdateTypeLabel();
		UpdateDescriptionLabel();
	}
	
	void UpdateIcon()
	{
		switch (missionInfo.reward.type)
		{
		case MissionRewardType.Coin:
			iconSprite.spriteName = "Icon_UI_More_Gold";
			break;
		case MissionRewardType.Diamond:
			iconSprite.spriteName = "Icon_UI_More_Gem";
			break;
		case MissionRewardType.Performance:
			iconSprite.spriteName = "Icon_Prop_Performance";
			break;
		case MissionRewardType.Reserve:
			iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
			break;
		case MissionRewardType.RevivalSprint:
			iconSprite.spriteName = "Icon_Prop_RevivalSprint";
			break;
		case MissionRewardType.Shield:
			iconSprite.spriteName = "Icon_Prop_Shield";
			break;
		case MissionRewardType.StartSprint:
			iconSprite.spriteName = "Icon_Prop_StartSprint";
			break;
		default:
			iconSprite.spriteName = string.Empty;
			break;
		}
	}
	
	void UpdateTypeLabel()
	{
		switch (missionData.type)
		{
		case MissionType.Add_Up:
			typeLabel.text = "Acc";
			break;
		case MissionType.Daily:
			typeLabel.text = "Daily";
			break;
		default:
			typeLabel.text = "Error";
			break;
		}
	}
	
	void UpdateDescriptionLabel()
	{
		string description = string.Empty;
		switch (missionData.type)
		{
		case MissionType.Add_Up:
			description = "Accumulate ";
			break;
		case MissionType.Daily:
			description = "Today's accumulate ";
			break;
		default:
			description = "Error";
			break;
		}
		// The text is a prefix chosen by the mission type plus a body chosen by the info type. A
		// daily Knocked mission with totalCount 5 reads "Today's accumulate KO 5 times". PassLevel
		// varies its body again by mission type.
		switch (missionInfo.type)
		{
		case MissionInfoType.GetCoin:
			description += "Collect " + missionInfo.totalCount + " coinsin competition";
			break;
		case MissionInfoType.PassLevel:
			switch (missionData.type) 
			{
			case MissionType.Add_Up:
				description += "In state mode," + missionInfo.totalCount + " rank is No.1";
				break;
			case MissionType.Daily:
				description += missionInfo.totalCount + " times No.1";
				break;
			default:
				break;
			}
			break;
		case MissionInfoType.Knocked:
			description += "KO " + missionInfo.totalCount + " times";
			break;
		case MissionInfoType.BuyProp:
			description += "use " + missionInfo.totalCount + " times items";
			break;
		case MissionInfoType.Roller:
			description += "performance of barrel roll " + missionInfo.totalCount + " times";
			break;
		case MissionInfoType.Spiral:
			description += "performance of Horizontal spiral " + missionInfo.totalCount + " times";
			break;
		case MissionInfoType.UpdateMotor:
			description += "upgrade car " + missionInfo.totalCount + " times";
			break;
		default:
			description += "error";
			break;
		}
		descriptionLabel.text = description;
	}
	
	void UpdateProgress()
	{
		// The slider is shown only while the level is Undone; any other state hides it.
		if (missionInfo.state == MissionState.Undone)
		{
			if(!progressSlider.gameObject.activeInHierarchy)
			{
				progressSlider.gameObject.SetActive(true);
			}
			// With exeCount 3 and totalCount 10, the slider gets 0.3 and the label "3/10". Once
			// exeCount reaches totalCount, the state flips to Done here, and the UpdateButton call
			// that follows in the same pass shows an enabled button.
			if (exeCount != missionData.exeCount || totalCount != missionInfo.totalCount)
			{
				exeCount = missionData.exeCount;
				totalCount = missionInfo.totalCount;
				progressSlider.value = (float)missionData.exeCount/(float)missionInfo.totalCount;
				progressLabel.text = missionData.exeCount + "/" + missionInfo.totalCount;
				if(missionData.exeCount >= missionInfo.totalCount)
				{
					missionInfo.state = MissionState.Done;
				}
			}
		}
		else
		{
			if(progressSlider.gameObject.activeInHierarchy)
			{
				progressSlider.gameObject.SetActive(false);
			}
		}
	}
	
	void UpdateButton()
	{
		// Undone hides the button, Done enables it with "Get", and any other state disables it
		// with "Got". Each check touches a widget only when its value must change.
		if (missionInfo.state == MissionState.Undone)
		{
			if(receivedButtonGO.activeInHierarchy)
			{
				receivedButtonGO.SetActive(false);
			}
		}
		else
		{
			if(!receivedButtonGO.activeInHierarchy)
			{
				receivedButtonGO.SetActive(true);
			}
			if(missionInfo.state == MissionState.Done)
			{
				if(!receivedButton.isEnabled)
				{
					receivedButton.isEnabled = true;
					receivedLabel.text = "Get";
				}
			}
			else
			{
				if(receivedButton.isEnabled)
				{
					receivedButton.isEnabled = false;
					receivedLabel.text = "Got";
				}
			}
		}
	}
	
	/// <summary>
	/// For coins, the gold total is reloaded from storage first and the sum is passed on: with 800
	/// stored and a reward of 100, GoldChange receives 900. Diamonds work the same way. Prop
	/// rewards go through propSelectedInfo. A reward type not listed grants nothing, but the level
	/// is still marked Received.
	/// </summary>
	public void ReceiveReward()
	{
		switch (missionInfo.reward.type)
		{
		case MissionRewardType.Coin:
			GameData.goldCount = CommonUtil.GetDataInt("GoldCount",500);
			TalkingDataAnalytics.CurrencyReward( missionInfo.reward.rewardCount, true, "Task:" + missionData.missionName );
			Interface.GoldChange(GameData.goldCount + missionInfo.reward.rewardCount);
			break;
		case MissionRewardType.Diamond:
			GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount",20);
			TalkingDataAnalytics.CurrencyReward( missionInfo.reward.rewardCount, false, "Task:" + missionData.missionName );
			Interface.DiamondChange(GameData.diamondCount + missionInfo.reward.rewardCount, false);
			break;
		case MissionRewardType.Performance:
			propSelectedInfo.AddPropsCount(PropType.Performance,missionInfo.reward.rewardCount,true);
			TalkingDataAnalytics.ItemPurchase( PropType.Performance, missionInfo.reward.rewardCount );
			break;
		case MissionRewardType.Reserve:
			propSelectedInfo.AddPropsCount(PropType.Reserve,missionInfo.reward.rewardCount,true);
			TalkingDataAnalytics.ItemPurchase( PropType.Reserve, missionInfo.reward.rewardCount );
			break;
		case MissionRewardType.RevivalSprint:
			propSelectedInfo.AddPropsCount(PropType.RevivalSprint,missionInfo.reward.rewardCount,true);
			TalkingDataAnalytics.ItemPurchase( PropType.RevivalSprint, missionInfo.reward.rewardCount );
			break;
		case MissionRewardType.Shield:
			propSelectedInfo.AddPropsCount(PropType.Shield,missionInfo.reward.rewardCount,true);
			TalkingDataAnalytics.ItemPurchase( PropType.Shield, missionInfo.reward.rewardCount );
			break;
		case MissionRewardType.StartSprint:
			propSelectedInfo.AddPropsCount(PropType.StartSprint,missionInfo.reward.rewardCount,true);
			TalkingDataAnalytics.ItemPurchase( PropType.StartSprint, missionInfo.reward.rewardCount );
			break;
		default:
			break;
		}
		missionInfo.state = MissionState.Received;
		// The new level index is the GameData.missionDatas entry's level plus one. Its state is
		// Done at once if exeCount already meets the new totalCount, otherwise Undone. The
		// MissionChange callback plays the slide animation.
		if(missionData.missionLevel < missionData.missinInfo.Length - 1)
		{
			missionData.missionLevel = GameData.missionDatas[missionData.missionIndex].missionLevel + 1;
			if(missionData.exeCount < missionData.missinInfo[missionData.missionLevel].totalCount)
			{
				GameData.missionDatas[missionData.missionIndex].state = MissionState.Undone;
			}
			else
			{
				GameData.missionDatas[missionData.missionIndex].state = MissionState.Done;
			}
			Interface.MissionChange(missionData.missionIndex,missionData.missionLevel,missionData.exeCount,GameData.missionDatas[missionData.missionIndex].state,ondone => {
				PlayUpdateAnimation();
			});
		}
		else if(missionData.type == MissionType.Add_Up)
		{
			// At the last level of a lifetime mission, the Received state is copied to GameData,
			// saved under a key built from missionData.missionIndex, and reported through
			// MissionStateChange.
			GameData.missionDatas[missionData.missionIndex].state = missionInfo.state;
			CommonUtil.SetDataInt("Mission" + missionData.missionIndex + "State",(int)missionInfo.state,true);
			Interface.MissionStateChange(missionData.missionIndex,missionInfo.state);
		}
		else
		{
			// A daily mission at its last level is keyed by this card's own missionIndex field and
			// is not reported through Interface.
			GameData.dailyMissionDatas[missionIndex].missionData.state = missionInfo.state;
			CommonUtil.SetDataInt("DailyMission" + missionIndex + "State",(int)missionInfo.state,true);
		}
		
		// Daily missions report as DAILY and the lifetime (Add_Up) ones as ACHIEVEMENT.
		UI.EventController.instance.CollectDataByType((missionData.type == MissionType.Daily) ? UI.EventContentType.DAILY : UI.EventContentType.ACHIEVEMENT, 1);
		
		SoundManager.instance.PlayBuySuccess();
	}
	
	void PlayUpdateAnimation()
	{
		// Slides the card to local y -500 in 0.5 s. iTween then calls EndAnimation by name, which
		// jumps the card to y 500 and slides it back to 0.
		iTween.MoveTo(gameObject,iTween.Hash("y",-500f,"islocal",true,"time",0.5f,"oncomplete","EndAnimation"));
	}
	
	void EndAnimation()
	{
		gameObject.transform.localPosition = new Vector3(0f,500f,0f);
		iTween.MoveTo(gameObject,iTween.Hash("y",0f,"islocal",true,"time",0.5f));
	}
}
