/*
 * Drives the horizontal season pager. Navigation methods set seasonIndex and point a SpringPanel
 * at that season's x offset. Each frame, if the panel target moved some other way, the index is
 * recomputed from the target's x, and the left and right buttons are shown by position. Each index
 * change is stored in GameData.seasonShowIndex and saved. The controller also steps
 * GameData.selectedLevel to the next level, and sets GameData.isPlayAnimation before scrolling to
 * a season being unlocked.
 */
using UnityEngine;

public class SeasonShowController : MonoBehaviour {
	
	public int seasonIndex = 0;
	public SeasonData[] seasonDatas;
	public SpringPanel springPanel;
	public UICenterOnChild centerOnChild;
	public GameObject leftButton;
	public GameObject rightButton;
	/// <summary>
	/// Last spring target seen. ShowToTaget sets it along with the panel, so only target moves made
	/// elsewhere rerun the index search.
	/// </summary>
	private Vector3 target = Vector3.zero;
	
	/* Unity Life Circle */
	void Start () {
        // Opens on the saved season index, clamped by ShowSeason to the last season.
        ShowSeason(GameData.seasonShowIndex);
		Update();
	}
	
	void Update () {
		if(target.x != springPanel.target.x)
		{
			target = springPanel.target;
			UpdateSeasonIndex();
		}
		
        UpdateLeftRightButton();
    }
    
    public SeasonData SelectedSeason() {
        return seasonDatas[seasonIndex];
    }
    
    /// <summary>
    /// Refreshes every LevelData first so lock flags are current. Assumes six levels (0 to 5) and
    /// ten seasons (0 to 9). Level 5 of season 3 checks level 0 of season 4, while level 5 of
    /// season 9 returns false. Reads GameData.seasonDatas, not this controller's array.
    /// </summary>
    public bool hasNextLevel() {
        UpdateLevelInfo();

        if (GameData.selectedLevel.levelIndex + 1 > 5) {
            if (GameData.selectedLevel.seasonIndex + 1 > 9) {
                return false;
            } else {
                return !GameData.seasonDatas[GameData.selectedLevel.seasonIndex + 1].levelDatas[0].isLock;
            }
        } else {
            return !GameData.seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex + 1].isLock;
        }
    }
    
    public void UpdateLevelInfo()
    {
        for (int i = 0; i < seasonDatas.Length; i++)
        {
            for (int j = 0; j < seasonDatas[i].levelDatas.Length; j++)
            {
                seasonDatas[i].levelDatas[j].Update();
            }
        }
    }

    public void ToNextLevel() {
        if(GameData.isPlayAnimation)
	        return;
        
        // Uses the same six-level, ten-season layout as hasNextLevel. At the last level of the
        // last season the selection stays put. Either way, the pager then scrolls to the selected
        // level's season.
        if (GameData.selectedLevel.levelIndex >= 5) {
            if (GameData.selectedLevel.seasonIndex < 9) {
                GameData.selectedLevel = seasonDatas[GameData.selectedLevel.seasonIndex + 1].levelDatas[0];
            }
        } else {
            GameData.selectedLevel = seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex + 1];
        }

        this.ShowSeason(GameData.selectedLevel.seasonIndex);
	
	}
	
	public bool isSelectedSeasonLock()
	{
		return seasonDatas[seasonIndex].isLock;
	}
	
	private void UpdateSeasonIndex()
	{
        for (int i = 0; i < seasonDatas.Length; i++)
        {
			// Takes the season whose page spans the target, half a page either side, with the page
			// width read from seasonDatas[1]'s x. For pages 800 apart, season 2 covers target x
			// from -2000 to -1200, so -1700 selects index 2.
			if(target.x > -(seasonDatas[i].transform.localPosition.x + seasonDatas[1].transform.localPosition.x / 2)) {
            	if (target.x < -(seasonDatas[i].transform.localPosition.x - seasonDatas[1].transform.localPosition.x / 2)) {
				    seasonIndex = i;
                    RecordSelectedSeason();
				}
            }
        }
	}
	
	/// <summary>
	/// Shows the season.
	/// </summary>
	public void ShowSeason(int index) {
		// Indexes above the last season are clamped. Negative indexes are not.
		if(index > seasonDatas.Length - 1) {
			index = seasonDatas.Length - 1;
		}
		
		seasonIndex = index;
		ShowToTaget();
	}
	
	/// <summary>
	/// Shows the last un lock season.
	/// </summary>
	public void ShowLastUnLockSeason() {
        // Scans from the end, so the highest unlocked season is shown. If every season is locked,
        // nothing changes.
        for (int i = seasonDatas.Length - 1; i >= 0; i--)
        {
			if(!seasonDatas[i].isLock)
			{
				ShowSeason(i);
				break;
			}
        }
	}
	
	/// <summary>
	/// Shows the next season.
	/// </summary>
	public void ShowNextSeason()
	{
		if(seasonIndex >= seasonDatas.Length - 1)
			return;
		
		seasonIndex++;
		ShowToTaget();
	}
	
	/// <summary>
	/// Shows the pre season.
	/// </summary>
	public void ShowPreSeason()
	{
		if(seasonIndex <= 0)
			return;
		
		seasonIndex--;
		ShowToTaget();
	}
	
	private void ShowToTaget()
	{
		// The spring is disabled before the new target is set and enabled again after it, which
		// restarts its motion toward that target.
		if(springPanel.enabled)
			springPanel.enabled = false;
		
		target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0, 0);
		springPanel.target = target;
		springPanel.enabled= true;
		RecordSelectedSeason();
	}
	
	private void UpdateLeftRightButton()
	{
		// With a single season both rules match, but this first branch wins, so the right button
		// stays visible.
		if(seasonIndex <= 0)
		{
			if(leftButton.activeInHierarchy)
				leftButton.SetActive(false);
			
			if(!rightButton.activeInHierarchy)
				rightButton.SetActive(true);
		}
		else if(seasonIndex >= seasonDatas.Length - 1)
		{
			if(!leftButton.activeInHierarchy)
				leftButton.SetActive(true);
			
			if(rightButton.activeInHierarchy)
				rightButton.SetActive(false);
		}
		else
		{
			if(!leftButton.activeInHierarchy)
				leftButton.SetActive(true);
			
			if(!rightButton.activeInHierarchy)
				rightButton.SetActive(true);
		}
	}
	
	private void RecordSelectedSeason() {
        GameData.seasonShowIndex = seasonIndex;
        // The scroll sound plays on every record, including each index match in UpdateSeasonIndex.
        SoundManager.instance.PlayScorllView();
        CommonUtil.SetDataInt("SeasonShowIndex", GameData.seasonShowIndex, true);
    }
    
    public void ShowUnLockSeasonAnimation(int index)
	{
        GameData.isPlayAnimation = true;
        // Centering stays off while the spring runs. EndUnLockSeason turns it back on.
        this.centerOnChild.enabled = false;
		seasonIndex = index;
		
		if(springPanel.enabled)
			springPanel.enabled = false;

		target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0, 0);
		springPanel.target = target;
        // EndUnLockSeason removes itself from onFinished when called.
        springPanel.onFinished+=EndUnLockSeason;
		springPanel.enabled = true;
        RecordSelectedSeason();
    }
    
    public void EndUnLockSeason() {
        this.centerOnChild.enabled = true;
        springPanel.onFinished-=EndUnLockSeason;
        // Starts the season's unlock button animation after the scroll has finished.
        seasonDatas[seasonIndex].StartAnimation();
    }
}
