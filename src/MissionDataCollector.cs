/*
 * Keeps lifetime and per-day mission counters in static fields. Every change is copied into
 * UserAllInfo.allInfo.missionCount and saved through CommonUtil under one fixed string key per
 * counter. LoadCollectorData fills the statics: it either zeroes the daily set or reads it back,
 * and it always reads the lifetime set. Each Collect method adds its count to the static, copies
 * the total into the mirror and writes it out, so the three copies match after every call. Most
 * event kinds feed a lifetime and a daily counter in one call, but passing a level uses two
 * separate methods and motor upgrades have no daily counter.
 */
using UnityEngine;

public class MissionDataCollector
{
	/// <summary>
	/// The statics start at zero, so LoadCollectorData has to run before any Collect call.
	/// Otherwise the first Collect writes only its own increment over the stored total: a stored 40
	/// plus a Collect of 1 is saved as 1.
	/// </summary>
	public static int passLevelCount;
	public static int dailyPassLevelCount;
	public static int updateMotorCount;
	public static int coinGetCount;
	public static int dailyCoinGetCount;
	public static int rollerCount;
	public static int dailyRollerCount;
	public static int spiralCount;
	public static int dailySpiralCount;
	public static int knockedCount;
	public static int dailyKnockedCount;
	public static int buyPropCount;
	public static int dailyBuyPropCount;
	
	public MissionDataCollector ()
	{}
	
	public static void LoadCollectorData()
	{
		// When the reward-date check returns true, all six daily counters are zeroed in the
		// statics and the mirror, and the zeros are written back to storage.
		if(RewardDate.sharedInstance().isTodayReward())
		{
			UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount = 0;
			UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount = 0;
			UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount = 0;
			UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount = 0;
			UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount = 0;
			UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount = 0;
			CommonUtil.SetDataInt("DailyCoinGetCount",dailyCoinGetCount,true);
			CommonUtil.SetDataInt("DailyRollerCount",dailyRollerCount,true);
			CommonUtil.SetDataInt("DailySpiralCount",dailySpiralCount,true);
			CommonUtil.SetDataInt("DailyKnockedCount",dailyKnockedCount,true);
			CommonUtil.SetDataInt("DailyBuyPropCount",dailyBuyPropCount,true);
			CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount, true);
		}
		else
		{
			UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount = CommonUtil.GetDataInt("DailyCoinGetCount",0);
			UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount = CommonUtil.GetDataInt("DailyRollerCount",0);
			UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount = CommonUtil.GetDataInt("DailySpiralCount",0);
			UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount = CommonUtil.GetDataInt("DailyKnockedCount",0);
			UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount = CommonUtil.GetDataInt("DailyBuyPropCount",0);
			UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount = CommonUtil.GetDataInt("DailyPassLevelCount",0);
		}
		// The lifetime counters are read after either branch, so a daily reset never touches them.
		UserAllInfo.allInfo.missionCount.passLevelCount = passLevelCount = CommonUtil.GetDataInt("PassLevelCount",0);
		UserAllInfo.allInfo.missionCount.updateMotorCount = updateMotorCount = CommonUtil.GetDataInt("UpdateMotorCount",0);
		UserAllInfo.allInfo.missionCount.coinGetCount = coinGetCount = CommonUtil.GetDataInt("CoinGetCount",0);
		UserAllInfo.allInfo.missionCount.rollerCount = rollerCount = CommonUtil.GetDataInt("RollerCount",0);
		UserAllInfo.allInfo.missionCount.spiralCount = spiralCount = CommonUtil.GetDataInt("SpiralCount",0);
		UserAllInfo.allInfo.missionCount.knockedCount = knockedCount = CommonUtil.GetDataInt("KnockedCount",0);
		UserAllInfo.allInfo.missionCount.buyPropCount = buyPropCount = CommonUtil.GetDataInt("BuyPropCount",0);
	}
	
	/// <summary>
	/// Adds to the lifetime count only. The daily pass count is fed through CollectDailyPassLevel,
	/// so a caller that wants both must call both.
	/// </summary>
	public static void CollectPassLevel(int count)
	{
		passLevelCount += count;
		UserAllInfo.allInfo.missionCount.passLevelCount = passLevelCount;
		CommonUtil.SetDataInt("PassLevelCount",passLevelCount,true);
	}
	
	public static void CollectDailyPassLevel(int count)
	{
		dailyPassLevelCount += count;
		UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount;
		CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount, true);
	}
	
	/// <summary>
	/// Motor upgrades have only a lifetime counter and no daily key.
	/// </summary>
	public static void CollectUpdateMotor(int count)
	{
		updateMotorCount += count;
		UserAllInfo.allInfo.missionCount.updateMotorCount = updateMotorCount;
		CommonUtil.SetDataInt("UpdateMotorCount",updateMotorCount,true);
	}
	
	/// <summary>
	/// The same count goes into the lifetime and the daily counter, and each is mirrored and saved
	/// right after its update. With coinGetCount 120, dailyCoinGetCount 30 and count 5, the two
	/// keys end at 125 and 35. The roller, spiral, knocked and buy-prop collectors follow this
	/// pattern.
	/// </summary>
	public static void CollectCoinGet(int count)
	{
		coinGetCount += count;
		UserAllInfo.allInfo.missionCount.coinGetCount = coinGetCount;
		CommonUtil.SetDataInt("CoinGetCount",coinGetCount,true);
		
		dailyCoinGetCount += count;
		UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount;
		CommonUtil.SetDataInt("DailyCoinGetCount",dailyCoinGetCount,true);
	}
	
	public static void CollectRoller(int count)
	{
		rollerCount += count;
		UserAllInfo.allInfo.missionCount.rollerCount = rollerCount;
		CommonUtil.SetDataInt("RollerCount",rollerCount,true);
		
		dailyRollerCount += count;
		UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount;
		CommonUtil.SetDataInt("DailyRollerCount",dailyRollerCount,true);
	}
	
	public static void CollectSpiral(int count)
	{
		spiralCount += count;
		UserAllInfo.allInfo.missionCount.spiralCount = spiralCount;
		CommonUtil.SetDataInt("SpiralCount",spiralCount,true);
		
		dailySpiralCount += count;
		UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount;
		CommonUtil.SetDataInt("DailySpiralCount",dailySpiralCount,true);
	}
	
	public static void CollectKnocked(int count)
	{
		knockedCount += count;
		UserAllInfo.allInfo.missionCount.knockedCount = knockedCount;
		CommonUtil.SetDataInt("KnockedCount",knockedCount,true);
		
		dailyKnockedCount += count;
		UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount;
		CommonUtil.SetDataInt("DailyKnockedCount",dailyKnockedCount,true);
	}
	
	public static void CollectBuyProp(int count)
	{
		buyPropCount += count;
		UserAllInfo.allInfo.missionCount.buyPropCount = buyPropCount;
		CommonUtil.SetDataInt("BuyPropCount",buyPropCount,true);
		
		dailyBuyPropCount += count;
		UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount;
		CommonUtil.SetDataInt("DailyBuyPropCount",dailyBuyPropCount,true);
	}
}
