// Stand-in for the TalkingData game-analytics SDK: each call only records the event it is given in TalkingDataGA.Events.
using System.Collections.Generic;

public static class TalkingDataGA
{
	public static List<string> Events = new List<string>();

	public static void OnStart(string appId, string channelId) { Events.Add("OnStart:" + appId + "," + channelId); }
	public static void OnEnd() { Events.Add("OnEnd"); }
	/// <summary>
	/// The parameters dictionary is ignored here and only the action id is logged, unlike
	/// TalkingData, which reports the event together with its parameters, so tests cannot check
	/// parameter values through Events.
	/// </summary>
	public static void OnEvent(string actionId, Dictionary<string, object> parameters) { Events.Add("OnEvent:" + actionId); }
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Events.Add("SetAccount:" + accountId);
		return new TDGAAccount();
	}

	public void SetGameServer(string gameServer) { TalkingDataGA.Events.Add("SetGameServer:" + gameServer); }
	public void SetAccountName(string accountName) { TalkingDataGA.Events.Add("SetAccountName:" + accountName); }
	public void SetLevel(int level) { TalkingDataGA.Events.Add("SetLevel:" + level); }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int number, double price) { TalkingDataGA.Events.Add("OnPurchase:" + item + "," + number + "," + price); }
	public static void OnUse(string item, int number) { TalkingDataGA.Events.Add("OnUse:" + item + "," + number); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { TalkingDataGA.Events.Add("OnBegin:" + missionId); }
	public static void OnCompleted(string missionId) { TalkingDataGA.Events.Add("OnCompleted:" + missionId); }
	public static void OnFailed(string missionId, string cause) { TalkingDataGA.Events.Add("OnFailed:" + missionId + "," + cause); }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double amount, string currencyType, double virtualAmount, string paymentType)
	{
		TalkingDataGA.Events.Add("OnChargeRequest:" + orderId + "," + iapId + "," + amount + "," + currencyType + "," + virtualAmount + "," + paymentType);
	}

	public static void OnChargeSuccess(string orderId) { TalkingDataGA.Events.Add("OnChargeSuccess:" + orderId); }
	public static void OnReward(double virtualAmount, string reason) { TalkingDataGA.Events.Add("OnReward:" + virtualAmount + "," + reason); }
}
