/*
 * Runs the tutorial flow through the static instance that Init sets: ShowGuide activates this
 * object, hands the step to GuideShowController, then applies that step's side effects, such as
 * enabling missiles, paying the one-time reward on FINISH, or opening the main or garage menu.
 * During an in-level guide (isShowMenuGuide false) it pauses play, or on FINISH stops the music.
 * CloseGuide undoes that, returns to the main menu after FINISH, and chains some steps: closing
 * START_SELECT_WEAPON opens SELECT_WEAPON, closing CLICK_UPDATE_MOTOR opens START_UPDATE_MOTOR,
 * and the END_ steps clear the menu-guide flag.
 */
using UnityEngine;
using UI;

public class GuideExeMessage : MonoBehaviour {
	
	public static GuideExeMessage instance;
	public GuideShowController guideController;
	public GameObject Reward;
	public UILabel DiamondLabel, GoldLabel;
	public UIPanel weaponPanel;
	
	/// <summary>
	/// Nothing else here assigns instance, so Init has to run before any caller uses
	/// GuideExeMessage.instance.
	/// </summary>
	public void Init()
	{
		instance = this;
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			ShowGuide(GuideType.ATTACK);
		}
	}
	
	public void ShowGuide(GuideType type)
	{
		if (this.gameObject.activeInHierarchy == false) {
			this.gameObject.SetActive(true);
		}
		guideController.ShowGuide(type);
		
		if (type == GuideType.SHOOT_MISSILE) {
			GameData.useMissileEnable = true;
		} else if(type == GuideType.FINISH) {
			// The flag is set and saved before the reward is added, so the reward is paid once.
			// Any later FINISH takes the else branch, which only hides the reward panel.
			if (GameData.hasGetGuideReward == false) {
				GameData.hasGetGuideReward = true;
				CommonUtil.SetDataBool("hasGetGuideReward", GameData.hasGetGuideReward);
				
				if (Reward.activeInHierarchy == false) {
					Reward.SetActive(true);
				}
				
				DiamondLabel.text = GameData.guideDiamondCount.ToString();
				GoldLabel.text = GameData.guideGoldCount.ToString();
				
				// Reloads the balances from storage before adding 500 gold and 20 gems, so the
				// amounts written back, kept in allInfo and posted are the stored values plus the reward.
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount",0);
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount",0);
				
				GameData.goldCount += GameData.guideGoldCount;
				// The level is described as a comma-separated key:value string of season, level
				// index, type and name. The boolean argument is the only thing that tells the gold
				// call from the diamond call.
				TalkingDataAnalytics.CurrencyReward(GameData.guideGoldCount,true,"S:"+GameData.selectedLevel.seasonIndex + ",L:"+  GameData.selectedLevel.levelIndex + ",T:"+ GameData.selectedLevel.levelType.ToString()+",N:"+GameData.selectedLevel.levelName);
				GameData.diamondCount += GameData.guideDiamondCount;
				TalkingDataAnalytics.CurrencyReward(GameData.guideDiamondCount,false,"S:"+GameData.selectedLevel.seasonIndex + ",L:"+  GameData.selectedLevel.levelIndex + ",T:"+ GameData.selectedLevel.levelType.ToString()+",N:"+GameData.selectedLevel.levelName);
				CommonUtil.SetDataInt("GoldCount",GameData.goldCount,true);
				CommonUtil.SetDataInt("DiamondCount",GameData.diamondCount,true);
				UserAllInfo.allInfo.gold = GameData.goldCount;
				UserAllInfo.allInfo.diamond = GameData.diamondCount;
				Interface.GetGuideRewardChange(true, GameData.goldCount, GameData.diamondCount, null);
			} else {
				
				if (Reward.activeInHierarchy) {
					Reward.SetActive(false);
				}
			}
			
			SoundManager.instance.PlayGameWin();
		} else if (type == GuideType.CLICK_WEAPON) {
			MenuRootController.instance.ShowMenu(MenuType.MAIN);
		} else if (type == GuideType.CLICK_UPDATE_MOTOR) {
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		}
		// In a level, FINISH stops the music instead of pausing, because CloseGuide on FINISH goes
		// back to the main menu rather than resuming play.
		if (GameData.isShowMenuGuide == false) {
			if (type == GuideType.FINISH) {
				SoundManager.instance.StopGameBackGroundMusic();
			} else {
				PlayExeMessage.instance.OnlyPauseGame();
			}
		}
		else if (type == GuideType.SELECT_WEAPON)
		{
			// While the menu guide shows SELECT_WEAPON, the weapon panel stops clipping its
			// content; CloseGuide sets it back to SoftClip.
			weaponPanel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
		}
	}
	
	public void CloseGuide()
	{
		
		// The type must be read before guideController.CloseGuide pops it, because afterwards
		// CurrentType reports the step underneath or NONE.
		GuideType type = guideController.CurrentType();
		if (type == GuideType.FINISH) {
			PlayExeMessage.instance.BackMain();
		} else if (GameData.isShowMenuGuide == false) {
			PlayExeMessage.instance.OnlyResumGame();
		} else {
			if (type == GuideType.SELECT_WEAPON) {
				weaponPanel.clipping = UIDrawCall.Clipping.SoftClip;
			}
		}
		
		guideController.CloseGuide();
		
		if (this.gameObject.activeInHierarchy) {
			this.gameObject.SetActive(false);			
		}
		
		// The step is already popped and this object is off, so the chained ShowGuide is not
		// stopped by the same-type check and turns the object back on.
		if(type == GuideType.START_SELECT_WEAPON)
		{
			ShowGuide(GuideType.SELECT_WEAPON);
		}
		else if (type == GuideType.END_SELECT_WEAPON)
		{
			GameData.isShowMenuGuide = false;
			MenuRootController.instance.BackMenu(false);
			DialogRootController.instance.Show(false);
		}
		else if (type == GuideType.CLICK_UPDATE_MOTOR)
		{
			ShowGuide(GuideType.START_UPDATE_MOTOR);
		}
		else if (type == GuideType.END_UPDATE_MOTOR)
		{
			GameData.isShowMenuGuide = false;
		}
	}
	
}
