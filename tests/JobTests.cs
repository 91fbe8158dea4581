/*
 * Runs xUnit facts against the shared Scene, driving dialogs by clicks and by frames, then
 * checking positions, recorded notifications, gold and achievement statuses. Each fact starts from
 * the state that facts before it left in the scene, the in-memory PlayerPrefs and the scripts'
 * statics. For that reason the facts that check gold read it first and compare differences, and
 * flags that a fact changes (enabledBackground, m_gamePause, testPaid) are set back afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the scripts' statics are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class JobTests{
	/// <summary>
	/// True only when every BoxCollider under the caller is enabled, counting hidden ones. An
	/// object with no colliders gives true.
	/// </summary>
	static bool enabled(GameObject caller){
		return caller.GetComponentsInChildren<BoxCollider>().All(c=>c.enabled);
	}

	[Fact]
	public void popupTurnsItsParentAndBackgroundOnAndOff(){
		// Relies on earlier facts having closed their popups.
		Assert.False(BasePopupUI.isPopupShow());
		Scene.freeGold.Show(1);
		Assert.True(BasePopupUI.isPopupShow() && Scene.popups.active && Scene.background.gameObject.active);
		Scene.freeGold.RemoveSelf();
		Assert.False(BasePopupUI.isPopupShow() || Scene.popups.active || Scene.background.gameObject.active);

		// With the background disabled, Popups is still turned on but Background stays off. The
		// flag is restored afterwards so other facts see the backdrop.
		Scene.freeGold.enabledBackground=false;
		Scene.freeGold.Show(1);
		Assert.True(Scene.popups.active && !Scene.background.gameObject.active);
		Scene.freeGold.RemoveSelf();
		Scene.freeGold.enabledBackground=true;
	}

	[Fact]
	public void freeGoldShowsItsGoldUntilYes(){
		Scene.freeGold.Show(300);
		Assert.Equal("300",Scene.freeGold.transform.Find("coinNum").GetComponent<UILabel>().text);
		// shareBtn must leave the popup open; only yesBtn closes it.
		Scene.click(Scene.freeGold,"shareBtn");
		Assert.True(BasePopupUI.isPopupShow());
		Scene.click(Scene.freeGold,"yesBtn");
		Assert.False(BasePopupUI.isPopupShow());
	}

	[Fact]
	public void confirmSlidesInAndCancelSlidesOut(){
		Transform dlg=Scene.confirm.transform;
		Scene.confirm.Show(Scene.shop);
		// Show is expected to place the dialog at y 1200 at once and to turn off the caller's
		// buttons.
		Assert.Equal(1200f,dlg.localPosition.y);
		Assert.False(enabled(Scene.shop));
		// Three frames in, y must lie strictly between the ends. Math.Abs lets the check pass
		// whichever side of zero the slide is on.
		Scene.play(0.15f);
		Assert.InRange(Math.Abs(dlg.localPosition.y),1f,1199f);
		// Six frames in all (0.3 s) land exactly at y 0.
		Scene.play(0.15f);
		Assert.Equal(0f,dlg.localPosition.y);

		// Cleared so that Single sees only the cancel's click sound.
		Scene.notes.Clear();
		Scene.click(Scene.confirm,"cancelBtn");
		Assert.Equal("playSound click",Scene.notes.Single());
		// Two frames into the slide-out the shop's buttons must still be off; they come back only
		// when it ends.
		Scene.play(0.1f);
		Assert.False(enabled(Scene.shop));
		Scene.play(0.1f);
		Assert.Equal(1200f,dlg.localPosition.y);
		Assert.True(enabled(Scene.shop) && !BasePopupUI.isPopupShow());

		Scene.confirm.Show(null);
		Scene.play(0.3f);
		Scene.click(Scene.confirm,"cancelBtn");
		Scene.play(0.2f);
		Assert.False(BasePopupUI.isPopupShow());
	}

	/// <summary>
	/// Scene.click sends OnBtnClick to this subclass because it is a ConfirmDlg.
	/// </summary>
	class BuyConfirm : ConfirmDlg{
		public int confirmed;
		protected override void OnConfirm(){ confirmed++; }
	}

	[Fact]
	public void confirmBtnCallsTheOverriddenOnConfirm(){
		// It gets its own confirmBtn because click searches only under the dialog it is given.
		BuyConfirm dlg=Scene.node("BuyConfirm",Scene.popups).AddComponent<BuyConfirm>();
		Scene.node("confirmBtn",dlg.gameObject).AddComponent<BoxCollider>();
		dlg.Show(null);
		Scene.click(dlg,"confirmBtn");
		Assert.Equal(1,dlg.confirmed);
		// Confirm is expected to leave the dialog open, so RemoveSelf closes it to keep later
		// facts from seeing a popup.
		Assert.True(dlg.gameObject.active);
		dlg.RemoveSelf();
	}

	[Fact]
	public void countdownWaitsForALandedUnpausedTapThenCounts(){
		CountDownShow countDown=Scene.countDown;
		Transform hint=countDown.transform.Find("Hint");
		Scene.notes.Clear();
		countDown.Show();
		Assert.Equal(1500f,hint.position.x);
		// A tap in the first frame, while the hint is still sliding in from x 1500, must be
		// ignored. Another 0.3 s then lets it land.
		Scene.play(0.1f,true);
		Scene.play(0.3f);
		Assert.Equal(new Vector3(0f,100f,-1f),hint.position);
		Global.m_gamePause=true;
		// Six paused frames with a tap in the first one.
		Scene.play(0.3f,true);
		Global.m_gamePause=false;
		// An empty list means the paused tap started nothing, not even the start sound.
		Assert.Empty(Scene.notes);

		// An unpaused tap on the landed hint should send it to x -2000 within 6 frames.
		Scene.play(0.3f,true);
		Assert.Equal(-2000f,hint.position.x);
		Assert.Equal("playSound start",Scene.notes.Single());
		// Each number is expected to be partly faded after 0.7 s (14 frames) and hidden after 0.9
		// s (18 frames).
		foreach(GameObject num in countDown.nums){
			Assert.True(num.active);
			Scene.play(0.7f);
			Assert.InRange(num.GetComponent<UISprite>().alpha,0.01f,0.99f);
			Scene.play(0.2f);
			Assert.False(num.active);
		}
		// startGame carries no body, so Scene records it as just its name.
		Assert.Equal("startGame",Scene.notes.Last());
		Assert.False(countDown.gameObject.active || BasePopupUI.isPopupShow());
	}

	/// <summary>
	/// Reads the child's own active flag, not whether its parents are shown.
	/// </summary>
	static bool shown(int item,string child){
		return Scene.achievements.items[item].transform.Find(child).gameObject.active;
	}

	[Fact]
	public void achievementsShowClaimAndGoBack(){
		AchievementDlg dlg=Scene.achievements;
		LocalDB.saveAchievement("achievement1",1);
		LocalDB.saveAchievement("achievement3",1);
		dlg.Show();
		for(int i=0;i<5;i++){
			Transform item=dlg.items[i].transform;
			AchievementStatus a=LocalDB.achievementsStatusList[i];
			// Each item's three labels must match its status's name, introduction and meter.
			Assert.Equal(new[]{a.name,a.introduction,a.meter.ToString()},new[]{"name","introduction","meter"}.Select(c=>item.Find(c).GetComponent<UILabel>().text));
			// The "new" marker and the receive button are shown together, and only for items 1 and
			// 3.
			Assert.Equal(i==1 || i==3,shown(i,"new") && shown(i,"receiveBtn"+i));
		}
		Assert.True(dlg.hasNewAchievements());

		int gold=LocalDB.gold;
		Scene.notes.Clear();
		Scene.click(dlg,"receiveBtn1");
		Assert.Equal("playSound click",Scene.notes.Single());
		// Item 1 pays (1+1)*50 = 100 gold under LocalDB's formula and moves to status 2.
		Assert.Equal(gold+=100,LocalDB.gold);
		Assert.Equal(2,LocalDB.achievementsStatusList[1].status);
		Assert.False(shown(1,"new") || shown(1,"receiveBtn1"));
		// A second claim of item 1 and a claim of the unearned item 0 must both leave gold
		// unchanged.
		Scene.click(dlg,"receiveBtn1");
		Scene.click(dlg,"receiveBtn0");
		Assert.Equal(gold,LocalDB.gold);
		Scene.click(dlg,"receiveBtn3");
		Assert.False(dlg.hasNewAchievements());

		Scene.notes.Clear();
		Scene.click(dlg,"backBtn");
		// Back sends the click sound, then showMain, in that order.
		Assert.Equal(new[]{"playSound click","showMain"},Scene.notes);
		Assert.False(dlg.gameObject.active);
		dlg.Show();
		// Item 3's claim survives reopening the dialog: its button stays hidden and its status
		// stays 2.
		Assert.False(shown(3,"receiveBtn3"));
		Assert.Equal(2,LocalDB.achievementsStatusList[3].status);
	}

	/// <summary>
	/// Captures everything written to the console while the action runs. The finally block restores
	/// the console even if the action throws. The output is split into non-empty lines, and the
	/// stub SDK logs through Debug.Log, which writes to the console.
	/// </summary>
	static string[] sdk(Action action){
		StringWriter log=new StringWriter();
		TextWriter console=Console.Out;
		Console.SetOut(log);
		try{ action(); }finally{ Console.SetOut(console); }
		return log.ToString().Split(Environment.NewLine,StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void listenerStartsTheSdkAndPassesItsCalls(){
		GameObject listener=new GameObject("listener");
		// Adding the listener runs its Awake, which must log 11 SDK calls ending with OnCreate.
		// The activity name in that call comes from the stub's UnityPlayer.currentActivity.
		string[] started=sdk(()=>listener.AddComponent<UnityListener>());
		Assert.Equal("UnityListener",listener.name);
		Assert.Equal(11,started.Length);
		Assert.Contains("GameFacade.SetRand2InterstitialId YOUR_ADMOB_RAND_INTERSTITIAL_ID",started);
		Assert.Equal("GameFacade.OnCreate UnityPlayerActivity 0.35",started.Last());

		UnityFacade f=UnityFacade.instance();
		// The expected order of SDK lines for these calls. Because testPaid is false, billing
		// answers payFailed through the object named UnityListener, which leads to the "failed"
		// toast. The four lifecycle messages must produce exactly onPause, onResume and
		// destroyAds.
		Assert.Equal(new[]{"GameFacade.showBanner 7","GameFacade.hideBanner","GameFacade.showInterstitial","GameFacade.showInterstitial 0.5",
			"GameFacade.toast hi","GameFacade.showQuitDialog","GameFacade.testDoBilling 3","GameFacade.toast buy 3 failed",
			"GameFacade.onPause","GameFacade.onResume","GameFacade.destroyAds"},sdk(()=>{
			f.init();
			f.showBanner(UnityFacade.BannerPos.Middle_Bottom);
			f.hideBanner();
			f.showInterstitial();
			f.showInterstitial(0.5f);
			f.toast("hi");
			f.quit();
			f.doBilling(3);
			listener.SendMessage("OnApplicationPause",false);
			listener.SendMessage("OnApplicationPause",true);
			listener.SendMessage("OnApplicationFocus",true);
			listener.SendMessage("OnApplicationQuit");
		}));

		// With testPaid set, the reply is paySuccess. The flag is reset so later facts see unpaid
		// billing again.
		com.GameSDK.GameFacade.testPaid=true;
		Assert.Equal("GameFacade.toast buy 3 success",sdk(()=>f.doBilling(3)).Last());
		com.GameSDK.GameFacade.testPaid=false;
	}

	[Fact]
	public void rewardBoxPaysEachRewardAfterItsWait(){
		Transform box=Scene.rewardBox.transform;
		// The first box is expected to show without any wait.
		GameBox.initBox(box);
		Assert.True(box.gameObject.active);
		int gold=LocalDB.gold;
		// The first reward is 100 gold.
		GameBox.acceptReward(box);
		Assert.Equal(gold+=100,LocalDB.gold);
		Assert.False(box.gameObject.active);
		GameBox.acceptReward(box);
		Assert.Equal(gold,LocalDB.gold);

		// Each pair is seconds of wait and expected gold. rewardTime is back-dated by that many
		// seconds to stand for the wait: 60 s pays 200, 120 s pays 300, and 240 s pays 400 twice,
		// so the last reward repeats.
		foreach(int[] r in new[]{new[]{60,200},new[]{120,300},new[]{240,400},new[]{240,400}}){
			LocalDB.rewardTime=DateTime.UtcNow.AddSeconds(-r[0]);
			GameBox.initBox(box);
			Assert.True(box.gameObject.active);
			GameBox.acceptReward(box);
			Assert.Equal(gold+=r[1],LocalDB.gold);
		}
	}
}
