/*
 * Stores typed game values in PlayerPrefs under a key passed through StringEncryption.GetMd5_16,
 * with the value passed through EncryptDES. Every typed setter and getter funnels through
 * SetDataString and GetDataString. Small formatting and weighted-random helpers sit alongside. One
 * set of integer reward codes drives three methods in step: getRewardByType builds the label,
 * getRewardSpriteName picks the icon, and setLocalRewardByType applies the reward to GameData,
 * mirrors it into UserAllInfo.allInfo, persists it and reports it through the analytics calls.
 * Permission codes, either a grade letter or a number, resolve to motor ids and to a description,
 * both tied to the ids GetMotorNameByMotorId knows.
 */
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Collections.Generic;

public class CommonUtil
{
    /// <summary>
    /// Both EncryptDES and DecryptDES receive this one key, so values already stored were written
    /// with it and are read back through it.
    /// </summary>
    private static string encryptKey = "KEY_HERE";
    private static Dictionary<string, int> jr;

    /// <summary>
    /// The getters rebuild the same transformed key from the plain name, so callers always pass the
    /// plain name on both sides.
    /// </summary>
    public static void SetDataString(string key, string value, bool isSave = true)
    {
        PlayerPrefs.SetString(StringEncryption.GetMd5_16(key), StringEncryption.EncryptDES(value, encryptKey));
        // Passing false leaves the value in PlayerPrefs memory, still readable this session, until
        // a later PlayerPrefs.Save writes it out.
        if (isSave)
        {
            PlayerPrefs.Save();
        }
    }

    public static string GetDataString(string key, string defaultValue)
    {
        // A key that was never written yields the empty string here, and that is the only signal
        // for returning the default.
        string dataString = PlayerPrefs.GetString(StringEncryption.GetMd5_16(key), string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            // The stored text is decrypted with the same key it was encrypted with.
            return StringEncryption.DecryptDES(dataString, encryptKey);
        }
    }

    public static void SetDataInt(string key, int value, bool isSave = true)
    {
        // Numbers are stored as text: 520 becomes "520" before encryption, and each typed getter
        // parses that text back.
        SetDataString(key, value + string.Empty, isSave);
    }

    public static int GetDataInt(string key, int defaultValue)
    {
        // Asking for an empty default lets an empty result mean the key was never written.
        string dataString = GetDataString(key, string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            // Text that is not a valid int makes int.Parse throw, for instance a long above the
            // int range written through SetDataLong under the same key.
            return int.Parse(dataString);
        }
    }

    /// <summary>
    /// For example, GameData.GOLD_COUNT falls back to 500 and every other key falls back to 20.
    /// </summary>
    public static int GetDataInt(string key)
    {
        // Only the balances are read this way; their default is the one the other reads use.
        return GetDataInt(key, key == GameData.GOLD_COUNT ? 500 : 20);
    }

    public static void SetDataLong(string key, long value, bool isSave = true)
    {
        SetDataString(key, value + string.Empty, isSave);
    }

    public static long GetDataLong(string key, long defaultValue)
    {
        string dataString = GetDataString(key, string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            return long.Parse(dataString);
        }
    }


    /// <summary>
    /// There is no isSave flag, so each bool write saves to disk at once. The text is "True" or
    /// "False", which bool.Parse accepts on reading.
    /// </summary>
    public static void SetDataBool(string key, bool value)
    {
        SetDataString(key, value + string.Empty);
    }

    public static bool GetDataBool(string key, bool defaultValue)
    {
        string dataString = GetDataString(key, string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            return bool.Parse(dataString);
        }
    }

    /// <summary>
    /// This method also always saves. Float and double text is formatted and parsed with the
    /// current culture, so reading relies on the same culture being current as when the value was
    /// written.
    /// </summary>
    public static void SetDataFloat(string key, float value)
    {
        SetDataString(key, value + string.Empty);

    }

    public static float GetDataFloat(string key, float defaultValue)
    {
        string dataString = GetDataString(key, string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            return float.Parse(dataString);
        }
    }

