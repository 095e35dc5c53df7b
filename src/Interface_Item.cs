/*
 * Applies item, weapon, motor, mission and season changes locally and then mirrors them to the
 * server. Every method works in the same order. It writes the new values into both
 * UserAllInfo.allInfo and GameData, persists them through CommonUtil under keys built from the
 * indices, and calls ondone(true) at once, before any network work. A WebItem is queued through
 * WebManager only when isNetworkConnected is true and GameData.IsNeedPost is false. Any
 * non-Success callback calls ClientLogin.TryInvokePostAllInfo instead of resending the single
 * change, and each queued item also becomes the static webItem.
 */
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UI;
using SRF;

/// <summary>
/// Web请求接口。
/// </summary>
public partial class Interface : MonoBehaviour
{
    #region -- 道具部分。
    /// <summary>
    /// 道具的数量表示变化。
    /// </summary>
    /// <param name="index"> 道具的下标。 </param>
    /// <param name="propcount"> 最新的数量 </param>
    public static void PropCountChange(int index, int propcount, Action<bool> ondone = null)
    {
        // The chained assignment puts the same count into GameData and UserAllInfo.allInfo. index
        // must be in range for both propDatas collections, otherwise the call throws before
        // anything is saved.
        UserAllInfo.allInfo.propDatas[index].propCount = GameData.propDatas[index].propCount = propcount;
        // The key is built from the index, so index 3 gives "Prop3Count". It is saved before the
        // network check, so the change persists even offline.
        CommonUtil.SetDataInt("Prop" + index + "Count", propcount, true);
        // ondone is always told true here, before and regardless of any server call, so it reports
        // only the local update.
        if (ondone != null)
        {
            ondone(true);
        }

        // When offline the change stays local. No request is queued and nothing here retries it
        // later.
        if (!isNetworkConnected())
        {
            return;
        }

        // When GameData.IsNeedPost is true nothing is queued here, and only the local values and
        // saved data change.
        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "PropCountChange",
                P = new JArray() { index, propcount },
                M = "Weapon",
                Callback = (callback) =>
                {
                    // Any result other than Success hands recovery to
                    // ClientLogin.TryInvokePostAllInfo. The item itself is not resent.
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            // webItem holds only the most recent item, and every later call overwrites it.
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 免费的道具使用表示变化。
    /// </summary>
    /// <param name="index"> 道具的下标。 </param>
    /// <param name="isFree"> 免费使用的状态。 </param>
    /// <param name="propcount"> 最新的剩余数量。 </param>
    public static void PropFree(int index, bool isFree, int propcount, Action<bool> ondone = null)
    {
        // Both the count and the free flag are replaced. The flag is saved under "Prop{index}Free"
        // through SetDataBool, so index 2 uses "Prop2Free".
        UserAllInfo.allInfo.propDatas[index].propCount = GameData.propDatas[index].propCount = propcount;
        UserAllInfo.allInfo.propDatas[index].isFree = GameData.propDatas[index].isFree = isFree;
        CommonUtil.SetDataInt("Prop" + index + "Count", propcount, true);
        CommonUtil.SetDataBool("Prop" + index + "Free", isFree);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is index, isFree, propcount, and all three are the new absolute
            // values.
            WebItem item = new WebItem
            {
                A = "PropFree",
                P = new JArray() { index, isFree, propcount },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 通过金币购入道具。
    /// </summary>
    /// <param name="propindex"> 道具下标。 </param>
    /// <param name="propcount"> 最新的剩余数量。 </param>
    /// <param name="gold"> 最新的剩余金币数。 </param>
    public static void GoldBuyProp(int propindex, int propcount, int gold, Action<bool> ondone = null)
    {
        // gold is the balance after the purchase, not a cost. A 500 balance spending 120 is passed
        // as 380 and stored as is.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        // The prop count is also absolute: buying 1 when holding 2 passes 3.
        UserAllInfo.allInfo.propDatas[propindex].propCount = GameData.propDatas[propindex].propCount = propcount;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is propindex, propcount, gold.
            WebItem item = new WebItem
            {
                A = "GoldBuyProp",
                P = new JArray() { propindex, propcount, gold },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 通过钻石购入道具。
    /// </summary>
    /// <param name="propindex"> 道具下标。 </param>
    /// <param name="propcount"> 最新的剩余数量。 </param>
    /// <param name="diamond"> 最新的剩余钻石数。 </param>
    public static void DiamondBuyProp(int propindex, int propcount, int diamond, Action<bool> ondone = null)
    {
        // This mirrors GoldBuyProp, but diamond replaces both UserAllInfo.allInfo.diamond and
        // GameData.diamondCount and is saved as "DiamondCount".
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        UserAllInfo.allInfo.propDatas[propindex].propCount = GameData.propDatas[propindex].propCount = propcount;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is propindex, propcount, diamond, all final values rather than
            // deltas.
            WebItem item = new WebItem
            {
                A = "DiamondBuyProp",
                P = new JArray() { propindex, propcount, diamond },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
    #endregion

    #region -- 摩托部分。

    /// <summary>
    /// 通过金币购入武器。
    /// </summary>
    /// <param name="weaponindex"> 武器下标。 </param>
    /// <param name="weaponcount"> 最新的剩余数量。 </param>
    /// <param name="gold"> 最新的剩余金币数。 </param>
    public static void GoldBuyWeapon(int weaponindex, int weaponcount, int gold, Action<bool> ondone = null)
    {
        // The weapon purchase follows the prop pattern on weaponDatas, so weaponindex 2 saves its
        // count under "Weapon2Count". gold is the remaining balance.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount = weaponcount;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is weaponindex, weaponcount, gold.
            WebItem item = new WebItem
            {
                A = "GoldBuyWeapon",
                P = new JArray() { weaponindex, weaponcount, gold },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 通过钻石购入武器。
    /// </summary>
    /// <param name="weaponindex"> 武器下标。 </param>
    /// <param name="weaponcount"> 最新的剩余数量。 </param>
    /// <param name="diamond"> 最新的剩余钻石数。 </param>
    public static void DiamondBuyWeapon(int weaponindex, int weaponcount, int diamond, Action<bool> ondone = null)
    {
        // This is the diamond version of GoldBuyWeapon. diamond is the remaining balance and
        // replaces both stored copies.
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount = weaponcount;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "DiamondBuyWeapon",
                P = new JArray() { weaponindex, weaponcount, diamond },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 武器数量变化。
    /// </summary>
    /// <param name="index"> 武器下标。 </param>
    /// <param name="weaponcount"> 最新的数量 </param>
    public static void WeaponCountChange(int index, int weaponcount, Action<bool> ondone = null)
    {
        // This sets the absolute weapon count without touching any currency. index must be in
        // range for both weaponDatas collections.
        UserAllInfo.allInfo.weaponDatas[index].weaponCount = GameData.weaponDatas[index].weaponCount = weaponcount;
        CommonUtil.SetDataInt("Weapon" + index + "Count", weaponcount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "WeaponCountChange",
                P = new JArray() { index, weaponcount },
                M = "Weapon",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            }; 
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 金币解锁摩托。
    /// </summary>
    /// <param name="gold"> 剩余的金币数。 </param>
    /// <param name="index"> 摩托的下标。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void GoldUnlockMotor(int gold, int index, Action<bool> ondone = null)
    {
        // Note the parameter order (gold first, then index), which differs from the other motor
        // methods.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        // Unlocking clears isLock and also forces isHired to false. hiredTimes is left as it was.
        UserAllInfo.allInfo.motorDatas[index].isLock = GameData.motorDatas[index].isLock = false;
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = false;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        // Two bool keys are written, for example "Motor4Lock" and "Motor4Hired" for index 4.
        CommonUtil.SetDataBool("Motor" + index + "Lock", false);
        CommonUtil.SetDataBool("Motor" + index + "Hired", false);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray carries index, a literal false for the lock state, and gold. The isHired
            // reset is not sent.
            WebItem item = new WebItem
            {
                A = "GoldUnlockMotor",
                P = new JArray() { index, false, gold },
                M = "Motor",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 钻石解锁摩托。
    /// </summary>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    /// <param name="index"> 摩托的下标。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void DiamondUnlockMotor(int diamond, int index, Action<bool> ondone = null)
    {
        // This is the diamond version of GoldUnlockMotor, with the same lock and hired reset and
        // the same key names.
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        UserAllInfo.allInfo.motorDatas[index].isLock = GameData.motorDatas[index].isLock = false;
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = false;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Motor" + index + "Lock", false);
        CommonUtil.SetDataBool("Motor" + index + "Hired", false);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is index, literal false, diamond.
            WebItem item = new WebItem
            {
                A = "DiamondUnlockMotor",
                P = new JArray() { index, false, diamond },
                M = "Motor",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 摩托租用情况的变化。
    /// </summary>
    /// <param name="gold"> 剩余的金币数。 </param>
    /// <param name="index"> 摩托下标。 </param>
    /// <param name="hiredtimes"> 剩余的摩托租用次数 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void MotorHired(int gold, int index, int hiredtimes, Action<bool> ondone = null)
    {
        // A negative remaining count is clamped, so -1 becomes 0. isHired below then turns false
        // instead of a negative count being stored.
        if (hiredtimes < 0)
        {
            hiredtimes = 0;
        }

        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        // isHired is derived from the count: true only while hiredtimes is above 0. For example, 2
        // gives true and 0 gives false.
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = hiredtimes > 0 ? true : false;
        UserAllInfo.allInfo.motorDatas[index].hiredTimes = GameData.motorDatas[index].hiredTimes = hiredtimes;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataBool("Motor" + index + "Hired", hiredtimes > 0 ? true : false);
        // The remaining count is saved separately from the flag under "Motor{index}HiredTimes".
        CommonUtil.SetDataInt("Motor" + index + "HiredTimes", hiredtimes, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is index, derived isHired, hiredtimes, a literal false, then gold.
            WebItem item = new WebItem
            {
                A = "MotorHired",
                P = new JArray() { index, hiredtimes > 0 ? true : false, hiredtimes, false, gold },
                M = "Motor",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 摩托单元升级。
    /// </summary>
    /// <param name="motorindex"> 摩托下标。 </param>
    /// <param name="unitindex"> 单元下标。 </param>
    /// <param name="grade"> 单元等级。 </param>
    /// <param name="gold"> 剩余的金币数。 </param>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    public static void MotorUnitLevelUp(int motorindex, int unitindex, int grade, int gold, int diamond, Action<bool> ondone = null)
    {
        // Both the gold and diamond balances are overwritten with the passed values. grade is the
        // new absolute level of the unit.
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        UserAllInfo.allInfo.motorDatas[motorindex].motorUnits[unitindex].unitGrade = GameData.motorDatas[motorindex].motorUnits[unitindex].unitGrade = grade;
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        // The unit grade key joins both indices, so motor 1, unit 2 gives "Motor1Unit2".
        CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + unitindex, grade, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // All five values are sent in the order motorindex, unitindex, grade, gold, diamond.
            WebItem item = new WebItem
            {
                A = "MotorUnitLevelUp",
                P = new JArray() { motorindex, unitindex, grade, gold, diamond },
                M = "Motor",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 通过钻石升级摩托全部能力。
    /// </summary>
    /// <param name="motorindex"> 摩托下标。 </param>
    /// <param name="diamondCount"> 剩余的钻石数。 </param>
    public static void AllMotorUnitsLevelUpUseDiamond(int motorindex, int diamondCount, Action<bool> ondone = null)
    {
        // Every unit from 0 to GameData.motorUnitCount - 1 is set to grade 5, both in memory and
        // in saved data.
        for (int i = 0; i < GameData.motorUnitCount; i++)
        {
            // 5 is written directly. Nothing here checks the unit's current grade first.
            UserAllInfo.allInfo.motorDatas[motorindex].motorUnits[i].unitGrade = GameData.motorDatas[motorindex].motorUnits[i].unitGrade = 5;
            CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + i, 5, true);
        }
        UserAllInfo.allInfo.diamond = diamondCount;
        GameData.diamondCount = diamondCount;
        CommonUtil.SetDataInt("DiamondCount", diamondCount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // Only motorindex and diamondCount are sent. The grade of 5 is not part of the
            // request.
            WebItem item = new WebItem
            {
                A = "AllMotorUnitsLevelUpUseDiamond",
                P = new JArray() { motorindex, diamondCount },
                M = "Motor",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
    #endregion

    #region -- 任务部分。
    /// <summary>
    /// 任务状态的变化。
    /// </summary>
    /// <param name="index"> 任务下标。 </param>
    /// <param name="state"> 任务新状态。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void MissionStateChange(int index, MissionState state, Action<bool> ondone = null)
    {
        // The whole state is replaced. The index must be valid for both missionDatas collections.
        UserAllInfo.allInfo.missionDatas[index].state = GameData.missionDatas[index].state = state;
        // MissionState is saved and sent as its int value, so the numeric values of its members
        // define the stored data.
        CommonUtil.SetDataInt("Mission" + index + "State", (int)state, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            WebItem item = new WebItem
            {
                A = "MissionStateChange",
                P = new JArray() { index, (int)state },
                M = "Mission",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 任务变化。
    /// </summary>
    /// <param name="index"> 任务下标。 </param>
    /// <param name="level"> 任务当前上限。 </param>
    /// <param name="execount"> 任务当前接下。 </param>
    /// <param name="state"> 任务当前状态。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void MissionChange(int index, int level, int execount, MissionState state, Action<bool> ondone = null)
    {
        // State, exeCount and missionLevel are all replaced together, each from its own argument.
        UserAllInfo.allInfo.missionDatas[index].state = GameData.missionDatas[index].state = state;
        UserAllInfo.allInfo.missionDatas[index].exeCount = GameData.missionDatas[index].exeCount = execount;
        UserAllInfo.allInfo.missionDatas[index].missionLevel = GameData.missionDatas[index].missionLevel = level;
        // Each field has its own key, for example "Mission0State", "Mission0Level" and
        // "Mission0Count" for index 0.
        CommonUtil.SetDataInt("Mission" + index + "State", (int)state, true);
        CommonUtil.SetDataInt("Mission" + index + "Level", level, true);
        CommonUtil.SetDataInt("Mission" + index + "Count", execount, true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is index, level, execount, state as int. This differs from the
            // parameter order.
            WebItem item = new WebItem
            {
                A = "MissionChange",
                P = new JArray() { index, level, execount, (int)state },
                M = "Mission",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
    #endregion

    #region -- 赛季部分。
    /// <summary>
    /// 解锁赛季。
    /// </summary>
    /// <param name="seasonindex"> 赛季下标。 </param>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    public static void UnlockSeason(int seasonindex, int diamond, Action<bool> ondone = null)
    {
        // diamond is the remaining balance after paying for the season.
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        // Unlocking a season also unlocks its first level (index 0) and marks it new, so
        // levelDatas must hold at least one entry.
        UserAllInfo.allInfo.seasonDatas[seasonindex].isLock = GameData.seasonDatas[seasonindex].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[0].isLock = GameData.seasonDatas[seasonindex].levelDatas[0].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[0].isNew = GameData.seasonDatas[seasonindex].levelDatas[0].isNew = true;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Season" + seasonindex + "Lock", false);
        // The level keys are built by concatenation, so season 2 gives "Season2Level0Lock" and
        // "Season2Level0New".
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + 0 + "Lock", false);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + 0 + "New", true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray carries seasonindex, a literal false and diamond. The level-0 unlock and
            // new flag are not sent.
            WebItem item = new WebItem
            {
                A = "UnlockSeason",
                P = new JArray() { seasonindex, false, diamond },
                M = "Season",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 解锁当前赛段的关卡。
    /// </summary>
    /// <param name="seasonindex"> 赛季下标。 </param>
    /// <param name="checkpointindex"> 关卡下标。 </param>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    public static void UnlockCheckpoint(int seasonindex, int checkpointindex, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        // Only the named level is unlocked and flagged new. The season's own isLock is not
        // touched.
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isLock = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = true;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Lock", false);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", true);
        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The JArray order is seasonindex, checkpointindex, literal false, diamond.
            WebItem item = new WebItem
            {
                A = "UnlockCheckpoint",
                P = new JArray() { seasonindex, checkpointindex, false, diamond },
                M = "Season",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }

    /// <summary>
    /// 通关赛段内关卡完成表示。
    /// </summary>
    /// <param name="seasonindex"> 赛段下标。 </param>
    /// <param name="checkpointindex"> 关卡下标。 </param>
    /// <param name="gold"> 剩余的金币数。 </param>
    /// <param name="diamond"> 剩余的钻石数。 </param>
    /// <param name="playerrank"> 当前玩家排名。 </param>
    /// <param name="recordtime"> 当前存档记录时间。 </param>
    /// <param name="task1"> 任务一是否完成。 </param>
    /// <param name="task2"> 任务二是否完成。 </param>
    /// <param name="ondone"> 该参数表示在回掉的时做的操作。 </param>
    public static void CheckpointEnd(int seasonindex, int checkpointindex, int gold, int diamond, int playerrank, float recordtime, int motorindex, int weaponindex, bool task1, bool task2, Action<bool> ondone = null)
    {
        // Copies prop counts from GameData into UserAllInfo for indices 1 to propCount - 1,
        // clamping negatives to 0. Index 0 is skipped, and GameData keeps its own value even when
        // negative.
        for (int i = 1; i < GameData.propCount; i++)
        {
            UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount < 0 ? 0 : GameData.propDatas[i].propCount;
        }
        UserAllInfo.allInfo.gold = gold;
        GameData.goldCount = gold;
        UserAllInfo.allInfo.diamond = diamond;
        GameData.diamondCount = diamond;
        // Rank and recordTime are overwritten with this run's values, whether or not they beat
        // earlier results.
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].playerRank = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].playerRank = playerrank;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].recordTime = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].recordTime = recordtime;
        // Each level needs at least two entries in tasks, since indices 0 and 1 are written.
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[0].isFinished = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[0].isFinished = task1;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[1].isFinished = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[1].isFinished = task2;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Season" + seasonindex + "Level" + checkpointindex + "Rank", playerrank, true);
        CommonUtil.SetDataFloat("Season" + seasonindex + "Level" + checkpointindex + "RecordTime", recordtime);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 0, task1);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 1, task2);

        // Stars are rebuilt from scratch for every season and level, not just the finished one.
        // Zeroing allStarCount and each season's starCount first stops totals from growing on
        // every call.
        GameData.allStarCount = 0;
        for (int i = 0; i < GameData.seasonCount; i++)
        {
            GameData.seasonDatas[i].starCount = 0;
            for (int j = 0; j < GameData.levelCount; j++)
            {
                GameData.seasonDatas[i].levelDatas[j].starCount = 0;
                // Ranks 1 to 3 give 4 minus the rank: rank 1 gives 3 and rank 3 gives 1. Any other
                // rank, including 0, gives 0. The rank comes from UserAllInfo, while the task
                // flags below come from GameData.
                GameData.seasonDatas[i].levelDatas[j].starCount = UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank >= 1 ? 4 - UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank : 0;
                // Each finished task adds one, so a level tops out at 5: rank 1 with both tasks
                // done is 3 + 1 + 1.
                GameData.seasonDatas[i].levelDatas[j].starCount += (GameData.seasonDatas[i].levelDatas[j].tasks[0].isFinished ? 1 : 0) + (GameData.seasonDatas[i].levelDatas[j].tasks[1].isFinished ? 1 : 0);
                GameData.seasonDatas[i].starCount += GameData.seasonDatas[i].levelDatas[j].starCount;
            }
            GameData.allStarCount += GameData.seasonDatas[i].starCount;
        }
        // Only the overall total is mirrored into UserAllInfo. Per-level and per-season star
        // counts stay in GameData alone.
        UserAllInfo.allInfo.allStarCount = GameData.allStarCount;

        // The first completion clears isNew in both copies and in saved data. Later completions
        // skip this.
        if (GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew)
        {
            UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = false;
            CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", false);
        }

        if (ondone != null)
        {
            ondone(true);
        }

        if (!isNetworkConnected())
        {
            return;
        }

        if (!GameData.IsNeedPost)
        {
            // The payload mixes arguments with UserAllInfo state: prop counts at indices 1 to 7,
            // the motor's hiredTimes and isLock, and the weapon's weaponCount. propDatas must
            // therefore have at least 8 entries, and motorindex and weaponindex must be valid.
            WebItem item = new WebItem
            {
                A = "CheckpointEnd",
                P = new JArray() { seasonindex, checkpointindex, gold, playerrank, recordtime, task1, task2, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes, weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, UserAllInfo.allInfo.motorDatas[motorindex].isLock, UserAllInfo.allInfo.propDatas[6].propCount, diamond, UserAllInfo.allInfo.propDatas[7].propCount },
                M = "Season",
                Callback = (callback) =>
                {
                    if (callback.CallBackType != WebCallBackType.Success)
                    {
                        Client.ClientLogin.instance.TryInvokePostAllInfo();
                    }
                }
            };
            webItem = item;
            WebManager.Ins.AddItem(item);
        }
    }
    #endregion
}
