/*
 * Pre-game popup: a hint slides in, a click starts a countdown, each number in nums is shown in
 * turn, and after the last one the popup hides and sends startGame. The component stays disabled
 * until the hint finishes arriving, so Update ignores clicks before then.
 */
using UnityEngine;
using System.Collections.Generic;
using IceEngine.Patterns;

public class CountDownShow : BasePopupUI
{	
	public List<GameObject> nums;
	private bool startCountDown=false;
	static bool isSavedOriginalPos=false;
	static Vector3 hintOriginalPos;

	public override void Show ()
	{
		base.Show ();

		enabled=false;

		hint=transform.Find("Hint");
		// The hint's first position is stored once in a static, so later shows slide it back to
		// the same place.
		if(!isSavedOriginalPos){
			isSavedOriginalPos=true;
			hintOriginalPos=hint.position;
		}
		hint.position=new Vector3(1500f,hintOriginalPos.y,0f);
		Go.to(hint,0.4f,new GoTweenConfig().position(hintOriginalPos)
			.setEaseType(GoEaseType.BackOut)
		    .onComplete(c=>{
				enabled=true;
				Vector3 pos=hint.position;
				--pos.z;
				hint.position=pos;
			}));

		foreach(GameObject go in nums){
			go.SetActiveRecursively(false);
		}
	}

	public override void Hide ()
	{
		base.Hide ();
		Facade.Instance.SendNotification("startGame");
		startCountDown=false;
	}

	Transform hint;
	void Update(){
		// Keeps the parent active for as long as the component runs.
		if(!parentEnabled){
			parentEnabled=true;
		}
		if(!Global.m_gamePause && !startCountDown){
			if(Input.GetMouseButtonDown(0)){
				StartCountDown();
			}
		}
	}

	private void StartCountDown()
	{
		startCountDown=true;

		Go.to(hint, 0.3f, new GoTweenConfig ().position (new Vector3(-2000f, hint.position.y, 0f)).setEaseType (GoEaseType.BackIn)
		      						.onComplete(c=> {
			ShowNum (0);
			Facade.Instance.SendNotification ("playSound", "start");
		}));
	}

	/// <summary>
	/// The first tween targets the position the number already has, so each number holds for 0.6 s
	/// and then fades over 0.3 s; with three numbers the count takes 2.7 s.
	/// </summary>
	void ShowNum(int idx){
		nums[idx].SetActiveRecursively(true);
		Transform trans=nums[idx].transform;
		Vector3 pos=trans.position;
		UISprite sp=trans.GetComponent<UISprite>();

		sp.alpha=1f;
		Go.to(trans,0.6f,new GoTweenConfig().position(pos)
		      .setEaseType(GoEaseType.BounceOut)
		      .onComplete(c=>{
				Go.to(sp,0.3f,new GoTweenConfig().floatProp("alpha",0f)
				      .onComplete(cc=>{
						trans.gameObject.SetActiveRecursively(false);
						if(++idx<nums.Count)
							ShowNum(idx);
						else
							Hide();
					}));
			}));
	}
}