    public static void SetDataDouble(string key, double value)
    {
        SetDataString(key, value + string.Empty);

    }

    public static double GetDataDouble(string key, double defaultValue)
    {
        string dataString = GetDataString(key, string.Empty);
        if (dataString.Equals(string.Empty))
        {
            return defaultValue;
        }
        else
        {
            return double.Parse(dataString);
        }
    }



	//获取中文数字
	public static string GetChineseNum(int num)
	{
		// Only 1 to 10 have a numeral; any other number, including 0 and 11, returns the empty
		// string.
		string chineseNum = string.Empty;
		switch (num)
		{
			case 1: chineseNum = "一"; break;
			case 2: chineseNum = "二"; break;
			case 3: chineseNum = "三"; break;
			case 4: chineseNum = "四"; break;
			case 5: chineseNum = "五"; break;
			case 6: chineseNum = "六"; break;
			case 7: chineseNum = "七"; break;
			case 8: chineseNum = "八"; break;
			case 9: chineseNum = "九"; break;
			case 10: chineseNum = "十"; break;
			default: break;
		}
		return chineseNum;
	}

    //返回第...
    public static string GetEnglishNumth(int num)
    {
        // Only 1, 2 and 3 get their own suffixes; every other value takes "th", so 4 gives "4th"
        // and 0 gives "0th".
        switch (num)
        {
            case 1:
                return "1st";
            case 2:
                return "2nd";
            case 3:
                return "3rd";
            default:
                return num + "th";
        }
    }



    /// <summary>
    /// Each unit is truncated, not rounded. For example, 75.5 gives minutes 1, seconds 15 and
    /// milliseconds 500, formatted as "01:15.500". Minutes are not capped, so 6000 seconds gives
    /// "100:00.000".
    /// </summary>
    public static string GetFormatTime(float time)//00：00.000
    {
        string minStr = (int)time / 60 + string.Empty;
        string secStr = (int)time % 60 + string.Empty;
        string milStr = string.Empty + (int)((time - (int)time) * 1000);

        // Pads milliseconds to three digits: 5 becomes "005" and 45 becomes "045".
        if (milStr.Length < 2)
            milStr = "00" + milStr;
        else if (milStr.Length < 3)
            milStr = "0" + milStr;

        // Minutes and seconds are padded to at least two digits; wider minute values are kept
        // whole.
        if (minStr.Length < 2)
            minStr = "0" + minStr;
        if (secStr.Length < 2)
            secStr = "0" + secStr;

        return minStr + ":" + secStr + "." + milStr;
    }

	///按权重选出概率
	public static int ChooseProbabilities(int[] probs)
	{
		// Returns an index with a chance proportional to its weight. With weights {1,3,6} the
		// total is 10; a random value of 0.35 gives point 3, which is not below 1, drops to 2, and
		// is below 3, so index 1 is chosen.
		int total = 0;
		foreach (int elem in probs)
		{
			total += elem;
		}
		// Scaling a uniform value by the total picks a point inside the summed weights; the loop
		// subtracts each weight until the point lands inside one.
		int randomPoint = (int)(UnityEngine.Random.value * total);
		for (int i = 0; i < probs.Length; i++)
		{
			if (randomPoint < probs[i])
			{
				return i;
			}
			else
			{
				randomPoint -= probs[i];
			}
		}
		// Random.value can reach 1, which puts the point at the total, where no weight catches it.
		// That case and an all-zero array land on the last index, and an empty array returns -1.
		return probs.Length - 1;
	}

    /// <summary>
    /// Linear scan that returns on the first match; an empty array gives false.
    /// </summary>
    public static bool IsIntArrayContain(int[] array, int value)
    {
        for (int i = 0; i < array.Length; i++)
        { 
            if (array[i] == value)
            {
                return true;
            }        
        }
        return false;
    }

