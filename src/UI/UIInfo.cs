/*
 * Static helpers that turn game values into UI text and sprite names and convert between Unix
 * seconds and local DateTime. They also map experience to player level and back, validate input
 * strings and open the server-driven dialogs. Most lookups are switch tables with a fixed fallback
 * for unlisted values, and the two level formulas invert each other.
 */
using UnityEngine;
using UI;
using System;
using System.Text.RegularExpressions;

namespace UI{
public class UIInfo{
	public static string en_classic_goalDesc = "Leave the rivals to the destination in the fastest speed!";
	public static string en_fence_goalDesc = "Avoid all the blocks on the racing track to the destination within the shortest time!";
	public static string en_knockout_goalDesc = "Defeat all the rivals and get the first place at the end of countdown!";
	public static string en_guide_goalDesc = "Welcome to the world of violent motor!";
	public static string en_competitionClassic_goalDesc = "The higher the rankings reward more profitable!";
	public static string en_competitionFence_goalDesc = "The shorter the time, the higher the rank!";
	public static string en_multiplayerClassic_goalDesc = "Belong to you with the best ranking of reward!";
	public static string en_multiplayerKnockout_goalDesc = "Kill all the opponent to win the final award!";

	/// <summary>
	/// Grades 0 to 5 map to D, C, B, A, S and R, and any other grade falls back to D; for example,
	/// 4 gives Icon_Motor_Grade_S.
	/// </summary>
	public static void SetMotorGradeIcon(UISprite spr, int grade){
		string name = "Icon_Motor_Grade_";
		switch(grade){
		case 0:
			name += "D";
			break;
		case 1:
			name += "C";
			break;
		case 2:
			name += "B";
			break;
		case 3:
			name += "A";
			break;
		case 4:
			name += "S";
			break;
		case 5:
			name += "R";
			break;
		default:
			name += "D";
			break;
		}
		spr.spriteName = name;
	}

	/// <summary>
	/// Types without a case return an empty string, as do the two name lookups below.
	/// </summary>
	public static string GetLevelGoalDesc(LevelType type){
		string desc = string.Empty;
		switch(type){
		case LevelType.Classic:
			desc = en_classic_goalDesc;
			break;
		case LevelType.Fence:
			desc = en_fence_goalDesc;
			break;
		case LevelType.Knockout:
			desc = en_knockout_goalDesc;
			break;
		case LevelType.Guide:
			desc = en_guide_goalDesc;
			break;
		case LevelType.CompetitionClassic:
		    desc = en_competitionClassic_goalDesc;
			break;
		case LevelType.CompetitionFence:
		    desc = en_competitionFence_goalDesc;
			break;
		case LevelType.MultiplayerClassic:
		    desc = en_multiplayerClassic_goalDesc;
			break;
		case LevelType.MultiplayerKnockout:
		    desc = en_multiplayerKnockout_goalDesc;
			break;
		}
		return desc;
	}
	
	public static string GetLevelTypeName(LevelType type){
		string name = string.Empty;
		switch(type){
		case LevelType.Classic:
			name = "经典竞速";
			break;
		case LevelType.Fence:
			name = "障碍模式";
			break;
		case LevelType.Knockout:
			name = "生存模式";
			break;
		case LevelType.Guide:
			name = "新手教程";
			break;
		case LevelType.CompetitionClassic:
		    name = "竞速赛事";
			break;
		case LevelType.CompetitionFence:
		    name = "障碍赛事";
			break;
		case LevelType.MultiplayerClassic:
		    name = "多人竞速";
			break;
		case LevelType.MultiplayerKnockout:
		    name = "多人淘汰";
			break;
		}
		return name;
	}
	
	public static string GetLevelType_en_Name(LevelType type){
		string name = string.Empty;
		switch(type){
		case LevelType.Classic:
			name = "Classic Racing";
			break;
		case LevelType.Fence:
			name = "Obstacle Mode";
			break;
		case LevelType.Knockout:
			name = "Survival Mode";
			break;
		case LevelType.Guide:
			name = "Tutorial";
			break;
		case LevelType.CompetitionClassic:
		    name = "Racing Competition";
			break;
		case LevelType.CompetitionFence:
		    name = "Fence Competiotion";
			break;
		case LevelType.MultiplayerClassic:
		    name = "MultiRacing";
			break;
		case LevelType.MultiplayerKnockout:
		    name = "MultiKnockout";
			break;
		}
		return name;
	}
	
