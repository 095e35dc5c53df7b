using UnityEngine;
using UI;
using System.Globalization;

public class ExchangeRewardDialog : MonoBehaviour {
	
	public GameObject grid;
	public UIProgressBar barScorll;

	private GameObject gridItem;
	/// <summary>
	/// Each reward's first character is a hex item id; the rest is the count shown. For example
	/// "A250" gives item 10 and count "250".
	/// </summary>
	void OnEnable()
	{
		for (int i = 0; i < CompetitionController.instance.exchangeRewards.Count; i++) 
		{
			gridItem = NGUITools.AddChild(grid, (GameObject)Resources.Load("FinishedRewardItem"));
			int itemId = int.Parse(CompetitionController.instance.exchangeRewards[i].ToString().Substring(0, 1), NumberStyles.AllowHexSpecifier);
			string rewardCount = CompetitionController.instance.exchangeRewards[i].ToString();
			rewardCount = rewardCount.Remove(0, 1);
			gridItem.GetComponent<FinishedRewardItem>().rewardIcon.spriteName = CommonUtil.getRewardSpriteName(itemId, CompetitionController.instance.exchangeRewardsArray[itemId]);
			gridItem.GetComponent<FinishedRewardItem>().reward.text = rewardCount;
		}
		// Sorts once after all items are added, then scrolls back to the top.
		grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
		barScorll.value = 0;
	}

	/// <summary>
	/// Removes the items so the next OnEnable does not show duplicates.
	/// </summary>
	void OnDisable()
	{
		foreach (Transform child in grid.transform) 
		{
			Destroy(child.gameObject);
		}
	}
}
