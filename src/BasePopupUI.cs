/*
 * Popup base that, along with itself, activates its parent object and a "Background" object under
 * that parent, and deactivates both on removal. The root panel and the background are cached in
 * statics on first use and shared by every popup. isPopupShow reports whether that root panel
 * holds any widgets.
 */
using UnityEngine;

public abstract class BasePopupUI : BaseUI
{
	public bool enabledBackground=true;

	static UIPanel root=null;
	static GameObject _back=null;
	public override void Show ()
	{
		if(root==null){
			root=transform.root.GetComponent<UIPanel>();
		}
		parentEnabled = true;
		base.Show ();
	}

	public override void RemoveSelf ()
	{
		base.RemoveSelf ();
		parentEnabled = false;
	}

	protected bool parentEnabled {
		get {
			return transform.parent.gameObject.active;
		}
		set {
			GameObject goParent = transform.parent.gameObject;
			if(goParent.active!=value){
				goParent.active=value;
			}
			// The background shows only when this popup has enabledBackground set.
			background.active=value && enabledBackground;
		}
	}

	protected GameObject background
	{
		get {
			if(_back==null){
				_back=transform.parent.Find("Background").gameObject;
			}
			return _back;
		}
	}

	public static bool isPopupShow(){
		if(root==null)
			return false;
		return root.widgets.size>0;
	}
}