	/// <summary>
	/// Ids 0 to 17 pick a map sprite, and any other id falls back to Bridge_1. Ids don't run theme
	/// by theme: 12 to 14 are the third maps of Snow, Dust and Mountain.
	/// </summary>
	public static string GetLevelMapSpriteByMapId(int Id){
		string mapIcon = "Icon_Map_";
		switch(Id){
		case 0:
			mapIcon += "Bridge_1";
			break;
		case 1:
			mapIcon += "Bridge_2";
			break;
		case 2:
			mapIcon += "Bridge_3";
			break;
		case 3:
			mapIcon += "City_1";
			break;
		case 4:
			mapIcon += "City_2";
			break;
		case 5:
			mapIcon += "City_3";
			break;
		case 6:
			mapIcon += "Snow_1";
			break;
		case 7:
			mapIcon += "Snow_2";
			break;
		case 8:
			mapIcon += "Dust_1";
			break;
		case 9:
			mapIcon += "Dust_2";
			break;
		case 10:
			mapIcon += "Mountain_1";
			break;
		case 11:
			mapIcon += "Mountain_2";
			break;
		case 12:
			mapIcon += "Snow_3";
			break;
		case 13:
			mapIcon += "Dust_3";
			break;
		case 14:
			mapIcon += "Mountain_3";
			break;
		case 15:
			mapIcon += "Space_1";
			break;
		case 16:
			mapIcon += "Space_2";
			break;
		case 17:
			mapIcon += "Space_3";
			break;
		default:
			mapIcon += "Bridge_1";
			break;
		}
		return mapIcon;
	}

	/// <summary>
	/// Builds an NGUI color-tagged line in which exeCount means a count, a motor id, a time for
	/// GetFormatTime or an index into weapons, depending on the task type. For example, Spiral with
	/// 3 gives [A3A3A3]Horizontal spiral x[-][00FF00]3[-]. Unlisted types give an empty string.
	/// </summary>
	public static string GetTaskInfo(LevelTask task){
		string info = string.Empty;
		switch(task.type){
		case TaskType.NoDamage:
			info = "[A3A3A3]No damage[-]";
			break;
		case TaskType.Spiral:
			info = "[A3A3A3]Horizontal spiral x[-][00FF00]" + task.exeCount + "[-]";
			break;
		case TaskType.Roller:
			info = "[A3A3A3]Roller x[-][00FF00]" + task.exeCount + "[-]";
			break;
		case TaskType.Knocked:
			info = "[A3A3A3]KO x[-][00FF00]" + task.exeCount + "[-]";
			break;
		case TaskType.GetCoin:
			info = "[A3A3A3]Get gold x[-][00FF00]" + task.exeCount + "[-]";
			break;
		case TaskType.UseMotor:
			// Motor and weapon tasks look up live controller data, so the matching controller
			// instance must exist and hold that id.
			info = "[A3A3A3]Use the car[-][00FF00]<" + MotorShowController.instance.GetMotorDataFromBack(task.exeCount).motorName + ">[-]";
			break;
		case TaskType.LimitTime:
			info = "[A3A3A3]Limited time[-][00FF00]" + CommonUtil.GetFormatTime(task.exeCount) + "[-]";
			break;
		case TaskType.UseWeapon:
			info = "[A3A3A3]Use weapons[-][00FF00]<" + WeaponSelectController.instance.weapons[task.exeCount].weaponName + ">[-]";
			break;
		}
		return info;
	}

	/// <summary>
	/// Unlisted prop types return Error. The StartSprint, RevivalSprint and Performance texts
	/// splice in info.value.
	/// </summary>
	public static string GetPropDescription(PropInfo info){
		string desc = string.Empty;
		switch(info.type){
		case PropType.Roll:
			desc = "Random items, strong effect";
			break;
		case PropType.StartSprint:
			desc = "Start the sprint " + info.value + " seconds";
			break;
		case PropType.Reserve:
			desc = "An inning double nitrogen";
			break;
		case PropType.Shield:
			desc = "Shield: resist damage at a time";
			break;
		case PropType.RevivalSprint:
			desc = "Reset after accelerated " + info.value + " seconds";
			break;
		case PropType.Performance:
			desc = "Inning promoted racing all attributes " + info.value + "%";
			break;
		case PropType.Missile:
			desc = "Missile: instantaneous rivals";
			break;
		case PropType.AddNitrogen:
			desc = "Nitrogen bottle: instantly increases 100 nitrogen";
			break;
		default:
			desc = "Error";
			break;
		}
		return desc;
	}

