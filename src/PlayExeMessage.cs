using UnityEngine;
using UI;

/// <summary>
/// Carries the race buttons' messages to the game. It lives with the persistent UI, so the
/// buttons' OnDisable reach it in the menus too, where the race calls do nothing.
/// </summary>
public class PlayExeMessage : MonoBehaviour {
	
	public static PlayExeMessage instance;
	
	public SeasonShowController seasonShowController;
	
	// 比赛镜头，由比赛相机读取
	public int cameraCount = 2;
	public int cameraIndex;
	
	// the race time when the next missile may leave
	float missileTime;
	
	void Awake () {
		instance = this;
	}
	
	#region Pause
	public void PauseGame()
	{
		MenuType type = MenuRootController.instance.currentType();
		if(!GameData.isStartToPlay || (type != MenuType.PLAY && type != MenuType.BUTTON_PLAY)){
			return;
		}
		MenuRootController.instance.ShowMenu(MenuType.PAUSE);
		Time.timeScale = 0;
		SoundManager.instance.PauseGameBackGroundMusic();
	}
	
	public void ResumeGame()
	{
		if(!MenuRootController.instance.ContainMenuType(MenuType.PAUSE)){
			return;
		}
		// Also leaves the options opened from the pause menu.
		while(MenuRootController.instance.currentType() != MenuType.PAUSE){
			MenuRootController.instance.BackMenu();
		}
		MenuRootController.instance.BackMenu();
		Time.timeScale = 1;
		SoundManager.instance.ResumeGameBackGroundMusic();
	}
	
	/// <summary>
	/// Only stops the clock, for dialogs and guide steps in a race.
	/// </summary>
	public void OnlyPauseGame()
	{
		if(GameData.isStartToPlay){
			Time.timeScale = 0;
		}
	}
	
	/// <summary>
	/// Never restarts the clock under the pause menu, an end menu or a dialog still open.
	/// </summary>
	public void OnlyResumGame()
	{
		MenuType type = MenuRootController.instance.currentType();
		if(MenuRootController.instance.ContainMenuType(MenuType.PAUSE) || type == MenuType.OVER || type == MenuType.END_COMP
			|| type == MenuType.MUITYPLAY_RANK || type == MenuType.MUITYPLAY_RECORD || DialogRootController.instance.CurrentDialogLength() > 0){
			return;
		}
		Time.timeScale = 1;
	}
	#endregion
	
	#region Leave or restart
	/// <summary>
	/// Loads the level again through START_LOAD, which spends props and weapon again. Multiplayer
	/// goes back to the garage to change the bike.
	/// </summary>
	public void RestartGame()
	{
		if(IsMultiplayer()){
			LeaveRace();
			MenuRootController.instance.ShowMenu(MenuType.MUILTY_PLAYER);
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
			return;
		}
		Time.timeScale = 1;
		SoundManager.instance.StopGameBackGroundMusic();
		MenuRootController.instance.ClearMenu();
		MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
	}
	
	/// <summary>
	/// Single player opens the next level's info, or the level list after the last one;
	/// multiplayer starts a new match.
	/// </summary>
	public void NextLevel()
	{
		if(IsMultiplayer()){
			LeaveRace();
			MenuRootController.instance.ShowMenu(MenuType.MUILTY_PLAYER);
			MenuRootController.instance.ShowMenu(MenuType.MATCH_PALYER);
			return;
		}
		if(!seasonShowController.hasNextLevel()){
			BackLevel();
			return;
		}
		seasonShowController.ToNextLevel();
		LeaveRace();
		MenuRootController.instance.ShowMenu(MenuType.LEVEL);
		MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
	}
	
	public void BackMain()
	{
		LeaveRace();
		Invoke("ShowAfterRace", 0.1f);
	}
	
	public void BackLevel()
	{
		LeaveRace();
		MenuRootController.instance.ShowMenu(MenuType.LEVEL);
		Invoke("ShowAfterRace", 0.1f);
	}
	
	/// <summary>
	/// Back in the menus: the weapon guide after the tutorial race, the upgrade guide after a later
	/// one, otherwise the start-up dialog. Waits a moment, because GuideExeMessage.CloseGuide
	/// calls BackMain before it closes its own step.
	/// </summary>
	void ShowAfterRace()
	{
		if(GameData.isNeedMenuGuide){
			GameData.isShowMenuGuide = true;
			Interface.NeedMenuGuideChange(false, null);
			GuideExeMessage.instance.ShowGuide(GuideType.CLICK_WEAPON);
		}else if(GameData.isNeedUpdateGuide){
			GameData.isShowMenuGuide = true;
			GuideExeMessage.instance.ShowGuide(GuideType.CLICK_UPDATE_MOTOR);
		}else{
			DialogRootController.instance.Show(true);
		}
	}
	
