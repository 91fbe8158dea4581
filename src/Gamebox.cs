using UnityEngine;
using System;

public class GameBox{
	public GameBox (){
	}

	/// <summary>
	/// The two tables pair up by index: reward 100 with 0, 200 with 60, and so on.
	/// </summary>
	private static int[] rewardData = { 100, 200, 300, 400};
	private static int[] spaceTimeData = { 0, 60, 120, 240};

	/// <summary>
	/// The box shows once the next reward's wait has passed since the last one was accepted.
	/// </summary>
	public static void initBox(Transform rewardBox)
	{
		rewardBox.gameObject.SetActiveRecursively(isRewardReady());
	}

	public static void acceptReward(Transform rewardBox)
	{
		Debug.Log ("acceptReward");
		if(!isRewardReady())
			return;
		LocalDB.gold += rewardData[LocalDB.rewardIndex];
		// The last reward repeats once reached.
		LocalDB.rewardIndex = Math.Min(LocalDB.rewardIndex + 1, rewardData.Length - 1);
		LocalDB.rewardTime = DateTime.UtcNow;
		initBox(rewardBox);
	}

	private static bool isRewardReady()
	{
		return (DateTime.UtcNow - LocalDB.rewardTime).TotalSeconds >= spaceTimeData[LocalDB.rewardIndex];
	}	
}