	/// <summary>
	/// Inverts GetMinExpByLevel: solving 15*L*(L+1)/2 = exp gives L = sqrt(2*exp/15 + 0.25) - 0.5,
	/// and the cast truncates to the level reached. For 45 exp this is sqrt(6.25) - 0.5 = 2; for 44
	/// exp the root is about 2.47, giving level 1.
	/// </summary>
	public static int GetUserLevelByExe(float exp){
		return (int)(Mathf.Sqrt(2 * (exp/15) + 0.25f) - 0.5f);
	}
	
	/// <summary>
	/// The total experience needed grows by 15 more per level: 0, 15, 45 and 90 for levels 0 to 3.
	/// </summary>
	public static float GetMinExpByLevel(int level){
		return 15f*level*(level+1f)/2f;
	}
	
	/// <summary>
	/// For example, going from level 1 to level 3 takes 90 - 15 = 75.
	/// </summary>
	public static float GetGapExpByLevel(int before, int after){
		return GetMinExpByLevel(after) - GetMinExpByLevel(before);
	}
	
	/// <summary>
	/// Rank 1 earns 8, rank 8 earns 1 and rank 9 earns 0; ranks past 9 give negative experience.
	/// </summary>
	public static float GetExpByRank(int rank){
		return 9 - rank;
	}
	
	/// <summary>
	/// Unlisted lottery types fall back to the gold sprite, and the label lookup below likewise
	/// falls back to Gold.
	/// </summary>
	public static string GetPropWeaponSpriteNameByLotteryType(LotteryAwardType type){
		string spriteName;
		switch(type){
		case LotteryAwardType.Coin:
			spriteName = "Icon_UI_More_Gold";
			break;
		case LotteryAwardType.Diamond:
			spriteName = "Icon_UI_More_Gem";
			break;
		case LotteryAwardType.Weapon_Cactus:
			spriteName = "Icon_Weapon_Cactus_Small";
			break;
		case LotteryAwardType.Weapon_Chain:
			spriteName = "Icon_Weapon_Chain_Small";
			break;
		case LotteryAwardType.Weapon_Bat:
			spriteName = "Icon_Weapon_Bat_Small";
			break;
		case LotteryAwardType.Missile:
			spriteName = "Icon_Prop_Missile";
			break; 
		case LotteryAwardType.Reserve_Doubled:
			spriteName = "Icon_Prop_Reserve_Doubled";
			break;
		case LotteryAwardType.RevivalSprint:
			spriteName = "Icon_Prop_RevivalSprint";
			break;
		case LotteryAwardType.Shield:
			spriteName = "Icon_Prop_Shield";
			break;
		case LotteryAwardType.StartSprint:
			spriteName = "Icon_Prop_StartSprint";
			break;
		case LotteryAwardType.Performance:
			spriteName = "Icon_Prop_Performance";
			break;
		case LotteryAwardType.AddNitrogen:
			spriteName = "Icon_Prop_Nitrogen";
			break;
		default:
			spriteName = "Icon_UI_More_Gold";
			break;
		}
		return spriteName;
	}
	
	public static string GetPropWeaponLabelByLotteryType(LotteryAwardType type){
		string label;
		switch(type){
		case LotteryAwardType.Coin:
			label = "Gold";
			break;
		case LotteryAwardType.Diamond:
			label = "Diamond";
			break;
		case LotteryAwardType.Weapon_Cactus:
			label = "Cactus";
			break;
		case LotteryAwardType.Weapon_Chain:
			label = "Chain";
			break;
		case LotteryAwardType.Weapon_Bat:
			label = "Baseball bat";
			break;
		case LotteryAwardType.Missile:
			label = "Missile";
			break;
		case LotteryAwardType.AddNitrogen:
			label = "Nitrogen bottle";
			break;
		case LotteryAwardType.Reserve_Doubled:
			label = "Double nitrogen";
			break;
		case LotteryAwardType.RevivalSprint:
			label = "Reset the acceleration";
			break;
		case LotteryAwardType.Shield:
			label = "Against damage";
			break;
		case LotteryAwardType.StartSprint:
			label = "Start the sprint";
			break;
		case LotteryAwardType.Performance:
			label = "Promoted properties";
			break;
		default:
			label = "Gold";
			break;
		}
		return label;
	}
	
	/// <summary>
	/// Appending seven zeros multiplies the seconds by 10,000,000, turning them into 100-nanosecond
	/// TimeSpan ticks; for example, "60" becomes 600000000 ticks, one minute. long.Parse throws on
	/// non-digit text, and a string that is too long overflows.
	/// </summary>
	public static DateTime GetTime(string timeStamp){
		// The 1970 epoch is shifted into the current time zone, so adding the elapsed seconds
		// gives a local time.
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return dtStart.Add(toNow);
	}
	
