/*
 * Shows "Season n: name" for the season the show controller points at. The label is rebuilt only
 * when that index changes.
 */
using UnityEngine;

public class SeasonInfo : MonoBehaviour {
	public SeasonShowController showController;
	public UILabel nameLabel;	
	public string en_seasonInfo = "Season {0}: {1}";
	
	/// <summary>
	/// Starting at -1 makes the first Update fill the label.
	/// </summary>
	private int seasonIndex = -1;
	private SeasonData seasonData;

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
		UpdateSeason();
	}
	
	void UpdateSeason()
	{
		if(seasonIndex != showController.seasonIndex)
		{
			seasonIndex = showController.seasonIndex;
			seasonData = showController.seasonDatas[showController.seasonIndex];
			UpdateNameLabel();
		}
	}
	
	void UpdateNameLabel()
	{
		// seasonIndex is zero-based, so index 0 is shown as Season 1.
		nameLabel.text = string.Format(en_seasonInfo, seasonData.seasonIndex+1, seasonData.seasonName);
	}
}
