/*
 * Single shared wrapper around a Java SDK class on Android. init looks up the class, passes in the
 * app keys and ad ids, and then calls OnCreate with the current activity. Every other method
 * forwards to one static Java method and does nothing while sdkClass is null. Because hasInit is
 * set before the attempt, a failed init is never retried, and every later call stays a no-op.
 */
using UnityEngine;
using System;
public class UnityFacade
{
	const string appKey="YOUR_UMENG_APP_KEY";
	const string randAppKey="YOUR_UMENG_RAND_APP_KEY";
	const string bannerId="YOUR_ADMOB_BANNER_ID";
	const string interstitialId="YOUR_ADMOB_INTERSTITIAL_ID";
	const string randBannerId="YOUR_ADMOB_RAND_BANNER_ID";
	const string randInterstitialId="YOUR_ADMOB_RAND_INTERSTITIAL_ID";
	const string rand2BannerId="YOUR_ADMOB_RAND_BANNER_ID";
	const string rand2InterstitialId="YOUR_ADMOB_RAND_INTERSTITIAL_ID";


	static bool hasInit=false;
	AndroidJavaClass sdkClass;

	private UnityFacade(){
	}

	private static UnityFacade _instance=null;
	/// <summary>
	/// The instance is created lazily on the first call, and since the constructor is private this
	/// is the only way to obtain one.
	/// </summary>
	public static UnityFacade instance(){
		if(_instance==null){
			_instance=new UnityFacade();
		}
		return _instance;
	}

	public void init(){
		if(hasInit)
			return;
		hasInit=true;

		try{
			sdkClass=new AndroidJavaClass("com.GameSDK.GameFacade");
			if(sdkClass!=null){
				using(AndroidJavaClass unityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
					// All of these setters run before OnCreate, so the SDK receives them before it
					// starts.
					setRand2Rate(-1);
					setUmengAppKey(appKey);
					setUmengRandAppKey(randAppKey);
					setBannerId(bannerId);
					setInterstitialId(interstitialId);
					setRandBannerId(randBannerId);
					setRandInterstitialId(randInterstitialId);
					setRand2BannerId(rand2BannerId);
					setRand2InterstitialId(rand2InterstitialId);
					setNotUseChartboost();
					// The using blocks release the Java references to UnityPlayer and the activity
					// once OnCreate returns.
					sdkClass.CallStatic("OnCreate",activity,0.35f);
				}
			}
		}catch(Exception e){
			// Clearing sdkClass turns every wrapper into a no-op; only the stack trace is logged,
			// not the exception message.
			sdkClass=null;
			Debug.LogError("GameFacade.init FAILED, msg as follow:");
			Debug.LogError(e.StackTrace);
		}
	}

	public void quit(){
		if(sdkClass!=null)
			sdkClass.CallStatic("showQuitDialog");
	}

	public void onPause(){
		if(sdkClass!=null)
			sdkClass.CallStatic("onPause");
	}

	public void onResume(){
		if(sdkClass!=null)
			sdkClass.CallStatic("onResume");
	}


	public void onDestroy(){
		if(sdkClass!=null)
			sdkClass.CallStatic("destroyAds");
	}

	public void toast(string msg){
		if(sdkClass!=null)
			sdkClass.CallStatic("toast",msg);
	}

	public void doBilling(int billingId){
		if(sdkClass!=null)
			sdkClass.CallStatic("testDoBilling",billingId);
	}

	/// <summary>
	/// Values run row by row over a 3x3 grid as row*3 + column, e.g. Right_Bottom is 2*3+2 = 8, and
	/// showBanner passes that number on.
	/// </summary>
	public enum BannerPos{
		Left_Top=0,Middle_Top=1,Right_Top=2,
		Left_Middle=3,Middle_Middle=4,Right_Middle=5,
		Left_Bottom=6,Middle_Bottom=7,Right_Bottom=8
	}

	public void showBanner(BannerPos pos){
		if(sdkClass!=null){
			sdkClass.CallStatic("showBanner",(int)pos);
		}
	}

	public void showInterstitial(){
		if(sdkClass!=null){
			sdkClass.CallStatic("showInterstitial");
		}
	}

	/// <summary>
	/// This overload passes the rate to the same Java method that the parameterless overload calls.
	/// </summary>
	public void showInterstitial(float rate){
		if(sdkClass!=null)
			sdkClass.CallStatic("showInterstitial",rate);
	}

	public void hideBanner(){
		if(sdkClass!=null){
			sdkClass.CallStatic("hideBanner");
		}
	}

	public void setRand2Rate(float rate){
		if(sdkClass!=null){
			sdkClass.CallStatic("SetRand2Rate",rate);
		}
	}

	public void setUmengAppKey(string key){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetUmengAppKey",key);
	}

	public void setUmengRandAppKey(string key){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetUmengRandAppKey",key);
	}

	public void setBannerId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetBannerId",id);
	}

	public void setInterstitialId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetInterstitialId",id);
	}

	public void setRandBannerId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetRandBannerId",id);
	}

	public void setRandInterstitialId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetRandInterstitialId",id);
	}

	public void setRand2BannerId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetRand2BannerId",id);
	}

	public void setRand2InterstitialId(string id){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetRand2InterstitialId",id);
	}

	public void setUseChartboost(){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetUseChartboost");
	}

	public void setNotUseChartboost(){
		if(sdkClass!=null)
			sdkClass.CallStatic("SetNotUseChartboost");
	}
}