	/// <summary>
	/// Gives the same result as the string overload without parsing.
	/// </summary>
	public static DateTime GetTime(long timeStamp){
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		return dtStart.AddSeconds(timeStamp);
	}

	/// <summary>
	/// Opens the spree for point index 1, then the event and notice dialogs when each has entries,
	/// then the popup ads dialog. Unused ad images are deleted only when there are no popup ads.
	/// </summary>
	public static void ShowSeverInfo(){
		DynamicSpreeController.instance.ShowSpreeByPointIndex(1);
		if(EventController.instance.GetEventCount() > 0){
			DialogRootController.instance.ShowDialog(DialogType.EventCenter);
		}
		if(NoticeController.instance.GetNoticeCount() > 0){
			DialogRootController.instance.ShowDialog(DialogType.NoticeInfo);
		}
		if(PopupAdsController.instance.GetAdsCount(PopupAdsPos.PopupDialog) > 0){
			DialogRootController.instance.ShowDialog(DialogType.PopAds);
			return;
		}
		PopupAdsController.instance.DeleteUselessImage();
	}
	
	/// <summary>
	/// Seconds are dropped, and zero units are omitted only from the front. For example, 0 days 0
	/// hours 45 minutes gives "45 minutes", while 1 day 0 hours 5 minutes gives "1 days 0 hours 5
	/// minutes".
	/// </summary>
	public static string GetFullFormatTime(TimeSpan sub){
		string time = string.Empty;
		if(sub.Days == 0){
			if(sub.Hours == 0){
				time = sub.Minutes.ToString() + " minutes";
			}else{
				time = sub.Hours.ToString() + " hours " + sub.Minutes.ToString() + " minutes";
			}
		}else{
			time = sub.Days.ToString() + " days " + sub.Hours.ToString() + " hours " + sub.Minutes.ToString() + " minutes";
		}
		return time;
	}

	public static bool CheckEmail(string mail){
		Regex r = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
		return r.IsMatch(mail);
	}
	
	/// <summary>
	/// Only plain spaces are stripped, so null, "" and "   " count as empty while a tab does not.
	/// </summary>
	public static bool IsStringEmpty(string s){
		if(s != null){
			s = s.Replace(" ", string.Empty);
		}
		return string.IsNullOrEmpty(s);
	}
	
	public static string GetRankSpriteName(int rank){
		return "Label_Num_" + rank;
	}
	
	public static string GetHeadIconName(int id){
		return "Icon_Head_" + id;
	}
	
	public static string GetMotorIconName(int id){
		return "Icon_Motor_" + id;
	}
	
	/// <summary>
	/// Diamond, Lottery and any unlisted type all use the gem icon.
	/// </summary>
	public static string GetCostIconName(CostType type)
	{
		string spriteName = "Icon_UI_Gem";
		switch(type){
		case CostType.Gold:
		    spriteName = "Icon_UI_Gold";
			break;
		case CostType.Diamond:
		case CostType.Lottery:
		    spriteName = "Icon_UI_Gem";
			break;
		case CostType.Yuan:
		    spriteName = "Icon_UI_Yuan";
			break;
		default:
			break;
		}
		return spriteName;
	}
	
	/// <summary>
	/// Inverse of GetTime: expects a local time and returns whole seconds since the epoch, with any
	/// fraction truncated toward zero.
	/// </summary>
	public static long ConvertDateTimeLong(DateTime time){
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
		return (long)(time - dtStart).TotalSeconds;
	}
	
	public static string GetNickName(){
		if(UserAllInfo.allInfo == null){
			return string.Empty;
		}
		// A missing or "0" username is replaced in the shared user info with the SDK's UID, so
		// later reads see the UID too.
		if(string.IsNullOrEmpty(UserAllInfo.allInfo.username) || UserAllInfo.allInfo.username.Equals("0")){
			UserAllInfo.allInfo.username = SDKManager.GetUID();
		}
		// Without a nickname, the visitor name uses the username's last three characters, so
		// 123456 gives Visitor@456. A username shorter than three characters makes Substring
		// throw.
		return UserAllInfo.allInfo.nickname.Equals(string.Empty) ? "Visitor@" + UserAllInfo.allInfo.username.Substring(UserAllInfo.allInfo.username.Length - 3, 3) : UserAllInfo.allInfo.nickname;
	}
}
}
