using UnityEngine;
using UI;
using System.Globalization;

public class ExchangeRewardDialog : MonoBehaviour {
	
	public GameObject grid;
	public UIProgressBar barScorll;

	private GameObject gridItem;
	/// <summary>
	/// Each reward's first character is a hex item id; the rest is the text shown. For example
	/// "0Coin 250" gives item 0 and shows "Coin 250".
	/// </summary>
	void OnEnable()
	{
		for (int i = 0; i < CompetitionController.instance.exchangeRewards.Count; i++) 
		{
			gridItem = NGUITools.AddChild(grid, (GameObject)Resources.Load("FinishedRewardItem"));
			int itemId = int.Parse(CompetitionController.instance.exchangeRewards[i].ToString().Substring(0, 1), NumberStyles.AllowHexSpecifier);
			string rewardText = CompetitionController.instance.exchangeRewards[i].ToString();
			rewardText = rewardText.Remove(0, 1);
			gridItem.GetComponent<FinishedRewardItem>().rewardIcon.spriteName = CommonUtil.getRewardSpriteName(itemId, CompetitionController.instance.exchangeRewardsArray[itemId]);
			gridItem.GetComponent<FinishedRewardItem>().reward.text = rewardText;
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
