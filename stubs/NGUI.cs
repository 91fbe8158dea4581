// Stand-in for the NGUI kit: the widgets, panel and camera members that src/ calls, plus the
// host's click (UICamera.click), which does what NGUI's button message does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour{
}

public class UILabel : UIWidget{
	public string text="";
}

public class UISprite : UIWidget{
	public float alpha{ get; set; }=1f;
}

public class BetterList<T> : List<T>{
	public int size{ get{ return Count; } }
}

public class UIPanel : MonoBehaviour{
	// The widgets under this panel that are active with all their parents.
	public BetterList<UIWidget> widgets{
		get{
			BetterList<UIWidget> list=new BetterList<UIWidget>();
			list.AddRange(gameObject.GetComponentsInChildren<UIWidget>().Where(w=>w.gameObject.activeInHierarchy));
			return list;
		}
	}
}

public class UICamera : MonoBehaviour{
	public static RaycastHit lastHit;

	// The host's click on a button: sends its target the button's message.
	public static void click(Collider button,GameObject target,string message){
		lastHit=new RaycastHit{ collider=button };
		target.SendMessage(message);
	}
}
