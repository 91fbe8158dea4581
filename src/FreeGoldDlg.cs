/*
 * Popup that writes a gold amount into its coinNum label before showing, and closes at once,
 * without animation, when yesBtn is clicked.
 */
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Interfaces;

public class FreeGoldDlg : BasePopupUI
{
	private UILabel coinNum;

	public void Show(int gold){
		if(coinNum==null){
			coinNum=transform.Find("coinNum").GetComponent<UILabel>();
		}
		coinNum.text=gold.ToString();
		base.Show ();
	}

	public void OnClick(){
		if(UICamera.lastHit.transform.name.Equals("yesBtn")){
			RemoveSelf ();
		}
	}
	
}
