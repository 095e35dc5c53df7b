/*
 * Draws one level's card from a LevelData. The name and map are set once at Start. Every frame it
 * then updates the cup for the player's rank, the new tag, the lock panels with the needed star
 * count, the type label and the filled stars. Toggles check activeInHierarchy first, so SetActive
 * is called only on a change. The lock text is rebuilt only when its source value changes.
 */
using UnityEngine;

public class LevelShowController : MonoBehaviour {
	public LevelData levelData;
	public UILabel nameLabel;
	public GameObject[] cups;
	public GameObject newTag;
	public GameObject unLockBottom;
	/// <summary>
	/// Format string whose {0} is filled with the level's lockNeedStarNum.
	/// </summary>
	public static string en_needStart2Unlock = " Need [FFF000]{0}[-] starts";
	public UILabel typeLabel;
	public UISprite[] starIcons;
	public GameObject lockBottom;
	public UILabel lockLabel;
	public GameObject lockTag;
	public UISprite mapSprite;
	public int niceFontsize4TopName = 18;
	public int niceFontsize4type = 13;
	
	private LevelType levelType = (LevelType)(-1);
	/// <summary>
	/// -1 means no count has been shown yet, so the first locked frame writes the label.
	/// </summary>
	private int lockNeedStarNum = -1;
	
	// Use this for initialization
	void Start () {
		InitShow();
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCups();
		UpdateNew();
		UpdateLock();
		UpdateType();
		UpdateStars();
	}
	
	void InitShow()
	{
		nameLabel.fontSize = niceFontsize4TopName;
		nameLabel.text = levelData.levelName;
		mapSprite.spriteName = levelData.levelMap;
	}
	
	void UpdateCups()
	{
		// Shows only the cup whose index is playerRank - 1: rank 2 shows cups[1], and rank 0 shows
		// none.
		for(int i = 0; i < cups.Length; i++)
		{
			if(i == levelData.playerRank - 1)
			{
				if(!cups[i].activeInHierarchy)
					cups[i].SetActive(true); 
			}
			else
			{
				if(cups[i].activeInHierarchy)
					cups[i].SetActive(false); 
			}
		}
	}
	
	void UpdateNew()
	{
		// A locked level never shows the new tag, even when isNew is set.
		if(!levelData.isLock && levelData.isNew)
		{
			if(!newTag.activeInHierarchy)
				newTag.SetActive(true); 
		}
		else
		{
			if(newTag.activeInHierarchy)
				newTag.SetActive(false); 
		}
	}
	
	void UpdateLock()
	{
		if(levelData.isLock)
		{
			if(unLockBottom.activeInHierarchy)
				unLockBottom.SetActive(false);
			
			if(!lockBottom.activeInHierarchy)
				lockBottom.SetActive(true);
			
			if(lockNeedStarNum != levelData.lockNeedStarNum)
			{
				lockNeedStarNum = levelData.lockNeedStarNum;
				lockLabel.text = string.Format(en_needStart2Unlock, levelData.lockNeedStarNum);
			}
			
			if(!lockTag.activeInHierarchy)
				lockTag.SetActive(true);
		}
		else
		{
			if(!unLockBottom.activeInHierarchy)
				unLockBottom.SetActive(true);
			
			if(lockBottom.activeInHierarchy)
				lockBottom.SetActive(false);
			
			if(lockTag.activeInHierarchy)
				lockTag.SetActive(false);
		}
	}
	
	void UpdateType()
	{
		// The label only changes when the type changes. The field starts as no type, so the
		// first check always writes it.
		if(levelType == levelData.levelType)
			return;
		
		levelType = levelData.levelType;
		typeLabel.fontSize = niceFontsize4type;
		typeLabel.text = UI.UIInfo.GetLevelType_en_Name(levelType);
	}
	
	void UpdateStars()
	{
		for(int i = 0; i < starIcons.Length; i++)
		{
			// With starCount 2 and three icons, icons 0 and 1 are white and icon 2 is grayed.
			if(i < levelData.starCount)
				starIcons[i].color = Color.white;
			else
				starIcons[i].color = GameData.GrayedColor;
		}
	}
}
