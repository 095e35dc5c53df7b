/*
 * Mirrors one season's lock flag and star total from GameData.seasonDatas at seasonIndex. It
 * refreshes on Start, OnEnable and every frame, except while GameData.isPlayAnimation is set.
 */
using UnityEngine;

public class SeasonData : MonoBehaviour {
	
	public string seasonName;
    public int seasonIndex;
	public bool isLock;
	public CostInfo unlockCost;
	public int lockNeedStarNum;
	public int starCount;
	public LevelData[] levelDatas;
	public SeasonShowController seasonController;
	public UnLockSeasonButton lockButton;
	
	// Use this for initialization
	void Start () {
		Update();
	}
	
	void OnEnable()
    {
		Update();
	}
	
	void Update () {
	
	    if(GameData.isPlayAnimation)
	        return;
        
	    // A still-locked season whose star requirement is now met triggers an unlock request. The
	    // diamond count is reloaded from saved data first, defaulting to 20.
	    if (GameData.seasonDatas[seasonIndex].isLock 
            && GameData.allStarCount >= lockNeedStarNum) {
            GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
            Interface.UnlockSeason(seasonIndex, GameData.diamondCount, (bool ondone) => { });
        }

        isLock = GameData.seasonDatas[seasonIndex].isLock;
		starCount = GameData.seasonDatas[seasonIndex].starCount;
	}
	
	public void StartAnimation()
	{
		lockButton.StartAnimation();
	}
}
