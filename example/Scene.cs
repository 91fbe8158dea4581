// The scene's part: builds once the objects that the game's scene holds, under the names the
// scripts look up, wires the buttons to their dialogs and plays frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// The static constructor builds the whole hierarchy on the first touch of a Scene member. Every
/// test and Program then share that one scene for the rest of the process.
/// </summary>
public static class Scene{
	/// <summary>
	/// At 0.05 s a frame, play(0.3f) is 6 frames and play(0.1f) is 2.
	/// </summary>
	public const float frameTime=0.05f;
	// Every notification sent, as "name body".
	public static readonly List<string> notes=new List<string>();
	/// <summary>
	/// Static field initializers run in textual order, so root exists before popups is created
	/// under it. Shop and RewardBox have no parent and sit outside UI Root.
	/// </summary>
	public static readonly GameObject root=node("UI Root",null),popups=node("Popups",root),shop=node("Shop",null),rewardBox=node("RewardBox",null);
	public static readonly UISprite background=node<UISprite>("Background",popups);
	public static readonly FreeGoldDlg freeGold=node<FreeGoldDlg>("FreeGoldDlg",popups);
	public static readonly ConfirmDlg confirm=node<ConfirmDlg>("ConfirmDlg",popups);
	public static readonly CountDownShow countDown=node<CountDownShow>("CountDownShow",popups);
	/// <summary>
	/// AchievementDlg has no parent, so hiding Popups does not hide it.
	/// </summary>
	public static readonly AchievementDlg achievements=node<AchievementDlg>("AchievementDlg",null);

	static Scene(){
		// The stub's UIPanel.widgets lists the UIWidgets under UI Root that are active along with
		// all their parents.
		root.AddComponent<UIPanel>();
		node<UILabel>("coinNum",freeGold.gameObject);
		node<BoxCollider>("yesBtn",freeGold.gameObject);
		node<BoxCollider>("shareBtn",freeGold.gameObject);
		node<BoxCollider>("confirmBtn",confirm.gameObject);
		node<BoxCollider>("cancelBtn",confirm.gameObject);
		node<BoxCollider>("buyBtn",shop);
		node<BoxCollider>("backBtn",shop);
		// The tests expect the hint to land at (0, 100, -1) after its slide, starting from this
		// local position.
		node<UISprite>("Hint",countDown.gameObject).transform.localPosition=new Vector3(0f,100f,0f);
		countDown.nums=new List<GameObject>();
		foreach(string n in new[]{"3","2","1"}){
			// The numbers are added in the order 3, 2, 1, which is the order the countdown and its
			// callers walk them.
			countDown.nums.Add(node<UISprite>(n,countDown.gameObject).gameObject);
		}
		node<BoxCollider>("backBtn",achievements.gameObject);
		achievements.items=new List<GameObject>();
		// Five items match the five statuses that LocalDB.loadAchievements creates.
		for(int i=0;i<5;i++){
			GameObject item=node("item"+i,achievements.gameObject);
			node<UILabel>("meter",item).text="0";
			node<UILabel>("introduction",item);
			node<UILabel>("name",item);
			node<UISprite>("new",item);
			// Each button's name carries its item's index, so click can find it by name among all
			// the items.
			node<BoxCollider>("receiveBtn"+i,item);
			achievements.items.Add(item);
		}
		// Hiding happens only after every child is built, because SetActiveRecursively reaches
		// only the children that exist at that moment. Later additions under Popups stay active.
		popups.SetActiveRecursively(false);
		achievements.gameObject.SetActiveRecursively(false);
		// A notification sent with a null body is recorded as "name " and then trimmed. For
		// example, "startGame" is stored rather than "startGame ".
		foreach(string name in new[]{"playSound","showMain","startGame"}){
			Facade.Instance.registerObserver(name,(n,body)=>{
				notes.Add((n+" "+body).Trim());
				Console.WriteLine("  notification: "+notes[notes.Count-1]);
			});
		}
	}

	public static GameObject node(string name,GameObject parent){
		GameObject go=new GameObject(name);
		// With a null parent the object stays at the top level.
		if(parent!=null) go.transform.parent=parent.transform;
		return go;
	}

	static T node<T>(string name,GameObject parent) where T : Component,new(){
		// AddComponent runs the new component's Awake before this returns. Fields the caller sets
		// afterwards, such as nums or items, are not yet set when Awake runs.
		return node(name,parent).AddComponent<T>();
	}

	// A click on the named button under the dialog, which sends the dialog its button message.
	public static void click(Component dlg,string button){
		// The stub's GetComponentsInChildren also returns colliders under hidden objects, and the
		// first name that matches wins. No match gives null.
		Collider c=Array.Find(dlg.gameObject.GetComponentsInChildren<Collider>(),b=>b.name==button);
		// Any ConfirmDlg, subclasses included, gets OnBtnClick; every other dialog gets OnClick.
		UICamera.click(c,dlg.gameObject,dlg is ConfirmDlg ? "OnBtnClick" : "OnClick");
	}

	public static void play(float seconds,bool tap=false){
		// Seconds below half a frame round to 0 frames, so nothing plays.
		for(int i=(int)Math.Round(seconds/frameTime);i>0;i--){
			Engine.frame(frameTime,tap);
			// The tap is cleared after the first frame, so a tap lasts exactly one frame.
			tap=false;
		}
	}
}