	/// <summary>
	/// Back to the menu scene with the garage camera, listener and garage on again (LevelLoad
	/// turned them off) and only MAIN on the menu stack.
	/// </summary>
	void LeaveRace()
	{
		GameData.isStartToPlay = false;
		GameData.isInGuideScene = false;
		Time.timeScale = 1;
		Application.targetFrameRate = 30;
		SoundManager.instance.StopGameBackGroundMusic();
		Application.LoadLevel("Menu");
		MotorCameraController.instance.gameObject.SetActive(true);
		SoundManager.instance.OpenListener();
		GarageManager.instance.gameObject.SetActive(true);
		MenuRootController.instance.ClearMenu();
		SoundManager.instance.PlayMenuBackGroundMusic();
	}
	
	bool IsMultiplayer()
	{
		return GameData.selectedLevel.levelType == LevelType.MultiplayerClassic || GameData.selectedLevel.levelType == LevelType.MultiplayerKnockout;
	}
	#endregion
	
	#region Race controls
	/// <summary>
	/// Puts the fallen player back on the bike where it fell when the reset button shows.
	/// </summary>
	public void ResetGame()
	{
		if(!GameData.isStartToPlay || !GameData.selectedLevel.isResetGame){
			return;
		}
		GameData.selectedLevel.isResetGame = false;
		RaceController.instance.Revive();
	}
	
	public void ChangeCamera()
	{
		if(GameData.isStartToPlay){
			cameraIndex = (cameraIndex + 1) % cameraCount;
		}
	}
	
	public void StartTurnLeft()
	{
		GameData.isTurnLeft = true;
	}
	
	public void EndTurnLeft()
	{
		GameData.isTurnLeft = false;
	}
	
	public void StartTurnRight()
	{
		GameData.isTurnRight = true;
	}
	
	public void EndTurnRight()
	{
		GameData.isTurnRight = false;
	}
	
	public void StartBrakeMotor()
	{
		if(GameStaticData.inputPlayer != null){
			GameStaticData.inputPlayer.isBrake = true;
		}
	}
	
	public void EndBrakeMotor()
	{
		if(GameStaticData.inputPlayer != null){
			GameStaticData.inputPlayer.isBrake = false;
		}
	}
	
	/// <summary>
	/// A boost needs a full bar (100) of nitrogen.
	/// </summary>
	public void UseSpeedMotor()
	{
		if(GameStaticData.inputPlayer != null && GameData.selectedLevel.CurrentNitrogenCount >= 100){
			GameStaticData.inputPlayer.useSpeedMotor = true;
		}
	}
	
	public void EndSpeedMotor()
	{
		if(GameStaticData.inputPlayer != null){
			GameStaticData.inputPlayer.useSpeedMotor = false;
		}
	}
	
	/// <summary>
	/// The bottle adds 100 nitrogen at once; the gauge holds two bars.
	/// </summary>
	public void UseAddNitro()
	{
		if(GameData.isStartToPlay){
			GameData.selectedLevel.CurrentNitrogenCount = Mathf.Min(GameData.selectedLevel.CurrentNitrogenCount + 100, 200);
		}
	}
	
	/// <summary>
	/// The attack button (auto attack off): the rider swings the weapon, unless he is down.
	/// </summary>
	public void Attack()
	{
		if(GameStaticData.inputPlayer != null && GameStaticData.inputPlayer.fsm.state != MotorFSM.State.Hurt){
			GameStaticData.inputPlayer.fsm.processEvent(MotorFSM.Event.ATTACK, true);
		}
	}
	
	/// <summary>
	/// The missile button: once missiles are enabled and the cool-down has passed, one missile
	/// (prop 6) is spent and the race's missile group leaves the player's bike to fly the track,
	/// sparing the shooter; with none left the missile offer opens. The guide's shot is free, as
	/// its props are.
	/// </summary>
	public void ShootMissile()
	{
		if(GameData.isInGuideScene){
			GuideExeMessage.instance.CloseGuide();
		}
		if(!GameData.isStartToPlay || !GameData.useMissileEnable || Time.time < missileTime){
			return;
		}
		if(!GameData.isInGuideScene){
			if(GameData.propDatas[6].propCount <= 0){
				DialogRootController.instance.ShowDialog(DialogType.MissileDeficiency);
				return;
			}
			Interface.PropCountChange(6, GameData.propDatas[6].propCount - 1, null);
		}
		missileTime = Time.time + GameData.missileCDTime;
		RaceController race = RaceController.instance;
		MissleParent missile = (MissleParent)Instantiate(race.missile, race.player.transform.position, race.player.transform.rotation);
		missile.SetIgnore(race.player.GetComponent<Rigidbody>());
		missile.SetWayPoints(new System.Collections.ArrayList(race.waypoints), 0);
		SoundManager.instance.PlayUseMissileVoices();
	}
	
	/// <summary>
	/// After a video: the result board on top adds its coins again.
	/// </summary>
	public void ReceiveDoubleGold()
	{
		GameObject[] items = MenuRootController.instance.CurrentMenuItems();
		for(int i = 0; i < items.Length; i++){
			items[i].BroadcastMessage("ReceiveDoubleGold");
		}
	}
	#endregion
}
