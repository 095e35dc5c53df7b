/*
 * Holds the player's account state and moves it between server JSON and game objects. UserAllInfo
 * is a scene singleton: Awake stores the instance, and the static allInfo property reads and
 * writes that instance's UserAllDatas. UserAllDatas.JObjToUser fills its fields from a server
 * JObject keyed by short codes. Each nested data class fills itself the same way through its UDic
 * method, using the shared Replace helpers. A28, A32 and A43 work the other way: SCDic records a
 * snapshot from long-named keys, and ToPatch compares that snapshot with live data to build a
 * JObject holding only the changed short-coded keys.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using LitJson;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

[System.Serializable]
public class UserAllInfo : MonoBehaviour
{
    public static SCHelper sc = new SCHelper();
    /// <summary>
    /// Set in Awake, and allInfo dereferences it, so allInfo must not be used before some
    /// UserAllInfo instance has woken.
    /// </summary>
    public static UserAllInfo ins;
    public UserAllDatas _userAllInfo = new UserAllDatas();
    public string json = null;
    void Awake() { ins = this; }
    /// <summary>
    /// Static shortcut to the singleton's data. Assigning it replaces the whole UserAllDatas object
    /// rather than copying fields into the existing one.
    /// </summary>
    public static UserAllDatas allInfo {
        get{
            return ins._userAllInfo;
        }
        set{
            ins._userAllInfo = value;
        }
    }
}

/// <summary>
/// The player profile as the game keeps it. Fields marked JsonIgnore are excluded from any JSON
/// that Newtonsoft.Json produces when serializing this object.
/// </summary>
[System.Serializable]
public class UserAllDatas
{
    public string username = string.Empty;
    public string nickname = string.Empty;
    public int iconID = 0;
    public int gold = 0;
    public int diamond = 0;
    public int allStarCount = 0;
    public int loginCount = 0;
    public int getrwdyear;
    public int getrwdweek;
    public int getrwdday;
    [JsonIgnore]
    public string loginTime = string.Empty;
    [JsonIgnore]
    public string currentSystemTime = string.Empty;
    public float exe;
    /// <summary>
    /// Both lottery times are kept as long and read from t1 and t2 through the long overload of
    /// Replace.
    /// </summary>
    public long lastGoldLotteryTime;
    public long lastDiamondLotteryTime;

    [JsonIgnore]
    public int seasonShowIndex = 0;
    [JsonIgnore]
    public int weaponShowIndex = 0;
    [JsonIgnore]
    public int motorShowIndex = 0;
    [JsonIgnore]
    public int loginYear;
    [JsonIgnore]
    public int loginWeekOfYear;
    [JsonIgnore]
    public int loginDayOfWeek;

    [JsonIgnore]
    public string account;
    [JsonIgnore]
    public string password;
    [JsonIgnore]
    public int channelId;
    [JsonIgnore]
    public int versionId;

    /// <summary>
    /// Keyed collections filled from nested server objects; each value type implements IUDic and
    /// reads its own short-coded keys.
    /// </summary>
    public Dictionary<int, PropDatas> propDatas = new Dictionary<int, PropDatas>();
    public Dictionary<int, WeaponDatas> weaponDatas = new Dictionary<int, WeaponDatas>();
    public Dictionary<int, MotorDatas> motorDatas = new Dictionary<int, MotorDatas>();
    public Dictionary<int, SeasonDatas> seasonDatas = new Dictionary<int, SeasonDatas>();
    public Dictionary<int, MissionDatas> missionDatas = new Dictionary<int, MissionDatas>();
    /// <summary>
    /// settingDatas and missionCount are single objects rather than dictionaries. Their own UDic
    /// methods update them in place instead of replacing them.
    /// </summary>
    public SettingDatas settingDatas = new SettingDatas();
    public MissionCount missionCount = new MissionCount();

    /// <summary>
    /// Overwrites fields from a server reply. A key that is absent, JSON null or an empty string
    /// leaves the current value alone, so a partial reply updates only what it carries.
    /// </summary>
    public void JObjToUser(JObject json)
    {

        // A null reply only logs and returns, so every field keeps its value.
        if (json == null)
        {
            Debug.Log("Error: server return is null");
            return;
        }

        Replace(json["nickname"], ref nickname);

        // Short codes map to fields: for example {"a0": 500, "a1": 20} sets gold to 500 and
        // diamond to 20, while a missing a3 keeps loginCount.
        Replace(json["a0"], ref gold);
        Replace(json["a1"], ref diamond);

        Replace(json["a3"], ref loginCount);
        Replace(json["a4"], ref getrwdyear);
        Replace(json["a5"], ref getrwdweek);
        Replace(json["a6"], ref getrwdday);
        Replace(json["a40"], ref iconID);
        Replace(json["a41"], ref exe);
        Replace(json["t1"], ref lastGoldLotteryTime);
        Replace(json["t2"], ref lastDiamondLotteryTime);

        // Dictionary-valued keys go to ConvertHelper.UDic, which receives each field by reference.
        ConvertHelper.UDic(json["a7"], ref propDatas);
        ConvertHelper.UDic(json["a10"], ref weaponDatas);
        ConvertHelper.UDic(json["a13"], ref motorDatas);
        ConvertHelper.UDic(json["a20"], ref seasonDatas);
        ConvertHelper.UDic(json["a28"], ref missionDatas);
        // The "as JObject" cast turns a missing or non-object token into null. SettingDatas.UDic
        // and MissionCount.UDic check for that null before reading any key.
        settingDatas.UDic(json["a32"] as JObject);
        missionCount.UDic(json["a43"] as JObject);
    }

    #region replace
    /// <summary>
    /// Each overload assigns through ref only when NotNull accepts the token; otherwise the
    /// variable keeps whatever it held before the call.
    /// </summary>
    public static void Replace(JToken token, ref long l)
    {
        if (NotNull(token))
        {
            l = (long)token;
        }
    }

    public static void Replace(JToken token, ref int i)
    {
        if (NotNull(token))
        {
            i = (int)token;
        }
    }

    public static void Replace(JToken token, ref string s)
    {
        if (NotNull(token))
        {
            s = (string)token;
        }
    }

    public static void Replace(JToken token, ref bool b)
    {
        if (NotNull(token))
        {
            b = (bool)token;
        }
    }

    public static void Replace(JToken token, ref float f)
    {
        if (NotNull(token))
        {
            f = (float)token;
        }
    }

    /// <summary>
    /// The enum travels as a number: a token of 2 becomes (MissionState)2 after an int cast.
    /// </summary>
    public static void Replace(JToken token, ref MissionState state)
    {
        if (NotNull(token))
        {
            state = (MissionState)(int)token;
        }
    }
    #endregion

    /// <summary>
    /// A missing key and a token with empty text both count as absent. A JValue holding null also
    /// has empty text, so an explicit JSON null is skipped too.
    /// </summary>
    public static bool NotNull(JToken token)
    {
        return token != null && !string.IsNullOrEmpty(token.ToString());
    }
}

/// <summary>
/// The defaults, a zero count and isFree set to true, survive whenever the reply omits a8 or a9,
/// because Replace skips absent keys.
/// </summary>
[System.Serializable]
public class PropDatas : IUDic
{
    public int propCount = 0;
    public bool isFree = true;

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a8"], ref propCount);
        UserAllDatas.Replace(json["a9"], ref isFree);
    }
}

[System.Serializable]
public class WeaponDatas : IUDic
{
    public int weaponCount = 0;
    public bool isForever = false;

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a11"], ref weaponCount);
        UserAllDatas.Replace(json["a12"], ref isForever);
    }
}

/// <summary>
/// Holds per-unit data: a18 is itself a dictionary, so motor parsing goes one level deeper through
/// ConvertHelper.UDic.
/// </summary>
[System.Serializable]
public class MotorDatas : IUDic
{
    public bool isLock = true;
    public bool isHired = false;
    public bool isHandsel = false;
    public int hiredTimes = 0;

    public Dictionary<int, MotorUnitsDatas> motorUnits = new Dictionary<int, MotorUnitsDatas>();

    public void UDic(JObject json)
    {
        // Key a14 carries isLock here, in SeasonDatas and in LevelDatas. Keys are looked up per
        // JSON object, so the reuse does not collide.
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a15"], ref isHired);
        UserAllDatas.Replace(json["a16"], ref isHandsel);
        UserAllDatas.Replace(json["a17"], ref hiredTimes);
        ConvertHelper.UDic(json["a18"], ref motorUnits);
    }
}

[System.Serializable]
public class MotorUnitsDatas : IUDic
{
    public int unitGrade = 0;

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a19"], ref unitGrade);
    }
}

/// <summary>
/// Season entries nest level entries under a22, which nest task entries under a26, giving three
/// levels of dictionaries beneath a20.
/// </summary>
[System.Serializable]
public class SeasonDatas : IUDic
{
    public int starCount = 0;
    public bool isLock = true;

    public Dictionary<int, LevelDatas> levelDatas = new Dictionary<int, LevelDatas>();

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a21"], ref starCount);
        ConvertHelper.UDic(json["a22"], ref levelDatas);
    }
}

[System.Serializable]
public class LevelDatas : IUDic
{
    public int playerRank = 0;
    public float recordTime = 0;
    public int starCount = 0;
    public bool isLock = true;
    public bool isNew = true;

    public Dictionary<int, TaskDatas> tasks = new Dictionary<int, TaskDatas>();

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a23"], ref playerRank);
        UserAllDatas.Replace(json["a24"], ref recordTime);
        UserAllDatas.Replace(json["a21"], ref starCount);
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a25"], ref isNew);
        ConvertHelper.UDic(json["a26"], ref tasks);
    }
}

[System.Serializable]
public class TaskDatas : IUDic
{
    public bool isFinished = false;

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a27"], ref isFinished);
    }
}

/// <summary>
/// The state field uses the MissionState overload of Replace, which reads the value as an int
/// before casting.
/// </summary>
[System.Serializable]
public class MissionDatas : IUDic
{
    public int missionLevel;
    public int exeCount = 0;
    public MissionState state;

    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a29"], ref missionLevel);
        UserAllDatas.Replace(json["a30"], ref exeCount);
        UserAllDatas.Replace(json["a31"], ref state);
    }
}

[System.Serializable]
public class SettingDatas : IUDic
{
    public bool isNeedMenuGuide;
    public bool isNeedUpdateGuide;
    public bool hasGetGuideReward;
    public bool hasBuyFirstSpree = false;
    public bool hasRechargeDiamond = false;
    public bool isUpdateTipsee;
    public bool isFirstTimeStart;
    public bool isFirstIntoGame;

    public void UDic(JObject json)
    {
        // Among the UDic methods here, only this one and MissionCount's check for null. Their
        // JObject arrives through an "as" cast in JObjToUser, which yields null for a missing key.
        if (json != null)
        {
            UserAllDatas.Replace(json["a33"], ref isNeedMenuGuide);
            UserAllDatas.Replace(json["a34"], ref isNeedUpdateGuide);
            UserAllDatas.Replace(json["a35"], ref hasGetGuideReward);
            UserAllDatas.Replace(json["a36"], ref hasBuyFirstSpree);
            UserAllDatas.Replace(json["a37"], ref isUpdateTipsee);
            UserAllDatas.Replace(json["a38"], ref isFirstTimeStart);
            UserAllDatas.Replace(json["a39"], ref isFirstIntoGame);
            UserAllDatas.Replace(json["a42"], ref hasRechargeDiamond);
        }
    }
}

/// <summary>
/// Counters read from keys a44 through a56 under a43, following the same skip-if-absent rule as the
/// other classes.
/// </summary>
[System.Serializable]
public class MissionCount : IUDic
{
    public int passLevelCount = 0;
    public int dailyPassLevelCount = 0;
    public int updateMotorCount = 0;
    public int coinGetCount = 0;
    public int dailyCoinGetCount = 0;
    public int rollerCount = 0;
    public int dailyRollerCount = 0;
    public int spiralCount = 0;
    public int dailySpiralCount = 0;
    public int knockedCount = 0;
    public int dailyKnockedCount = 0;
    public int buyPropCount = 0;
    public int dailyBuyPropCount = 0;

    public void UDic(JObject json)
    {
        if (json != null)
        {
            UserAllDatas.Replace(json["a44"], ref passLevelCount);
            UserAllDatas.Replace(json["a45"], ref dailyPassLevelCount);
            UserAllDatas.Replace(json["a46"], ref updateMotorCount);
            UserAllDatas.Replace(json["a47"], ref coinGetCount);
            UserAllDatas.Replace(json["a48"], ref dailyCoinGetCount);
            UserAllDatas.Replace(json["a49"], ref rollerCount);
            UserAllDatas.Replace(json["a50"], ref dailyRollerCount);
            UserAllDatas.Replace(json["a51"], ref spiralCount);
            UserAllDatas.Replace(json["a52"], ref dailySpiralCount);
            UserAllDatas.Replace(json["a53"], ref knockedCount);
            UserAllDatas.Replace(json["a54"], ref dailyKnockedCount);
            UserAllDatas.Replace(json["a55"], ref buyPropCount);
            UserAllDatas.Replace(json["a56"], ref dailyBuyPropCount);
        }
    }
}

/// <summary>
/// Snapshot of one mission as last read under long key names. It is stored in short-coded fields so
/// ToPatch can emit the same codes that JObjToUser reads.
/// </summary>
[System.Serializable]
public class A28 : IToPatch<MissionDatas>, ISCDic
{

    public int a29;
    public int a30;
    public MissionState a31;

    /// <summary>
    /// Reads long-named keys through SCHelper.Replace and casts each result. The state goes through
    /// int before becoming MissionState, matching how ToPatch writes it back as an int.
    /// </summary>
    public void SCDic(JObject json)
    {
        a29 = (int)SCHelper.Replace(json["missionLevel"]);
        a30 = (int)SCHelper.Replace(json["exeCount"]);
        a31 = (MissionState)(int)SCHelper.Replace(json["state"]);
    }

    /// <summary>
    /// Builds a diff against live data: if the snapshot has a30 = 3, mission.exeCount is now 5 and
    /// the other two fields are equal, the result is {"a30": 5}.
    /// </summary>
    public JObject ToPatch(MissionDatas mission)
    {
        JObject patch = new JObject();
        if (a29 != mission.missionLevel)
        {
            patch["a29"] = mission.missionLevel;
        }

        if (a30 != mission.exeCount)
        {
            patch["a30"] = mission.exeCount;
        }

        if (a31 != mission.state)
        {
            patch["a31"] = (int)mission.state;
        }

        // An empty patch becomes null, so callers can tell that nothing changed without inspecting
        // the object.
        if (patch.HasValues)
        {
            return patch;
        }
        else
        {
            return null;
        }
    }
}

/// <summary>
/// Settings snapshot that follows the same snapshot-and-diff pattern as A28, covering keys a33 to
/// a39.
/// </summary>
[System.Serializable]
public class A32 : ISCDic
{

    public bool a33;
    public bool a34;
    public bool a35;
    public bool a36;
    public bool a37;
    public bool a38;
    public bool a39;

    public void SCDic(JObject json)
    {
        a33 = (bool)SCHelper.Replace(json["isNeedMenuGuide"]);
        a34 = (bool)SCHelper.Replace(json["isNeedUpdateGuide"]);
        a35 = (bool)SCHelper.Replace(json["hasGetGuideReward"]);
        a36 = (bool)SCHelper.Replace(json["hasBuyFirstSpree"]);
        a37 = (bool)SCHelper.Replace(json["isUpdateTipsee"]);
        a38 = (bool)SCHelper.Replace(json["isFirstTimeStart"]);
        a39 = (bool)SCHelper.Replace(json["isFirstIntoGame"]);
    }

    /// <summary>
    /// Each differing flag is written with the live value, not the snapshot value; if all seven
    /// match, the method returns null.
    /// </summary>
    public JObject ToPatch(SettingDatas set)
    {
        JObject patch = new JObject();

        if (a33 != set.isNeedMenuGuide)
        {
            patch["a33"] = set.isNeedMenuGuide;
        }
        if (a34 != set.isNeedUpdateGuide)
        {
            patch["a34"] = set.isNeedUpdateGuide;
        }
        if (a35 != set.hasGetGuideReward)
        {
            patch["a35"] = set.hasGetGuideReward;
        }
        if (a36 != set.hasBuyFirstSpree)
        {
            patch["a36"] = set.hasBuyFirstSpree;
        }
        if (a37 != set.isUpdateTipsee)
        {
            patch["a37"] = set.isUpdateTipsee;
        }
        if (a38 != set.isFirstTimeStart)
        {
            patch["a38"] = set.isFirstTimeStart;
        }
        if (a39 != set.isFirstIntoGame)
        {
            patch["a39"] = set.isFirstIntoGame;
        }

        if (patch.HasValues)
        {
            return patch;
        }
        else
        {
            return null;
        }
    }
}

/// <summary>
/// Counter snapshot for a43, pairing each short-coded field with the long key SCDic reads, such as
/// a44 with passLevelCount.
/// </summary>
[System.Serializable]
public class A43 : ISCDic
{

    public int a44;
    public int a45;
    public int a46;
    public int a47;
    public int a48;
    public int a49;
    public int a50;
    public int a51;
    public int a52;
    public int a53;
    public int a54;
    public int a55;
    public int a56;

    public void SCDic(JObject json)
    {
        a44 = (int)SCHelper.Replace(json["passLevelCount"]);
        a45 = (int)SCHelper.Replace(json["dailyPassLevelCount"]);
        a46 = (int)SCHelper.Replace(json["updateMotorCount"]);
        a47 = (int)SCHelper.Replace(json["coinGetCount"]);
        a48 = (int)SCHelper.Replace(json["dailyCoinGetCount"]);
        a49 = (int)SCHelper.Replace(json["rollerCount"]);
        a50 = (int)SCHelper.Replace(json["dailyRollerCount"]);
        a51 = (int)SCHelper.Replace(json["spiralCount"]);
        a52 = (int)SCHelper.Replace(json["dailySpiralCount"]);
        a53 = (int)SCHelper.Replace(json["knockedCount"]);
        a54 = (int)SCHelper.Replace(json["dailyKnockedCount"]);
        a55 = (int)SCHelper.Replace(json["buyPropCount"]);
        a56 = (int)SCHelper.Replace(json["dailyBuyPropCount"]);
    }

    /// <summary>
    /// Example: a snapshot with a48 = 10 and dailyCoinGetCount now 12 gives {"a48": 12}. With all
    /// thirteen counters equal, the method returns null.
    /// </summary>
    public JObject ToPatch(MissionCount missionCount)
    {
        JObject patch = new JObject();
        if (a44 != missionCount.passLevelCount)
        {
            patch["a44"] = missionCount.passLevelCount;
        }
        if (a45 != missionCount.dailyPassLevelCount)
        {
            patch["a45"] = missionCount.dailyPassLevelCount;
        }
        if (a46 != missionCount.updateMotorCount)
        {
            patch["a46"] = missionCount.updateMotorCount;
        }
        if (a47 != missionCount.coinGetCount)
        {
            patch["a47"] = missionCount.coinGetCount;
        }
        if (a48 != missionCount.dailyCoinGetCount)
        {
            patch["a48"] = missionCount.dailyCoinGetCount;
        }
        if (a49 != missionCount.rollerCount)
        {
            patch["a49"] = missionCount.rollerCount;
        }
        if (a50 != missionCount.dailyRollerCount)
        {
            patch["a50"] = missionCount.dailyRollerCount;
        }
        if (a51 != missionCount.spiralCount)
        {
            patch["a51"] = missionCount.spiralCount;
        }
        if (a52 != missionCount.dailySpiralCount)
        {
            patch["a52"] = missionCount.dailySpiralCount;
        }
        if (a53 != missionCount.knockedCount)
        {
            patch["a53"] = missionCount.knockedCount;
        }
        if (a54 != missionCount.dailyKnockedCount)
        {
            patch["a54"] = missionCount.dailyKnockedCount;
        }
        if (a55 != missionCount.buyPropCount)
        {
            patch["a55"] = missionCount.buyPropCount;
        }
        if (a56 != missionCount.dailyBuyPropCount)
        {
            patch["a56"] = missionCount.dailyBuyPropCount;
        }

        if (patch.HasValues)
        {
            return patch;
        }
        else
        {
            return null;
        }
    }
}
