/*
 * Holds the JSON-fed competition list and turns a chosen competition into the level settings a
 * race runs with. The singleton keeps the open competitions, the player's reward lines, and the
 * finished-competition and reward lists that CompetitionSummaryController fills. UpdateData must
 * run after competitions is assigned so that each entry's new flag reflects the stored value.
 * SelectCompLevelData writes the competition's lap count, direction, mode, opponents and map onto
 * the summary controller's compLevel and hands it back. The plain data classes below carry JSON
 * fields, and CalculatedRewardInfo and the MultiReward types turn reward numbers into slot totals
 * and display entries.
 */
using System;
using System.Collections;

using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

/// <summary>
/// 竞赛控制器
/// </summary>
public class CompetitionController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and other scripts read competition state through it, so it is null until this
    /// component has woken.
    /// </summary>
    public static CompetitionController instance;


    /// <summary>
    /// 当前开启的活动数据集
    /// </summary>
    public CompetitionDatas[] competitions;

    /// <summary>
    /// 活动结算时的数据集
    /// </summary>
    public CompetitionResult[] compResults;

    /// <summary>
    /// 购买的完赛奖励
    /// </summary>
    public CompetitionFinishReward[] playerRewards;

    /// <summary>
    /// 已完成的竞赛
    /// </summary>
    public FinishedCompetition[] finishedCompetitions;

    /// <summary>
    /// 每个竞赛的领取状况
    /// </summary>
    public ArrayList[] finishedRewards;

    /// <summary>
    /// 竞赛关卡数据，SystemSetting使用，从LevelControl复制来的而已。
    /// </summary>
    public LevelData compLevelData;

    /// <summary>
    /// 实物奖励必须填写的信息
    /// </summary>
    public TelAndAddress telAndAddress;

    public bool hasComp = false;
    public bool hasPlayersRanking = false;
    public bool hasMyRanking = false;
    /// <summary>
    /// Must be true, along with a network connection and a non-empty playerRewards, for
    /// CompetitionSummaryController to build the reward rows; it is also checked again while those
    /// rows are filled.
    /// </summary>
    public bool hasReward = false;

    /// <summary>
    /// 服务器返回的全部奖励兑换列表
    /// </summary>
    public ArrayList exchangeRewards;

    public string newComp = string.Empty;
    public string tempComp = string.Empty;

    public int []exchangeRewardsArray;

    /// <summary>
    /// Assigns the singleton on wake, so the latest instance to wake replaces any earlier one.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 更新竞赛信息
    /// 检查是否是最新的竞赛
    /// </summary>
    public void UpdateData()
    {
        // With no list loaded nothing is flagged, and GetNewCompCount then returns 0.
        if (competitions == null)
        {
            return;
        }

        for (int i = 0; i < competitions.Length; i++)
        {
            // The flag is stored per competition under a key built from its id, so actId 12 reads
            // "Comp12New". It defaults to true, so a competition never seen before counts as new.
            competitions[i].isNew = CommonUtil.GetDataBool("Comp" + competitions[i].actId + "New", true);
        }
    }

    public int GetCompCount()
    {
        // Zero both when no list has arrived and when the list is empty.
        return competitions == null ? 0 : competitions.Length;
    }

    public int GetNewCompCount()
    {
        // Counts entries whose isNew flag is set, either as last loaded by UpdateData or as left
        // at the true default.
        int newCount = 0;
        if (competitions != null)
        {
            for (int i = 0; i < competitions.Length; i++)
            {
                if (competitions[i].isNew)
                {
                    newCount++;
                }
            }
        }
        return newCount;
    }
    /// <summary>
    /// 通过竞赛actID 获得竞赛数据
    /// </summary>
    /// <param name="actId">竞赛ID</param>
    /// <returns>找不到时返回null</returns>
    public CompetitionDatas GetCompetitionById(int actId)
    {
        // Returns the first match in array order, or null if no actId matches or no list is loaded.
        if (competitions == null)
        {
            return null;
        }
        foreach (var data in competitions)
        {
            if (data.actId == actId)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 将竞赛数据转化为关卡数据
    /// </summary>
    public LevelData SelectCompLevelData(CompetitionDatas data)
    {
        // Starts from the summary controller's compLevel and overwrites its competition fields, so
        // that controller must exist and have compLevel set before this runs. Fields not written
        // here keep whatever compLevel already held.
        compLevelData = CompetitionSummaryController.Instance.compLevel;
        compLevelData.isNeedUpdate = false;
        compLevelData.levelName = data.actName;
        compLevelData.lapCount = data.lapCount;
        // actDirection 1 both marks the level as reversed and picks spawn point 1, while 0 gives a
        // forward race from spawn 0.
        compLevelData.isReverse = data.actDirection == 1;
        compLevelData.spawnIndex = data.actDirection;
        // Only actModel 1 gives a fence race; every other value, including 0, gives the gas type.
        compLevelData.levelType = (data.actModel == 1) ? LevelType.CompetitionFence : LevelType.CompetitionGas;

        if (compLevelData.levelType == LevelType.CompetitionFence)
        {
            // A fence race has no opponents and one racer, while the gas race gets the
            // competition's AI list and eight racers. All three playerCount entries carry the same
            // value.
            compLevelData.aiInfos = new LevelAIInfo[0];
            compLevelData.playerCount = new int[] { 1, 1, 1 };
        }
        else
        {
            compLevelData.aiInfos = GetAiInfo(data.ai);
            compLevelData.playerCount = new int[] { 8, 8, 8 };
        }

        // Map and scene are chosen last and written onto compLevelData directly, so an unknown map
        // id leaves the previous ones in place.
        GetLevelMap(data.actMap);
      
        return compLevelData;
    }

    /// <summary>
    /// Map ids 0 to 17 each set an icon and a scene: 0-2 Bridge, 3-5 City, 6, 7 and 12 Snow, 8, 9
    /// and 13 Dust, 10, 11 and 14 Mountain, 15-17 Space. Ids outside that range change nothing.
    /// </summary>
    private void GetLevelMap(int mapId)
    {
        switch (mapId)
        {
            case 0:
                compLevelData.levelMap = "Icon_Map_Bridge_1";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 1:
                compLevelData.levelMap = "Icon_Map_Bridge_2";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 2:
                compLevelData.levelMap = "Icon_Map_Bridge_3";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 3:
                compLevelData.levelMap = "Icon_Map_City_1";
                compLevelData.levelScene = "Level_City";
                break;
            case 4:
                compLevelData.levelMap = "Icon_Map_City_2";
                compLevelData.levelScene = "Level_City";
                break;
            case 5:
                compLevelData.levelMap = "Icon_Map_City_3";
                compLevelData.levelScene = "Level_City";
                break;
            case 6:
                compLevelData.levelMap = "Icon_Map_Snow_1";
                compLevelData.levelScene = "Level_Snow";
                break;
            case 7:
                compLevelData.levelMap = "Icon_Map_Snow_2";
                compLevelData.levelScene = "Level_Snow";
                break;
            case 8:
                compLevelData.levelMap = "Icon_Map_Dust_1";
                compLevelData.levelScene = "Level_Dust";
                break;
            case 9:
                compLevelData.levelMap = "Icon_Map_Dust_2";
                compLevelData.levelScene = "Level_Dust";
                break;
            case 10:
                compLevelData.levelMap = "Icon_Map_Mountain_1";
                compLevelData.levelScene = "Level_Mountain";
                break;
            case 11:
                compLevelData.levelMap = "Icon_Map_Mountain_2";
                compLevelData.levelScene = "Level_Mountain";
                break;
            case 12:
                compLevelData.levelMap = "Icon_Map_Snow_3";
                compLevelData.levelScene = "Level_Snow";
                break;
            case 13:
                compLevelData.levelMap = "Icon_Map_Dust_3";
                compLevelData.levelScene = "Level_Dust";
                break;
            case 14:
                compLevelData.levelMap = "Icon_Map_Mountain_3";
                compLevelData.levelScene = "Level_Mountain";
                break;
            case 15:
                compLevelData.levelMap = "Icon_Map_Space_1";
                compLevelData.levelScene = "Level_Space";
                break;
            case 16:
                compLevelData.levelMap = "Icon_Map_Space_2";
                compLevelData.levelScene = "Level_Space";
                break;
            case 17:
                compLevelData.levelMap = "Icon_Map_Space_3";
                compLevelData.levelScene = "Level_Space";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取每个对手的信息
    /// </summary>
    private LevelAIInfo[] GetAiInfo(AiDatas[] ai)
    {
        // The array always has nine slots whatever the opponent count, and slots past ai.Length
        // stay null. For example, three AI entries fill slots 0-2 and leave slots 3-8 null.
        LevelAIInfo[] infos = new LevelAIInfo[9];
        for (int i = 0; i < ai.Length; i++)
        {
            infos[i] = new LevelAIInfo();
            // The opponent's personId is passed on as its AI level.
            infos[i].aiLevel = ai[i].personId;

            // Motor ids 0 to 14 each pick one motor type, and any other id falls back to the same
            // type as id 10.
            switch (ai[i].motorId)
            {
                case 0:
                    
                    infos[i].motorType = MotorType.HaoJue;
                    break;
                case 1:
                    
                    infos[i].motorType = MotorType.LiFan;
                    break;
                case 2:
                    
                    infos[i].motorType = MotorType.ChuanQi;
                    break;
                case 3:
                    
                    infos[i].motorType = MotorType.LinMu;
                    break;
                case 4:

                    infos[i].motorType = MotorType.YAMAHA;
                    break;
                case 5:
                    
                    infos[i].motorType = MotorType.BenTian;
                    break;
                case 6:
                    
                    infos[i].motorType = MotorType.HaLei;
                    break;
                case 7:
                    
                    infos[i].motorType = MotorType.BaoMa;
                    break;
                case 8:
                    infos[i].motorType = MotorType.DaoQi;
                    break;
                case 9:
                    
                    infos[i].motorType = MotorType.FaLaLi;
                    break;
                case 10:
                    infos[i].motorType = MotorType.ChuangZhanJi;
                    break;
                case 11:
                    infos[i].motorType = MotorType.DuKaBin;
                    break;
                case 12:
                    infos[i].motorType = MotorType.ChaoNeng;
                    break;
                case 13:
                    infos[i].motorType = MotorType.BianFuZhanChe;
                    break;
                case 14:
                    infos[i].motorType = MotorType.Lutesi;
                    break;
                default:
                    infos[i].motorType = MotorType.ChuangZhanJi;
                    break;
            }

            // Weapon ids 0 to 3 pick a weapon. Other ids set nothing, so weaponType keeps
            // LevelAIInfo's default.
            switch (ai[i].weaponId)
            {
                case 0: //靴子
                    infos[i].weaponType = WeaponType.Boots;
                    break;
                case 1: //球棒
                    infos[i].weaponType = WeaponType.Bat;
                    break;
                case 2: //铁链
                    infos[i].weaponType = WeaponType.Chain;
                    break;
                case 3: //仙人掌
                    infos[i].weaponType = WeaponType.Cactus;
                    break;
            }
        }
        return infos;
    }

}

/// <summary>
/// One competition as deserialized from JSON. The [JsonIgnore] fields are filled locally and are
/// left out of the JSON in both directions.
/// </summary>
[Serializable]
public class CompetitionDatas
{
    public int actId;
    public int lapCount;
    public string actName;
    public int finishTime;
	public int actMap;
	public int actDirection;
	public int actModel;
    /// <summary>
    /// A value of 1 keeps the competition off the summary page's list of races to enter.
    /// </summary>
    public int isFinish;
    public int playerNum;
    public int isFirst;
    public string limits;
	/// <summary>
	/// Opponent entries that GetAiInfo reads for gas races.
	/// </summary>
	public AiDatas[] ai; 
    public CompetitionReward[] award;

    [JsonIgnore]
    public int playerRanking;
    [JsonIgnore]
    public float recordTime;

    [JsonIgnore]
    public bool isNew = true;

    [JsonIgnore]
    public DateTime EndTime
    {
        get
        {
            // Passes finishTime's decimal text to UI.UIInfo.GetTime and is recomputed on every
            // read.
            return UI.UIInfo.GetTime(finishTime.ToString());
        }
    }
}


[Serializable]
public class AiDatas
{
    public int aiId;
    public int personId;
    public int motorId;
  	public int weaponId;
}

[Serializable]
public class CompetitionReward
{
    public int actid;
    public int ranking;
    public int condition;
    public string timebefore;
    public int awardtype;
    public int awardcount;
}

/// <summary>
/// One reward line the player has earned. Lines for the same competition must sit next to each
/// other in playerRewards, because the summary controller groups runs of equal actid.
/// </summary>
[Serializable]
public class CompetitionFinishReward
{
    public int actid;
    public int awardtype;
    public int awardcount;
    public int actmap;
    public string actname; 

    /// <summary>
    /// Lists every field, for logging.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[CompetitionFinishReward: actid={0}, awardtype={1}, awardcount={2}, actmap={3}, actname={4}]", actid, awardtype, awardcount, actmap, actname);

    }
}

[Serializable]
public class CompetitionResult
{
    public string nickName;
    public int motorId;
    public int ranking;
    public float recordTime;
}

/// <summary>
/// One summary row built by grouping playerRewards by actid. The summary controller sets its id,
/// name and map after construction.
/// </summary>
public class FinishedCompetition
{
    /// <summary>
    /// 竞赛Id
    /// </summary>
    public int actId;
    /// <summary>
    /// 竞赛地图Id
    /// </summary>
    public int actMap;
    /// <summary>
    /// 竞赛名
    /// </summary>
    public string actName;
    /// <summary>
    /// 计算完成后的奖励信息
    /// </summary>
    public CalculatedRewardInfo calculatedRewardInfo;

    /// <summary>
    /// 有没有领取奖励
    /// </summary>
    public bool isGetReward;



    public FinishedCompetition()
    {
        calculatedRewardInfo = new CalculatedRewardInfo();
        // actId is still 0 at this point, so slot 0 starts as 0 until the summary controller
        // writes the real id into both actId and slot 0.
        calculatedRewardInfo.rewardInfo[0] = actId;
    }
}

/// <summary>
/// Slot layout as the summary controller uses it: slot 0 holds the actid, slot n for n from 1 to 14
/// holds the total for award type n-1, and motor awards are appended from slot 15 on.
/// </summary>
public class CalculatedRewardInfo
{
    /// <summary>
    /// 最大为15位，每2位存放一个金额，第0位存放活动ID，第一位存放地图ID，第12位为自动幸运转盘的，第13、14位为全图幸运转盘
    /// </summary>
    public ArrayList rewardInfo = new ArrayList(15);

    public CalculatedRewardInfo()
    {
        // Capacity is 15, so this adds fifteen zeros and Count becomes 15, which makes indexes 0
        // to 14 assignable right away.
        for (int i = 0; i < rewardInfo.Capacity; i++)
        {
            rewardInfo.Add(0);
        }
    }
}



public class TelAndAddress {
    public string nickname;
    
    public string phone;
    
    public string address;
    
    public string qq;

}


/// <summary>
/// Holds eight reward tiers, each a MultiReward. They are created up front so that SetRewardInfo
/// can fill any of them by index.
/// </summary>
public class MultiRewardInfo
{
    /// <summary>
    /// 最大领取档数目前是8档
    /// </summary>
    public MultiReward[] rewards;

    public MultiRewardInfo()
    {
        rewards = new MultiReward[8];
        for (int i = 0; i < 8; i++)
        {
            rewards[i] = new MultiReward();
        }
    }

    /// <summary>
    /// Reads keys "0" to "7" from the JSON. Each value found is turned back into text and parsed as
    /// its own object, so it must be a JSON object. Keys that are absent, and any keys above 7,
    /// leave that tier as it was, and a tier's list stays null if it was never set.
    /// </summary>
    public void SetRewardInfo(JObject json)
    {
        if (json == null)
        {
            return;
        }
        for (int i = 0; i < 8;i++ )
        {
            if (json[i.ToString()] != null)
            {
                rewards[i].SetReward(JObject.Parse(json[i.ToString()].ToString()));
            }
        }
    }
}

public class MultiReward
{
    /// <summary>
    /// 可得到的奖励列表，每档的内容不同
    /// </summary>
    public List<MultiRewardData> rwdList;

    public void SetReward(JObject json)
    {
        // A null object leaves the previous list in place.
        if (json == null)
        {
            return;
        }
        SetData(json);
    }

    private void SetData(JObject json)
    {
        // Rebuilds the list from scratch, so each call replaces the tier's earlier contents.
        rwdList = new List<MultiRewardData>();
        // Each property becomes one entry, in JSON order: the name picks the type, sign, name and
        // icon, and the value is parsed as an integer count. For example, {"0":"100","8":"2"}
        // gives a Gold entry of 100 and a Cactus entry of 2. A value that isn't an integer makes
        // int.Parse throw, and a name outside "0" to "11" still adds an entry with default fields.
        foreach (var jp in json.Properties())
        {
            MultiRewardData m = new MultiRewardData();
            switch (jp.Name)
            {
                case "0":     
                    m.type = MultiRewardType.Gold;
                    m.sign = "g";
                    m.name = "Coin";
                    m.icon = "Icon_UI_Gold";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "1": 
                    m.type = MultiRewardType.Diamond;
                    m.sign = "d";
                    m.name = "Diamond";
                    m.icon = "Icon_UI_Gem";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "2": 
                    m.type = MultiRewardType.Prop_Missile;
                    m.sign = "p6";
                    m.name = "Missile";
                    m.icon = "Icon_Prop_Missile";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "3": 
                    m.type = MultiRewardType.Prop_StartSprint;
                    m.sign = "p1";
                    m.name = "first-sprint";
                    m.icon = "Icon_Prop_StartSprint";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "4": 
                    m.type = MultiRewardType.Prop_Reserve_Double;
                    m.sign = "p2";
                    m.name = "Dual-nitrogen";
                    m.icon = "Icon_Prop_Reserve_Doubled";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "5": 
                    m.type = MultiRewardType.Prop_Shield;
                    m.sign = "p3";
                    m.name = "Against damage";
                    m.icon = "Icon_Prop_Shield";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "6":
                    m.type = MultiRewardType.Prop_RevivalSprint;
                    m.sign = "p4";
                    m.name = "Reset accel";
                    m.icon = "Icon_Prop_RevivalSprint";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "7":
                    m.type = MultiRewardType.Prop_Performance;
                    m.sign = "p5";
                    m.name = "Promote props";
                    m.icon = "Icon_Prop_Performance";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "8": 
                    m.type = MultiRewardType.Weapon_Cactus;
                    m.sign = "w3";
                    m.name = "Cactus";
                    m.icon = "Icon_Weapon_Cactus_Small";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "9": 
                    m.type = MultiRewardType.Weapon_Chain;
                    m.sign = "w2";
                    m.name = "Chain";
                    m.icon = "Icon_Weapon_Chain_Small";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "10": 
                    m.type = MultiRewardType.Weapon_Bat;
                    m.sign = "w1";
                    m.name = "Baseball bat";
                    m.icon = "Icon_Weapon_Bat_Small";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
                case "11":
                    m.type = MultiRewardType.Prop_AddNitrogen;
                    m.sign = "p7";
                    m.name = "Nitrogen  bottle";
                    m.icon = "Icon_Prop_Nitrogen";
                    m.count = int.Parse(jp.Value.ToString());
                    break;
            }
            rwdList.Add(m);
        }
    }

}

public class MultiRewardData
{
    public MultiRewardType type;
    public string sign;
    public string name;
    public string icon;
    public int count;
}
