using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's saved state: gold, the achievements' statuses and the reward box, kept through
/// PlayerPrefs.
/// </summary>
public class LocalDB{
	public static List<AchievementStatus> achievementsStatusList=loadAchievements();

	public static int gold{
		get{ return PlayerPrefs.GetInt("gold",0); }
		set{ PlayerPrefs.SetInt("gold",value); }
	}

	/// <summary>
	/// Which of GameBox's rewards is next.
	/// </summary>
	public static int rewardIndex{
		get{ return PlayerPrefs.GetInt("rewardIndex",0); }
		set{ PlayerPrefs.SetInt("rewardIndex",value); }
	}

	/// <summary>
	/// When the last reward was accepted; a new game has none, so the first one waits for nothing.
	/// </summary>
	public static DateTime rewardTime{
		get{ return new DateTime(long.Parse(PlayerPrefs.GetString("rewardTime","0"))); }
		set{ PlayerPrefs.SetString("rewardTime",value.Ticks.ToString()); }
	}

	public static void saveAchievement(string name,int status){
		foreach(AchievementStatus a in achievementsStatusList){
			if(a.name==name){
				a.status=status;
				PlayerPrefs.SetInt("achievement_"+name,status);
			}
		}
	}

	// Status 0 not yet earned, 1 earned but not claimed, 2 claimed.
	static List<AchievementStatus> loadAchievements(){
		List<AchievementStatus> list=new List<AchievementStatus>();
		for(int i=0;i<5;i++){
			AchievementStatus a=new AchievementStatus();
			a.index=i;
			a.name="achievement"+i;
			a.introduction="introduction "+i;
			a.meter=(i+1)*100;
			a.gold=(i+1)*50;
			a.status=PlayerPrefs.GetInt("achievement_"+a.name,0);
			list.Add(a);
		}
		return list;
	}
}

public class AchievementStatus{
	public int index;
	public string name;
	public string introduction;
	public int meter;
	public int gold;
	public int status;
}
