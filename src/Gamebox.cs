using UnityEngine;

public class GameBox{
	public GameBox (){
	}

	/// <summary>
	/// The two tables pair up by index: reward 100 with 0, 200 with 60, and so on.
	/// </summary>
	private static int[] rewardData = { 100, 200, 300, 400};
	private static int[] spaceTimeData = { 0, 60, 120, 240};

	public static void initBox(Transform rewardBox)
	{
	}

	public static void acceptReward(Transform rewardBox)
	{
		Debug.Log ("acceptReward");
	}	
}
