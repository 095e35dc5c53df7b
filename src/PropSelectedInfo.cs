/*
 * Builds the set of boosts active for one race from two sources: a pending random prop stored in
 * GameData and the props the player owns. InitSeletedProps clears every flag and value, then stops
 * at once in the guide scene. Otherwise it applies the random prop first and then walks propDatas.
 * For each StartSprint, Reserve, Shield, RevivalSprint or Performance prop whose flag is still
 * unset, it uses up one owned unit and saves the new count. Init stores this component in the
 * static instance field, and AddPropsCount changes stock through Interface.PropCountChange rather
 * than editing GameData directly.
 */
using UnityEngine;
using DataCollect;

public class PropSelectedInfo : MonoBehaviour
{
    /// <summary>
    /// 道具列表
    /// </summary>
    public PropData[] propDatas;

    /// <summary>
    /// 武器选择控制器
    /// </summary>
    public WeaponSelectController weaponController;

    /// <summary>
    /// 是否起步疾驰
    /// </summary>
    public bool isStartSprint = false;

    /// <summary>
    /// 起步疾驰值
    /// </summary>
    public float startSprintTime = 0;

    /// <summary>
    /// 是否备用汽车
    /// </summary>
    public bool isReserve = false;

    /// <summary>
    /// 是否有优先炸弹保护
    /// </summary>
    public bool isShield = false;

    /// <summary>
    /// 是否复活疾驰
    /// </summary>
    public bool isRevivalSprint = false;

    /// <summary>
    /// 复活疾驰值
    /// </summary>
    public float revivalSprintTime = 0;

    /// <summary>
    /// 是否性能提升
    /// </summary>
    public bool isPerformance = false;

    /// <summary>
    /// 性能提升值
    /// </summary>
    public float performanceValue = 0;

    /// <summary>
    /// 是否随机金币
    /// </summary>
    public bool isCoin = false;

    /// <summary>
    /// 金币值
    /// </summary>
    public float coinValue = 0;

    /// <summary>
    /// 是否随机氮气
    /// </summary>
    public bool isNitrogen = false;

    /// <summary>
    /// 氮气值
    /// </summary>
    public float nitrogenValue = 0;

    /// <summary>
    /// 是否自动加氮气
    /// </summary>
    public bool isAutoNitrogen = false;

    /// <summary>
    /// Only Init assigns this, so it stays null until Init has run on some instance.
    /// </summary>
    public static PropSelectedInfo instance;

    public void Init()
    {
        instance = this;
    }

    /// <summary>
    /// For every entry in propDatas of the given type, asks Interface.PropCountChange to set the
    /// count to the current GameData count plus count; with 3 owned and count 2 it requests 5. The
    /// callback passes true to action whatever ondone reports, and if several entries share the
    /// type, action can run more than once.
    /// </summary>
    public void AddPropsCount(PropType type, int count, bool isTask, System.Action<bool> action = null)
    {
        for (int i = 0; i < propDatas.Length; i++)
        {
            if (propDatas[i].propInfo.type == type)
            {
                Interface.PropCountChange(propDatas[i].propIndex, (GameData.propDatas[propDatas[i].propIndex].propCount + count), delegate(bool ondone) {
                    if (action != null)
                    {
                        action(true);
                    }
                });            
            }
        }
    }

