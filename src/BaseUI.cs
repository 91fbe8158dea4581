/*
 * Base for screens: Show activates the object tree and the component, while Hide and RemoveSelf
 * deactivate both; subclasses extend these steps.
 */
using UnityEngine;

public abstract class BaseUI : MonoBehaviour{
	public virtual void Show (){
		selfEnabled = true;
	}
	public virtual void Hide (){
		RemoveSelf(); 
	}
	public virtual void RemoveSelf(){
		selfEnabled=false;
	}

	protected virtual bool selfEnabled {
		get {
			return gameObject.active && enabled;
		}
		set {
			gameObject.SetActiveRecursively(value);
			if(enabled!=value){
				enabled = value;
			}
		}
	}
}
