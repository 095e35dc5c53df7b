/*
 * Manages a locked season's info panel and its unlock animation. Each frame outside
 * GameData.isPlayAnimation, it shows the no-buy tip while the previous season is locked; otherwise
 * it shows the buy tip, the other tip and the unlock button. It also updates the star label when
 * the needed count changes. ShowUnLockAnimation hides the panel and shakes the lock icon. It then
 * calls AllFadeOut, which fades and scales the icons and, one second later, calls FinishAnimation
 * to end the UnLockSeasonButton animation.
 */
using UnityEngine;

public class SeasonLockInfo : MonoBehaviour {
	public SeasonData seasonData;
	public GameObject noBuyTip;
	public GameObject buyTip;
	public GameObject otherTip;
	public GameObject lockButton;
	public GameObject starInfo;
	public UILabel starCountLabel;
	public GameObject lockIcon;
	public GameObject lockIconBG;
	public GameObject lockLightBG;
	
	/// <summary>
	/// -1 forces the first Update to write the star label.
	/// </summary>
	private int needStarNum = -1;

	// Use this for initialization
	void Start () {
		Update ();
	}
	
	void OnEnable()
    {
		Update();
	}
	
	// Update is called once per frame
	void Update () {
        if(GameData.isPlayAnimation)
	        return;

		// Season 0 has no previous season, so it always takes the buy branch.
		if(seasonData.seasonIndex > 0 && GameData.seasonDatas[seasonData.seasonIndex-1].isLock)
		{
			if(!noBuyTip.activeInHierarchy)
				noBuyTip.SetActive(true);
			
			if(otherTip.activeInHierarchy)
				otherTip.SetActive(false);
			
			if(buyTip.activeInHierarchy)
				buyTip.SetActive(false);
			
			if(lockButton.activeInHierarchy)
				lockButton.SetActive(false);
		}
		else
		{
			if(noBuyTip.activeInHierarchy)
				noBuyTip.SetActive(false);
			
			if(!otherTip.activeInHierarchy)
				otherTip.SetActive(true);
			
			if(!buyTip.activeInHierarchy)
				buyTip.SetActive(true);
			
			if(!lockButton.activeInHierarchy)
				lockButton.SetActive(true);
		}
		
		if(needStarNum != seasonData.lockNeedStarNum)
		{
			needStarNum = seasonData.lockNeedStarNum;
			starCountLabel.text = needStarNum+"";
		}
	}
	
	public void ShowUnLockAnimation()
	{
		starInfo.SetActive(false);
		noBuyTip.SetActive(false);
		otherTip.SetActive(false);
		buyTip.SetActive(false);
		lockButton.SetActive(false);
		
		// The tweens on the light background are turned off and its alpha and scale are reset, so
		// the fade in AllFadeOut starts from full alpha and unit scale.
		lockLightBG.GetComponent<TweensReplay>().enabled = false;
		lockLightBG.GetComponent<TweenAlpha>().enabled = false;
		lockLightBG.GetComponent<TweenScale>().enabled = false;
		lockLightBG.GetComponent<UISprite>().alpha = 1f;
		lockLightBG.transform.localScale = Vector3.one;

		iTween.Stop ();
		// With ignoretimescale set, the shake also runs while the time scale is zero. Its
		// oncomplete calls AllFadeOut on this object.
		iTween.ShakeRotation(lockIcon, iTween.Hash("z", 90f, 
			"time", 0.5f,
			"ignoretimescale", true,
			"oncompletetarget", gameObject,
			"oncomplete", "AllFadeOut"));
	}
	
	public void AllFadeOut()
	{
		TweenAlpha.Begin(lockIcon, 1f, 0f);
			
		iTween.ScaleTo(lockLightBG, iTween.Hash("x", 3f, "y", 3f, 
			"ignoretimescale", true,
			"time", 1f));
		TweenAlpha.Begin(lockLightBG, 1f, 0f);
			
		iTween.ScaleTo(lockIconBG, iTween.Hash("x", 0.01f, "y", 0.01f, 
			"ignoretimescale", true,
			"time", 1f));
		TweenAlpha.Begin(lockIconBG, 1f, 0f);
		
		// The one-second delay matches the fade and scale times above.
		Invoke("FinishAnimation", 1f);
	}
	
	public void FinishAnimation()
	{
		lockButton.GetComponent<UnLockSeasonButton>().EndAnimation();
	}
}