    public void InitSeletedProps()
    {
        // Clearing every flag and value first means a boost from an earlier call never carries
        // into this one.
        isStartSprint = false;
        startSprintTime = 0;
        isReserve = false;
        isShield = false;
        isRevivalSprint = false;
        revivalSprintTime = 0;
        isPerformance = false;
        performanceValue = 0;
        isCoin = false;
        coinValue = 0;
        isNitrogen = false;
        nitrogenValue = 0;
        isAutoNitrogen = false;

        // In the guide scene every boost stays off, no owned prop is used up and the random prop
        // is left untouched.
        if (GameData.isInGuideScene)
        {
            return;
        }

        // The random prop is applied before the stock loop, so a random StartSprint, Performance
        // or RevivalSprint already sets its flag. The loop then skips that type and the owned unit
        // is kept; a random StartSprint with value 3 gives startSprintTime 3 while the owned count
        // stays the same.
        InitRandonProp();

        for (int i = 0; i < propDatas.Length; i++)
        {
            // Only entries with at least one unit take part, and each type's flag guard means at
            // most one unit per type is used up, even if two entries share a type.
            if (GameData.propDatas[propDatas[i].propIndex].propCount >= 1)
            {
                switch (propDatas[i].propInfo.type)
                {
                    case PropType.StartSprint:
                        if (!isStartSprint)
                        {
                            isStartSprint = true;
                            startSprintTime = propDatas[i].propInfo.value;                           
                            // The decrement happens in memory here; the saved value is written
                            // after the switch.
                            GameData.propDatas[propDatas[i].propIndex].propCount -= 1;

                            // One item-use event and one prop count of 1 are reported for each
                            // unit used.
                            TalkingDataAnalytics.ItemUse(propDatas[i].propInfo.type);
                            MissionDataCollector.CollectBuyProp(1);
                        }
                        break;
                    case PropType.Reserve:
                        if (!isReserve)
                        {
                            isReserve = true;
                            GameData.propDatas[propDatas[i].propIndex].propCount -= 1;

                            TalkingDataAnalytics.ItemUse(propDatas[i].propInfo.type);
                            MissionDataCollector.CollectBuyProp(1);
                        }
                        break;
                    case PropType.Shield:
                        if (!isShield)
                        {
                            isShield = true;
                            GameData.propDatas[propDatas[i].propIndex].propCount -= 1;

                            TalkingDataAnalytics.ItemUse(propDatas[i].propInfo.type);
                            MissionDataCollector.CollectBuyProp(1);
                        }
                        break;
                    case PropType.RevivalSprint:
                        if (!isRevivalSprint)
                        {
                            isRevivalSprint = true;
                            revivalSprintTime = propDatas[i].propInfo.value;
                            GameData.propDatas[propDatas[i].propIndex].propCount -= 1;

                            TalkingDataAnalytics.ItemUse(propDatas[i].propInfo.type);
                            MissionDataCollector.CollectBuyProp(1);
                        }
                        break;
                    case PropType.Performance:
                        if (!isPerformance)
                        {
                            isPerformance = true;
                            performanceValue = propDatas[i].propInfo.value;
                            GameData.propDatas[propDatas[i].propIndex].propCount -= 1;

                            TalkingDataAnalytics.ItemUse(propDatas[i].propInfo.type);
                            MissionDataCollector.CollectBuyProp(1);
                        }
                        break;
                    default:
                        break;
                }
                // The count is saved for every entry with at least one unit, including those whose
                // type was skipped or falls to default, such as Coin; for those the unchanged
                // count is written again.
                CommonUtil.SetDataInt("Prop" + propDatas[i].propIndex + "Count", GameData.propDatas[propDatas[i].propIndex].propCount, true);
            }
        }

    }

    /// <summary>
    /// 初始化随机道具
    /// </summary>
    private void InitRandonProp()
    {
        // With no pending random prop, only the owned stock decides the boosts.
        if (GameData.randomProp == null)
        {
            return;
        }
        switch (GameData.randomProp.type)
        {
            case PropType.Coin:
                isCoin = true;
                coinValue = GameData.randomProp.value;
                break;
            case PropType.StartSprint:
                isStartSprint = true;
                startSprintTime = GameData.randomProp.value;
                break;
            case PropType.Nitrogen:
                isNitrogen = true;
                nitrogenValue = GameData.randomProp.value;
                break;
            case PropType.Performance:
                isPerformance = true;
                performanceValue = GameData.randomProp.value;
                break;
            case PropType.RevivalSprint:
                isRevivalSprint = true;
                revivalSprintTime = GameData.randomProp.value;
                break;
            case PropType.Weapon:
                // For Weapon, the float value is truncated to an int and used as an index into
                // weaponController.weapons, so 2.0 selects the third weapon.
                GameData.selectedWeapon = weaponController.weapons[(int)GameData.randomProp.value];
                break;
            default:
                break;
        }
        // Resets the stored random prop index to -1 both in memory and in saved data;
        // GameData.randomProp itself is not cleared here.
        GameData.randomPropIndex = -1;
        CommonUtil.SetDataInt("RandomPropIndex", -1, true);
    }
}
