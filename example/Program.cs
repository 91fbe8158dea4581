// Plays each job of the game's scripts on the scene, printing what a player would see.
using System;
using UnityEngine;

class Program{
	/// <summary>
	/// Writes one line to the console, where the run's output goes.
	/// </summary>
	static void say(string line){
		Console.WriteLine(line);
	}

	/// <summary>
	/// Finds a direct child by its exact name, so a name that is missing throws a
	/// NullReferenceException. It then reports that child's own active flag, which can read "shown"
	/// even while a parent is hidden.
	/// </summary>
	static string active(Transform t,string child){
		return child+(t.Find(child).gameObject.active ? " shown" : " hidden");
	}

	/// <summary>
	/// Reads the text of the UILabel on a direct child. A missing child or label throws.
	/// </summary>
	static string label(Transform t,string child){
		return t.Find(child).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Every section runs against the one shared Scene. Gold, achievement statuses and rewardTime
	/// live in the process's PlayerPrefs, so each section sees what the sections before it left.
	/// </summary>
	static void Main(){
		say("== Popups");
		say("a popup is shown: "+BasePopupUI.isPopupShow());

		say("== Free gold");
		FreeGoldDlg freeGold=Scene.freeGold;
		freeGold.Show(300);
		// Background is looked up under Popups, where Scene builds it, to show whether the popup
		// turned its backdrop on.
		say("coinNum "+label(freeGold.transform,"coinNum")+", a popup is shown: "+BasePopupUI.isPopupShow()+", "+active(Scene.popups.transform,"Background"));
		// Scene.click sets UICamera.lastHit to the named collider and then sends the dialog its
		// message. The dialog can tell its buttons apart only through lastHit.
		Scene.click(freeGold,"shareBtn");
		say("shareBtn: a popup is shown: "+BasePopupUI.isPopupShow());
		Scene.click(freeGold,"yesBtn");
		say("yesBtn: a popup is shown: "+BasePopupUI.isPopupShow()+", "+active(Scene.popups.transform,"Background"));

		say("== Confirm");
		ConfirmDlg confirm=Scene.confirm;
		// Scene adds buyBtn before backBtn under Shop, and the stub's GetComponentsInChildren
		// lists components in the order they were added. Index 0 is therefore buyBtn.
		Collider buyBtn=Scene.shop.GetComponentsInChildren<BoxCollider>()[0];
		confirm.Show(Scene.shop);
		say("shop's buyBtn enabled: "+buyBtn.enabled);
		// A slide of 0.3 s is 6 frames of 0.05 s, and the tests expect the dialog to move from y
		// 1200 to 0 in that time.
		slide(confirm.transform,0.3f);
		Scene.click(confirm,"confirmBtn");
		say("confirmBtn: a popup is shown: "+BasePopupUI.isPopupShow());
		Scene.click(confirm,"cancelBtn");
		say("cancelBtn: shop's buyBtn enabled: "+buyBtn.enabled);
		// Plays 4 frames; the tests expect the shop's buttons to come back only once the slide-out
		// ends.
		slide(confirm.transform,0.2f);
		say("out: shop's buyBtn enabled: "+buyBtn.enabled+", a popup is shown: "+BasePopupUI.isPopupShow());
		// With no caller there are no buttons to turn back on, but the cancel must still close the
		// popup.
		confirm.Show(null);
		Scene.play(0.3f);
		Scene.click(confirm,"cancelBtn");
		Scene.play(0.2f);
		say("shown with no caller and cancelled: a popup is shown: "+BasePopupUI.isPopupShow());

		say("== Countdown");
		CountDownShow countDown=Scene.countDown;
		Transform hint=countDown.transform.Find("Hint");
		countDown.Show();
		say("hint at "+hint.position);
		// Plays 2 frames and taps only in the first, while the hint is still sliding in.
		Scene.play(0.1f,true);
		say("tap while it slides in: hint at "+hint.position);
		Scene.play(0.3f);
		say("landed: hint at "+hint.position);
		// While this flag is set the countdown takes no tap, so the hint should not move.
		Global.m_gamePause=true;
		Scene.play(0.1f,true);
		say("tap while paused: hint at "+hint.position);
		Global.m_gamePause=false;
		Scene.play(0.3f,true);
		say("tap: hint at "+hint.position);
		// The numbers are walked in the order Scene built them: 3, 2, 1.
		foreach(GameObject num in countDown.nums){
			say("number "+num.name+" shows: "+num.active);
			// Plays single frames until the number hides itself. If a number never hides, this
			// loop does not end.
			while(num.active){
				Scene.play(Scene.frameTime);
			}
			say("number "+num.name+" faded to alpha "+num.GetComponent<UISprite>().alpha);
		}
		say("countdown hidden, a popup is shown: "+BasePopupUI.isPopupShow());

		say("== Achievements");
		AchievementDlg achievements=Scene.achievements;
		// Status 1 marks achievements 1 and 3 as earned but not claimed.
		LocalDB.saveAchievement("achievement1",1);
		LocalDB.saveAchievement("achievement3",1);
		achievements.Show();
		for(int i=0;i<achievements.items.Count;i++){
			Transform t=achievements.items[i].transform;
			// Scene names each item's button "receiveBtn" followed by the item's index, so item
			// i's button is "receiveBtn"+i.
			say(t.name+": "+label(t,"name")+", "+label(t,"introduction")+", meter "+label(t,"meter")+", "+active(t,"new")+", "+active(t,"receiveBtn"+i));
		}
		say("new achievements: "+achievements.hasNewAchievements()+", gold "+LocalDB.gold);
		// receiveBtn1 is clicked twice to show that a second claim pays nothing, and receiveBtn0
		// belongs to an unearned achievement.
		foreach(string button in new[]{"receiveBtn1","receiveBtn1","receiveBtn0","receiveBtn3"}){
			Scene.click(achievements,button);
			say(button+": gold "+LocalDB.gold);
		}
		say("new achievements: "+achievements.hasNewAchievements());
		Scene.click(achievements,"backBtn");
		say("backBtn: dialog shown: "+achievements.gameObject.active);
		achievements.Show();
		// After a claim the status should read 2, and the item's button should stay hidden when
		// the dialog is shown again.
		say("shown again: "+active(achievements.items[1].transform,"receiveBtn1")+", achievement1 status "+LocalDB.achievementsStatusList[1].status);

		say("== SDK");
		GameObject listener=new GameObject("listener");
		// AddComponent runs UnityListener's Awake at once, so the SDK start-up lines print here.
		// The tests expect the object to be renamed "UnityListener", the name that the stub's
		// UnityPlayer.UnitySendMessage looks up.
		listener.AddComponent<UnityListener>();
		say("the listener is named "+listener.name);
		UnityFacade sdk=UnityFacade.instance();
		sdk.init();
		sdk.showBanner(UnityFacade.BannerPos.Middle_Bottom);
		sdk.hideBanner();
		sdk.showInterstitial();
		sdk.showInterstitial(0.5f);
		sdk.toast("hello");
		sdk.quit();
		// The stub answers billing with payFailed unless GameFacade.testPaid is set.
		sdk.doBilling(3);
		// These SendMessage calls imitate the engine telling the listener about pause, focus and
		// quit.
		listener.SendMessage("OnApplicationPause",true);
		listener.SendMessage("OnApplicationPause",false);
		listener.SendMessage("OnApplicationFocus",true);
		listener.SendMessage("OnApplicationQuit");

		say("== Reward box");
		Transform box=Scene.rewardBox.transform;
		GameBox.initBox(box);
		say("box shown: "+box.gameObject.active+", gold "+LocalDB.gold);
		GameBox.acceptReward(box);
		say("box shown: "+box.gameObject.active+", gold "+LocalDB.gold);
		// A second accept with no wait in between should add no gold.
		GameBox.acceptReward(box);
		say("accepted again at once: gold "+LocalDB.gold);
	}

	// Plays the frames of a slide, printing where the dialog is after each.
	static void slide(Transform dlg,float seconds){
		// The frame count is seconds/frameTime rounded. For example, 0.3f/0.05f can come out a
		// hair under or over 6 in float, and rounding still gives 6 frames.
		for(int i=(int)Math.Round(seconds/Scene.frameTime);i>0;i--){
			Scene.play(Scene.frameTime);
			say("  y "+dlg.localPosition.y);
		}
	}
}
