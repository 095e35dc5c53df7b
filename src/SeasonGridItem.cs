/*
 * Sizes and places one season page to its parent widget's width, and shows the lock overlay while
 * the season is locked.
 */
using UnityEngine;

public class SeasonGridItem : MonoBehaviour {
	public SeasonData seasonData;
	public UIWidget fatherWidget;
	public int index;
	public BoxCollider itemCollider;
	public UISprite lockBG;
	public GameObject levels;
	public GameObject lockInfo;
	private float viewWidth;
	public float cellWidth;
	
	// Use this for initialization
	void Start () {
		Update ();
	}
	
	void OnEnable()
    {
		Update();
	}
	
	void Update () {
		// Layout is redone only when the parent width changes. Each page sits at index times that
		// width, so index 2 with width 800 is placed at x 1600. The level group scales by width
		// over cellWidth.
		if(viewWidth != fatherWidget.width)
		{
			viewWidth = fatherWidget.width;
			levels.transform.localScale = new Vector3(fatherWidget.width / cellWidth, fatherWidget.width / cellWidth, 0);
			transform.localPosition = new Vector3(index*fatherWidget.width, 0, 0);
			itemCollider.size = new Vector3(fatherWidget.width, fatherWidget.height, 0);
			lockBG.width = fatherWidget.width;
			lockBG.height = fatherWidget.height;
		}
		
		if(seasonData.isLock)
		{
			if(!lockInfo.activeInHierarchy)
				lockInfo.SetActive(true);
		}
		else
		{
			if(lockInfo.activeInHierarchy)
				lockInfo.SetActive(false);
		}
	}
}
