// Stand-in for the Java side on an Android device: the game's ad, analytics and billing SDK
// (com.GameSDK.GameFacade), which only logs what it is told, and Unity's player class
// (com.unity3d.player.UnityPlayer). AndroidJavaClass reaches them by their Java names.
using UnityEngine;
using com.unity3d.player;

namespace com.GameSDK{
	public static class GameFacade{
		// Billing answers unpaid; only a test's own call may set this.
		public static bool testPaid=false;

		static void log(string message){ Debug.Log("GameFacade."+message); }

		public static void SetRand2Rate(float rate){ log("SetRand2Rate "+rate); }
		public static void SetUmengAppKey(string key){ log("SetUmengAppKey "+key); }
		public static void SetUmengRandAppKey(string key){ log("SetUmengRandAppKey "+key); }
		public static void SetBannerId(string id){ log("SetBannerId "+id); }
		public static void SetInterstitialId(string id){ log("SetInterstitialId "+id); }
		public static void SetRandBannerId(string id){ log("SetRandBannerId "+id); }
		public static void SetRandInterstitialId(string id){ log("SetRandInterstitialId "+id); }
		public static void SetRand2BannerId(string id){ log("SetRand2BannerId "+id); }
		public static void SetRand2InterstitialId(string id){ log("SetRand2InterstitialId "+id); }
		public static void SetUseChartboost(){ log("SetUseChartboost"); }
		public static void SetNotUseChartboost(){ log("SetNotUseChartboost"); }
		public static void OnCreate(string activity,float rate){ log("OnCreate "+activity+" "+rate); }
		public static void onPause(){ log("onPause"); }
		public static void onResume(){ log("onResume"); }
		public static void destroyAds(){ log("destroyAds"); }
		public static void showQuitDialog(){ log("showQuitDialog"); }
		public static void showBanner(int pos){ log("showBanner "+pos); }
		public static void hideBanner(){ log("hideBanner"); }
		public static void showInterstitial(){ log("showInterstitial"); }
		public static void showInterstitial(float rate){ log("showInterstitial "+rate); }
		public static void toast(string text){ log("toast "+text); }

		public static void testDoBilling(int billingId){
			log("testDoBilling "+billingId);
			UnityPlayer.UnitySendMessage("UnityListener",testPaid ? "paySuccess" : "payFailed",billingId.ToString());
		}
	}
}

namespace com.unity3d.player{
	public static class UnityPlayer{
		public static string currentActivity="UnityPlayerActivity";

		public static void UnitySendMessage(string objectName,string methodName,string message){
			GameObject.Find(objectName).SendMessage(methodName,message);
		}
	}
}
