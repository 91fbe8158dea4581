/*
 * Persistent object that starts the SDK wrapper on Awake and forwards application pause, focus and
 * quit events, as well as payment results, to it.
 */
using UnityEngine;

public class UnityListener : MonoBehaviour{
	void Awake(){
		// The fixed name and DontDestroyOnLoad keep one object with a known name alive across
		// scene loads.
		gameObject.name="UnityListener";
		DontDestroyOnLoad(gameObject);
		UnityFacade.instance().init();
		enabled=false;
	}

	void OnApplicationPause(bool pause){
		if(pause){
			UnityFacade.instance().onPause();
		}
	}

	/// <summary>
	/// onResume is sent on every gain of focus, not when a pause ends.
	/// </summary>
	void OnApplicationFocus(bool focus){
		if(focus){
			UnityFacade.instance().onResume();
		}
	}

	void OnApplicationQuit(){
		UnityFacade.instance().onDestroy();
	}

	void paySuccess(string billingId){
		UnityFacade.instance().toast("buy "+billingId+" success");
	}

	void payFailed(string billingId){
		UnityFacade.instance().toast("buy "+billingId+" failed");
	}
}
