/*
 * Reports gameplay and payment data to the TalkingData game analytics SDK through static helpers.
 * The MonoBehaviour part opens the SDK session when its Start runs and closes it in OnDestroy. The
 * static methods turn game data into the strings and numbers the SDK calls take. LevelData fields
 * become one mission identifier, prices are converted to gold, and prop and weapon types become
 * fixed Chinese item names. Typed overloads resolve a name and then delegate, so the SDK item
 * calls are made only in the string overloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkingDataAnalytics : MonoBehaviour {

	void Start () {
		// The app ID and channel come from SDKManager; the static reporting methods below never
		// start a session themselves.
		TalkingDataGA.OnStart(SDKManager.GetTDAppID(), SDKManager.GetChannelName());
		
	}
	
	void OnDestroy()
	{
		// Closes the session opened in Start when this component is destroyed.
		TalkingDataGA.OnEnd();
	}

    /// <summary>
    /// 设置账号: 账号  + 服务器  + 角色 + 等级
    /// </summary>
    public static void SetAccount()
    {
        // Reads the global UserAllInfo.allInfo, which must already be filled. Username becomes the
        // account ID, channelId is sent as the server and account as the account name.
        TDGAAccount Account = TDGAAccount.SetAccount(UserAllInfo.allInfo.username);
        Account.SetGameServer(UserAllInfo.allInfo.channelId.ToString());
        Account.SetAccountName(UserAllInfo.allInfo.account);
        // The level is not stored directly but computed from exe by UI.UIInfo.GetUserLevelByExe.
        Account.SetLevel(UI.UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe));
    }


    /// <summary>
    /// 普通世界打点
    /// </summary>
    public static void SetEvent(string eventID)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Every event carries the same single parameter, count = 1, so callers supply only the
        // event ID.
        parameters.Add("count", 1);
        TalkingDataGA.OnEvent(eventID, parameters);
    }

    /// <summary>
    /// 关卡打点---开始
    /// </summary>
    public static void BeginLevel(LevelData _data)
    {

        // Builds the mission ID from season, level, type name and level name; season 1, level 3
        // and name X give "S:1,L:3,T:<type>,N:X". FailLevel and CompletedLevel build the identical
        // string so all three calls name one mission, so change the format in all three together.
        string level = "S:" + _data.seasonIndex + ",L:" + _data.levelIndex + ",T:" + _data.levelType.ToString() + ",N:" + _data.levelName;
        TDGAMission.OnBegin(level);
    }
    /// <summary>
    /// 关卡打点--失败 isQuit 是否是退出
    /// </summary>
    /// <param name="isQuit"></param>

    public static void FailLevel(LevelData _data, bool isQuit = false)
    {

        string level = "S:" + _data.seasonIndex + ",L:" + _data.levelIndex + ",T:" + _data.levelType.ToString() + ",N:" + _data.levelName;
        // The reason is "Quit" when the player left and "Fail" otherwise, which keeps both
        // outcomes apart for the same mission.
        TDGAMission.OnFailed(level, isQuit?"Quit":"Fail") ;
    }
    /// <summary>
    /// 关卡打点--成功
    /// </summary>
    public static void CompletedLevel(LevelData _data)
    {

        string level = "S:" + _data.seasonIndex + ",L:" + _data.levelIndex + ",T:" + _data.levelType.ToString() + ",N:" + _data.levelName;
        TDGAMission.OnCompleted(level);
    }

    public static void CurrencyRequest(string orderId,CostInfo costInfo)
    {
        // costInfo.value is reported as the CNY amount and also converted to gold for the virtual
        // amount; with ratios of 10 and 100, a value of 30 gives 30000. The same orderId is later
        // passed to CurrencySuccess to mark this charge as paid.
        TDGAVirtualCurrency.OnChargeRequest(orderId, costInfo.payCode, costInfo.value, "CNY", costInfo.value * CostInfo.YuanToDiamond * CostInfo.DiamondToGold, "N");
    }

    public static void CurrencySuccess(string orderId)
    {
        TDGAVirtualCurrency.OnChargeSuccess(orderId);
    }

    public static void CurrencyReward(int count ,bool isGold, string reason)
    {
        // Rewards are reported in gold: gold counts pass through and diamond counts are multiplied
        // by DiamondToGold, so 5 diamonds at a ratio of 100 report 500.
        TDGAVirtualCurrency.OnReward(isGold?count:count * CostInfo.DiamondToGold, reason );
    }

    public static void ItemPurchase(string itemName ,int count ,CostInfo costInfo = null)
    {
        // Converts the price to gold before reporting: null reports 0; Gold and types not listed
        // below pass the value through; Diamond multiplies by DiamondToGold; Yuan multiplies by
        // YuanToDiamond and then DiamondToGold. With ratios of 10 and 100, for example, 6 yuan
        // reports as 6000.
        TDGAItem.OnPurchase(itemName, count, costInfo == null ? 0 : costInfo.type == CostType.Gold ? costInfo.value : costInfo.type == CostType.Diamond ? costInfo.value * CostInfo.DiamondToGold : costInfo.type == CostType.Yuan ? costInfo.value * CostInfo.YuanToDiamond * CostInfo.DiamondToGold: costInfo.value);
    }

    public static void ItemPurchase(string itemName, int count, int costCount)
    {
        // Unlike the CostInfo overload, costCount is reported as given, with no currency
        // conversion.
        TDGAItem.OnPurchase(itemName, count, costCount);
    }

    public static void ItemPurchase(PropType type, int count, CostInfo costInfo = null)
    {
        string itemName = string.Empty;
        // Maps each listed prop to a fixed Chinese name; an unlisted value keeps the empty name
        // and is still reported.
        switch (type)
        {
            case PropType.Roll:
                         itemName = "随机道具";
                break;
            case PropType.Missile:
                         itemName = "导弹";
                break;
            case PropType.Performance:
                         itemName = "提升属性";
                break;
            case PropType.Reserve:
                         itemName = "氮气翻倍";
                break;
            case PropType.RevivalSprint:
                         itemName = "重置加速";
                break;
            case PropType.StartSprint:
                         itemName = "开局冲刺";
                break;
            case PropType.Shield:
                         itemName = "抵御伤害";
                break;
            case PropType.AddNitrogen:
                         itemName = "氮气瓶";
                break;
        }

        // costInfo is typed CostInfo, so this resolves to the converting string overload,
        // including when it is null.
        ItemPurchase(itemName, count, costInfo);
    }


    public static void ItemPurchase(PropType type, int count, int costCount)
    {
        string itemName = string.Empty;
        switch (type)
        {
            case PropType.Roll:
                itemName = "随机道具";
                break;
            case PropType.Missile:
                itemName = "导弹";
                break;
            case PropType.Performance:
                itemName = "提升属性";
                break;
            case PropType.Reserve:
                itemName = "氮气翻倍";
                break;
            case PropType.RevivalSprint:
                itemName = "重置加速";
                break;
            case PropType.StartSprint:
                itemName = "开局冲刺";
                break;
            case PropType.Shield:
                itemName = "抵御伤害";
                break;
            case PropType.AddNitrogen:
                itemName = "氮气瓶";
                break;
        }

        // The int cost resolves to the unconverted string overload.
        ItemPurchase(itemName, count, costCount);
    }


    public static void ItemPurchase(WeaponType type, int count, CostInfo costInfo)
    {
        string itemName = string.Empty;
        // Unlike the prop overload, costInfo has no default here; the same weapon name table is
        // repeated in ItemUse(WeaponType).
        switch (type)
        {
            case WeaponType.Cactus:
                itemName = "仙人掌";
                break;
            case WeaponType.Chain:
                itemName = "链条";
                break;
            case WeaponType.Bat:
                itemName = "棒球棍";
                break;
            case WeaponType.Boots:
                itemName = "靴子";
                break;
        }

        ItemPurchase(itemName, count, costInfo);
    }

    public static void ItemUse(string itemName)
    {
        // Each use is reported with an amount of 1.
        TDGAItem.OnUse(itemName, 1);
    }

    public static void ItemUse(PropType type)
    {
        string itemName = string.Empty;
        // Uses the same name table as the prop purchase overloads, so a used prop is reported
        // under the name it was bought with.
        switch (type)
        {
            case PropType.Roll:
                itemName = "随机道具";
                break;
            case PropType.Missile:
                itemName = "导弹";
                break;
            case PropType.Performance:
                itemName = "提升属性";
                break;
            case PropType.Reserve:
                itemName = "氮气翻倍";
                break;
            case PropType.RevivalSprint:
                itemName = "重置加速";
                break;
            case PropType.StartSprint:
                itemName = "开局冲刺";
                break;
            case PropType.Shield:
                itemName = "抵御伤害";
                break;
            case PropType.AddNitrogen:
                itemName = "氮气瓶";
                break;
        }

        ItemUse(itemName);
    }


    public static void ItemUse(WeaponType type)
    {
        string itemName = string.Empty;
        switch (type)
        {
            case WeaponType.Cactus:
                itemName = "仙人掌";
                break;
            case WeaponType.Chain:
                itemName = "链条";
                break;
            case WeaponType.Bat:
                itemName = "棒球棍";
                break;
            case WeaponType.Boots:
                itemName = "靴子";
                break;
        }

        ItemUse(itemName);
    }
}
