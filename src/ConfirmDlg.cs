/*
 * Confirmation popup that slides in from y 1200 to 0 over 0.3 s. While it is open, it disables
 * every BoxCollider under the given parent so that the parent's buttons ignore clicks. Hide slides
 * it back out and calls RemoveSelf only when the tween completes, which restores the colliders and
 * clears the parent.
 */
using UnityEngine;
using IceEngine.Interfaces;
using IceEngine.Patterns;

public class ConfirmDlg : BasePopupUI{
	private GameObject parent;

	public virtual void Show(GameObject parent){
		base.Show();
		this.parent=parent;
		SetParentBtnEnabled(false);
		transform.localPosition=new Vector3(0f,1200f,-1f);
		Go.to(transform,0.3f,new GoTweenConfig()
		      .localPosition(new Vector3(0f,0f,-1f))
		      .setEaseType(GoEaseType.BackOut));
	}

	public override void Hide ()
	{
		Go.to(transform,0.2f,new GoTweenConfig()
		      .localPosition(new Vector3(0f,1200f,-1f))
		      .onComplete(c=>RemoveSelf()));
	}

	public virtual void OnBtnClick(){
		Facade.Instance.SendNotification("playSound","click");
		// Buttons are told apart by the name of the object last hit.
		switch(UICamera.lastHit.collider.gameObject.name){
			case "confirmBtn":
				OnConfirm();
				break;
			case "cancelBtn":
				OnCancel();
				break;
		}
	}

	private void SetParentBtnEnabled(bool value){
		if(parent==null)
			return;
		BoxCollider[] colliders=parent.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider c in colliders){
			c.enabled=value;
		}
	}

	public override void RemoveSelf ()
	{
		base.RemoveSelf ();
		SetParentBtnEnabled(true);
		parent=null;
	}

	protected virtual void OnConfirm(){
	}

	protected virtual void OnCancel(){
		Hide();
	}
}