    /// <summary>
    /// Ids 0 to 14 map to names prefixed by the grade letters D, C, B, A, S or R, matching the
    /// groups in getMotorsByPermission. Any other id, including negatives, yields "Error".
    /// </summary>
    public static string GetMotorNameByMotorId(int motorId)
    {
        string motorName = string.Empty;
        switch (motorId)
        {
            case 0:
                motorName = "D-grade Haojuelang";
                break;
			case 1:
				motorName = "D-grade Lifan Fire blade";
                break;
			case 2:
                motorName = "C-grade Kawasaki ER"; 
                break;
			case 3:
				motorName = "C-grade Hayabusa";
                break;
			case 4:
                motorName = "C-grade Yamaha"; 
                break;
			case 5:
                motorName = "B-grade Honda Real View"; 
                break;
			case 6:
                motorName = "B-grade Harley Fire Dragon";
                break;
			case 7:
                motorName = "A-grade BMW Phantom"; 
                break;
			case 8:
                motorName = "A-grade Dodge Battleax";
                break;
			case 9:
                motorName = "S-grade Ferrari v4"; 
                break;
			case 10:
                motorName = "S-grade Tron Legacy"; 
                break;
			case 11:
                motorName = "A-grade Ducati z"; 
                break;
			case 12:
                motorName = "S-level Super Max"; 
                break;
			case 13:
                motorName = "R-level Spider Chariot"; 
                break;
			case 14:
                motorName = "R-level Lotus"; 
                break;
            default:
                motorName = "Error" ;
                break;
        }
        return motorName;
    }
    /// <summary>
    /// For most codes the count is appended as a quantity. For 11 the count is a motor id resolved
    /// to a name, and for 12 it is a number of seasons. Unlisted codes give "Reward".
    /// </summary>
    public static string getRewardByType(int awardType, int awardCount)
    {
        string str;
        switch (awardType)
        {
            case 0:
                str = "Coin " + awardCount;
                break;
            case 1:
                str = "Diamond " + awardCount;
                break;
            case 2:
                str = "Missile " + awardCount;
                break;
            case 3:
                str = "First-sprint " + awardCount;
                break;
            case 4:
                str = "Dual-nitrogen " + awardCount;
                break;
            case 5:
                str = "Against damage " + awardCount;
                break;
            case 6:
                str = "Reset the accel " + awardCount;
                break;
            case 7:
                str = "promote props " + awardCount;
                break;
            case 13:
                str = "Nitrogen bottle" + awardCount;
                break;
            case 8:
                str = "Cactus " + awardCount;
                break;
            case 9:
                str = "Chain " + awardCount;
                break;
            case 10:
                str = "Baseball bat " + awardCount;
                break;
            case 11:
                str = GetMotorNameByMotorId(awardCount);
                break;
            case 12:
                str = "Unlock " + awardCount + " seasons before";
                break;
            default:
                str = "Reward";
                break;
        }
        return str;
    }
    /// <summary>
    /// For each code, the GameData total is raised by the count, copied to the matching field of
    /// UserAllInfo.allInfo, persisted with an immediate save, then reported as an event. Unlisted
    /// codes change nothing.
    /// </summary>
    public static void setLocalRewardByType(int awardType, int awardCount)
    {
        switch (awardType)
        {
            case 0:
                // Coins and diamonds are first reloaded from storage, with defaults 500 and 20, so
                // the grant adds to the persisted balance rather than whatever GameData held.
                GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
                TalkingDataAnalytics.CurrencyReward(awardCount, true, "赛事结束或兑换码");
                GameData.goldCount += awardCount;
                UserAllInfo.allInfo.gold = GameData.goldCount;
                CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);
                break;
            case 1:
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                TalkingDataAnalytics.CurrencyReward(awardCount, false, "赛事结束或兑换码");
                GameData.diamondCount += awardCount;
                UserAllInfo.allInfo.diamond = GameData.diamondCount;
                CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);
                break;
            case 2:
                // Reward codes map to prop slots out of numeric order: 2 to slot 6, 3 to 1, 4 to
                // 2, 5 to 3, 6 to 4, 7 to 5 and 13 to 7. The storage key embeds the slot, as in
                // "Prop6Count".
                GameData.propDatas[6].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount;
                CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);
                TalkingDataAnalytics.ItemPurchase("导弹", awardCount);
                break;
            case 3:
                GameData.propDatas[1].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount;
                CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);
                TalkingDataAnalytics.ItemPurchase("开局冲刺", awardCount);
                break;
            case 4:
                GameData.propDatas[2].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[2].propCount = GameData.propDatas[2].propCount;
                CommonUtil.SetDataInt("Prop" + 2 + "Count", GameData.propDatas[2].propCount, true);
                TalkingDataAnalytics.ItemPurchase("氮气翻倍", awardCount);
                break;
            case 5:
                GameData.propDatas[3].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[3].propCount = GameData.propDatas[3].propCount;
                CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount, true);
                TalkingDataAnalytics.ItemPurchase("抵御伤害", awardCount);
                break;
            case 6:
                GameData.propDatas[4].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[4].propCount = GameData.propDatas[4].propCount;
                CommonUtil.SetDataInt("Prop" + 4 + "Count", GameData.propDatas[4].propCount, true);
                TalkingDataAnalytics.ItemPurchase("重置加速", awardCount);
                break;
            case 7:
                GameData.propDatas[5].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[5].propCount = GameData.propDatas[5].propCount;
                CommonUtil.SetDataInt("Prop" + 5 + "Count", GameData.propDatas[5].propCount, true);
                TalkingDataAnalytics.ItemPurchase("提升属性", awardCount);
                break;
            case 13:
                GameData.propDatas[7].propCount += awardCount;
                UserAllInfo.allInfo.propDatas[7].propCount = GameData.propDatas[7].propCount;
                CommonUtil.SetDataInt("Prop" + 7 + "Count", GameData.propDatas[7].propCount, true);
                TalkingDataAnalytics.ItemPurchase("氮气瓶", awardCount);
                break;
            case 8:
                // Weapon codes map in reverse: 8 to weapon slot 3, 9 to 2 and 10 to 1, keyed as
                // "Weapon3Count" and so on.
                GameData.weaponDatas[3].weaponCount += awardCount;
                UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount;
                CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);
                TalkingDataAnalytics.ItemPurchase("仙人掌", awardCount);
                break;
            case 9:
                GameData.weaponDatas[2].weaponCount += awardCount;
                UserAllInfo.allInfo.weaponDatas[2].weaponCount = GameData.weaponDatas[2].weaponCount;
                CommonUtil.SetDataInt("Weapon" + 2 + "Count", GameData.weaponDatas[2].weaponCount, true);
                TalkingDataAnalytics.ItemPurchase("链条", awardCount);
                break;
            case 10:
                GameData.weaponDatas[1].weaponCount += awardCount;
                UserAllInfo.allInfo.weaponDatas[1].weaponCount = GameData.weaponDatas[1].weaponCount;
                CommonUtil.SetDataInt("Weapon" + 1 + "Count", GameData.weaponDatas[1].weaponCount, true);
                TalkingDataAnalytics.ItemPurchase("棒球棍", awardCount);
                break;
            case 11:
                // Here the count is a motor id, used directly as an index into both motor arrays
                // and for the name lookup in the event. Only the lock flag is cleared.
                UserAllInfo.allInfo.motorDatas[awardCount].isLock = GameData.motorDatas[awardCount].isLock = false;
                CommonUtil.SetDataBool("Motor" + awardCount + "Lock", GameData.motorDatas[awardCount].isLock);
                TalkingDataAnalytics.ItemPurchase("购买摩托:"+ MotorShowController.instance.GetMotorDataFromBack(awardCount).motorName,1);
                break;
            case 12:
                // Here the count is a number of seasons: seasons 0 through count-1 are unlocked
                // together with their first level. A count of 3 unlocks seasons 0, 1 and 2, and a
                // count of 0 changes nothing. Each SetDataBool call saves to disk.
                for (int i = 0; i < awardCount; i++)
                {
                    UserAllInfo.allInfo.seasonDatas[i].isLock = GameData.seasonDatas[i].isLock = false;
                    CommonUtil.SetDataBool("Season" + i + "Lock", false);
                    TalkingDataAnalytics.ItemPurchase("关卡解锁S:" + i + "L:" + 0, 1);
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[0].isLock = GameData.seasonDatas[i].levelDatas[0].isLock = false;
                    CommonUtil.SetDataBool("Season" + i + "Level" + 0 + "Lock", false);
                    TalkingDataAnalytics.ItemPurchase("赛季解锁S:" + i, 1);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The count matters only for code 11, where it is a motor id passed to the icon lookup. Code
    /// 12 and unknown codes fall to the default icon.
    /// </summary>
    public static string getRewardSpriteName(int awardType, int count)
    {
        string spriteName;
        switch (awardType)
        {
            case 0:
                spriteName = "Icon_UI_More_Gold";
                break;
            case 1:
                spriteName = "Icon_UI_More_Gem";
                break;
            case 2:
                spriteName = "Icon_Prop_Missile";
                break;
            case 3:
                spriteName = "Icon_Prop_StartSprint";
                break;
            case 4:
                spriteName = "Icon_Prop_Reserve_Doubled";
                break;
            case 5:
                spriteName = "Icon_Prop_Shield";
                break;
            case 6:
                spriteName = "Icon_Prop_RevivalSprint";
                break;
            case 7:
                spriteName = "Icon_Prop_Performance";
                break;
            case 13:
                spriteName = "Icon_Prop_Nitrogen";
                break;
            case 8:
                spriteName = "Icon_Weapon_Cactus_Small";
                break;
            case 9:
                spriteName = "Icon_Weapon_Chain_Small";
                break;
            case 10:
                spriteName = "Icon_Weapon_Bat_Small";
                break;
            case 11:
                spriteName = UI.UIInfo.GetMotorIconName(count);
                break;
            default:
                spriteName = "Icon_Top_Spree";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// A non-numeric code, including null, is treated as a grade letter and returns that grade's
    /// ids; an unknown letter returns all 15 ids. A negative number also returns all ids, 0 to 14
    /// returns just that id, and anything larger returns a one-element array holding the default 0.
    /// </summary>
    public static int[] getMotorsByPermission(string permissionCode)
    {
        int Permission;
        int[] openMotors = null;
        if (!int.TryParse(permissionCode, out Permission))
        {
            switch (permissionCode)
            {
                case "D":
                    openMotors = new int[] { 0, 1 };
                    break;
                case "C":
                    openMotors = new int[] { 2, 3, 4 };
                    break;
                case "B":
                    openMotors = new int[] { 5, 6 };
                    break;
                case "A":
                    openMotors = new int[] { 7, 8, 11 };
                    break;
                case "S":
                    openMotors = new int[] { 9, 10, 12 };
                    break;
                case "R":
                    openMotors = new int[] { 13, 14 };
                    break;
                default:
                    openMotors = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 ,13,14};
                    break;
            }
        }
        else if (Permission < 0)
        {
            openMotors = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
        }
        else if (Permission <= 14)
        {
            openMotors = new int[] { Permission };
        }
        else
        {
            openMotors = new int[1];
        }
        return openMotors;
    }
    /// <summary>
    /// A non-numeric code becomes "&lt;code&gt;-grade motor", even for letters outside the grade
    /// list. A negative number becomes "any grade motor", and any other number becomes the motor's
    /// name, so numbers above 14 give "Error".
    /// </summary>
    public static string getAccessPermissionBypermissionCode(string permissionCode)
    {
        int Permission;
        string AccessPermission = null;
        if (!int.TryParse(permissionCode, out Permission))
        {
            AccessPermission = permissionCode + "-grade motor";
        }
        else if (Permission < 0)
        {
            AccessPermission = "any grade motor";
        }
        else
        {
            AccessPermission = GetMotorNameByMotorId(Permission);
        }
        return AccessPermission;
    }
}
