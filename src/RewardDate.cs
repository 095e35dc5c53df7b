/*
 * Tracks the weekly sign-in streak for daily rewards through one lazily created shared instance.
 * InitDate must run first. It reads the last rewarded year, week and day from stored user info and
 * takes today's date from that info or the device clock. From these it derives the streak count.
 * receivedTodayReward then moves the rewarded date to today, saves it, grants the reward set by
 * SetRewardCount and posts the streak.
 */
using UnityEngine;
using System.Globalization;
using System;

public class RewardDate
{
	public static bool hasGetReward;
	
	private GregorianCalendar calendar;
	
	private int loginYear;
	private int currentYear;
	
	private int loginWeekOfYear;
	private int currentWeekOfYear;
	
	private int loginDayOfWeek;
	private int currentDayOfWeek;
	
	private int loginCount;
	
	private int rewardCount;
	
	private DailyRewardType rewardType;
		
	private static RewardDate rewardDate = null;
	public static RewardDate sharedInstance()
	{
		if (rewardDate == null)
		{
			rewardDate = new RewardDate();
		}
		return rewardDate;
	}
	
	public void InitDate()
	{
		calendar = new GregorianCalendar();
		InitYear();
		InitWeekOfYear();
		InitDayOfWeek();
		InitLoginCount();
	}
	
    private void InitYear()
	{
		loginYear = UserAllInfo.allInfo.getrwdyear;
		
		currentYear = UserAllInfo.allInfo.loginYear;
		// With IsNeedPost set, today comes from the device clock instead of stored login info;
		// week and day follow the same choice.
		if (GameData.IsNeedPost)
		{
			currentYear = calendar.GetYear(DateTime.Now);	
		}
	}

    private void InitWeekOfYear()
	{
        loginWeekOfYear = UserAllInfo.allInfo.getrwdweek;

		currentWeekOfYear = UserAllInfo.allInfo.loginWeekOfYear;
		if (GameData.IsNeedPost)
		{
			// Weeks start on Monday and week 1 is the one holding January 1, however short it is.
			currentWeekOfYear = calendar.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		}
	}

    private void InitDayOfWeek()
	{
        loginDayOfWeek = UserAllInfo.allInfo.getrwdday;
		
		currentDayOfWeek = UserAllInfo.allInfo.loginDayOfWeek;
		if (GameData.IsNeedPost)
		{
			// Days run from 1 for Monday to 7 for Sunday, matching the Monday-based weeks; 0 is
			// only a fallback.
			switch (calendar.GetDayOfWeek(DateTime.Now))
			{
				case DayOfWeek.Monday: 
				    currentDayOfWeek = 1;
				break;
				
				case DayOfWeek.Tuesday:
				    currentDayOfWeek = 2;
				break;
				
				case DayOfWeek.Wednesday:
				    currentDayOfWeek = 3;
				break;
				
				case DayOfWeek.Thursday:
				    currentDayOfWeek = 4;
				break;
				
				case DayOfWeek.Friday:
				    currentDayOfWeek = 5;
				break;
				
				case DayOfWeek.Saturday:
				    currentDayOfWeek = 6;
				break;
				
				case DayOfWeek.Sunday:
				    currentDayOfWeek = 7;
				break;
				
				default:
				    currentDayOfWeek = 0;
				break;
			}
		}
    }
	
    private void InitLoginCount()
    {

        // The streak restarts when the last reward was in an earlier year or week. The year test
        // covers the turn of the year, where the week number drops, such as from week 52 to week
        // 1.
        if (loginYear < currentYear || loginWeekOfYear < currentWeekOfYear)
        {
            loginCount = 0;
        }
        else
        {
            loginCount = UserAllInfo.allInfo.loginCount;

        }
    }

    public bool isTodayReward()
	{
        // For example, a reward on day 3 of week 10 with today being day 4 of week 10 returns
        // true; the same day returns false.
        return loginYear < currentYear || loginWeekOfYear < currentWeekOfYear || loginDayOfWeek < currentDayOfWeek;
	}
	
	public int getLoginCount()
	{
		return loginCount;
	}
	
	public int getCurrentWeek()
	{
		return currentWeekOfYear;
	}
	
	public void SetRewardCount(int rewardCount, DailyRewardType type)
	{
		this.rewardCount = rewardCount;
		this.rewardType = type;
	}
	
	public void receivedTodayReward()
	{
		DialogRootController.instance.CloseDialog();
		
        // Recomputing first means the first reward of a new week starts from 0 and brings the
        // streak to 1.
        InitLoginCount();
        loginCount++;

        loginYear = currentYear;
        CommonUtil.SetDataInt("LoginYear", loginYear, true);

        loginWeekOfYear = currentWeekOfYear;
        CommonUtil.SetDataInt("LoginWeekOfYear", loginWeekOfYear, true);

        loginDayOfWeek = currentDayOfWeek;
        CommonUtil.SetDataInt("LoginDayOfWeek", loginDayOfWeek, true);
		
		switch (rewardType)
		{
			case DailyRewardType.Diamond:
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount");
				
				TalkingDataAnalytics.CurrencyReward(rewardCount,false,"Daily signin reward");
				
		        // The balance change is posted first, then the login count, and only the last
		        // callback saves LoginCount locally.
		        Interface.DiamondChange(GameData.diamondCount + rewardCount, false, delegate(bool ondone){
		            Interface.LoginCountChange(loginCount, loginYear, loginWeekOfYear, loginDayOfWeek, delegate(bool loginCountChange){
		                CommonUtil.SetDataInt("LoginCount", loginCount, true);
					});
                });
			break;
			
			case DailyRewardType.Gold:
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount");
				
				TalkingDataAnalytics.CurrencyReward(rewardCount,true,"Daily signin reward");
				
		        Interface.GoldChange(GameData.goldCount + rewardCount, delegate(bool ondone){
					Interface.LoginCountChange(loginCount, loginYear, loginWeekOfYear, loginDayOfWeek, delegate(bool loginCountChange){
						CommonUtil.SetDataInt("LoginCount", loginCount, true);
					});
				});
			break;
		}
        UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpLogin,1);

        UI.UIInfo.ShowSeverInfo();
  	}

}
