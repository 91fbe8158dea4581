/*
 * Shows a list of achievement rows, each wrapping one scene object in an AchievementItem that
 * copies a LocalDB.achievementsStatusList entry into its labels. Show builds the rows on its first
 * call and afterwards only refreshes them through the active setter. A row whose status is 1 shows
 * a badge and a receive button; claiming it adds that entry's gold to LocalDB.gold and saves
 * status 2 under the entry's name. OnClick routes presses by object name, then re-runs Show so
 * that every row redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using IceEngine.Interfaces;
using IceEngine.Patterns;

public class AchievementDlg : BaseUI{
	public List<GameObject> items;
	private List<AchievementItem> achievementItems=new List<AchievementItem>();

	public override void Show(){
		base.Show();
		// Rows are built once: row i uses entry i's index field as its DB index and i as its slot,
		// so items must not outnumber achievementsStatusList.
		if(achievementItems.Count==0){
			int i=0;
			foreach(GameObject go in items){
				AchievementItem ai=new AchievementItem(go.transform,LocalDB.achievementsStatusList[i].index,i);
				achievementItems.Add(ai);
				ai.active=true;
				i++;
			}
		}else{
			// Assigning active re-reads LocalDB for the row, so this branch is the refresh path.
			foreach(AchievementItem item in achievementItems){
				item.active=true;
			}
		}
	}

	/// <summary>
	/// Before the first Show the row list is empty, so this returns false.
	/// </summary>
	public bool hasNewAchievements(){
		foreach(AchievementItem item in achievementItems){
			if(item.isNewAchievement()){
				return true;
			}
		}
		return false;
	}

	void OnClick(){
		IFacade facade=Facade.Instance;
		facade.SendNotification("playSound","click");
		GameObject go=UICamera.lastHit.collider.gameObject;
		if(go.name.Equals("backBtn")){
			facade.SendNotification("showMain");
			Hide();
		}else{
			// The name receiveBtnN maps to row N, so only the first five rows can be claimed here.
			if(go.name.Equals("receiveBtn0")){
				achievementItems[0].processReceiveClick();
			}else if(go.name.Equals("receiveBtn1")){
				achievementItems[1].processReceiveClick();
			}else if(go.name.Equals("receiveBtn2")){
				achievementItems[2].processReceiveClick();
			}else if(go.name.Equals("receiveBtn3")){
				achievementItems[3].processReceiveClick();
			}else if(go.name.Equals("receiveBtn4")){
				achievementItems[4].processReceiveClick();
			}
			// Runs after every click except back, so all rows are redrawn from LocalDB.
			Show ();
		}
	}
}

class AchievementItem
{
	private Transform m_trans;
	private UILabel _meter;
	private UILabel _name;
	private UILabel _introduction;
	private UISprite _new;
	private Transform _receiveBtn;
	private int _status;
	private int index;

	/// <summary>
	/// Children are found by fixed names, and the button name carries the slot, e.g. slot 2 looks
	/// up "receiveBtn2".
	/// </summary>
	public AchievementItem(Transform item,int indexDB, int index)
	{
		m_trans=item;
		_meter=item.Find("meter").GetComponent<UILabel>();
		_introduction=item.Find("introduction").GetComponent<UILabel>();
		_name=item.Find("name").GetComponent<UILabel>();
		_new=item.Find("new").GetComponent<UISprite>();
		_receiveBtn=item.Find("receiveBtn" + index);
		this.index = index;
		_status=LocalDB.achievementsStatusList[indexDB].status;
	}

	public void Show(){
	}

	public bool active{
		get{
			return m_trans.gameObject.active;
		}
		// Any assignment, true or false, first copies the meter, introduction and name from
		// LocalDB into the labels.
		set{
			meter=LocalDB.achievementsStatusList[index].meter;
			introduction=LocalDB.achievementsStatusList[index].introduction;
			name=LocalDB.achievementsStatusList[index].name;
			m_trans.gameObject.active=value;
			// Status 1 is the only state that shows the badge and the receive button.
			if(LocalDB.achievementsStatusList[index].status == 1)
			{
				_new.gameObject.SetActiveRecursively(true);
				_receiveBtn.gameObject.SetActiveRecursively(true);
			} else
			{
				_new.gameObject.SetActiveRecursively(false);
				_receiveBtn.gameObject.SetActiveRecursively(false);
			}

		}
	}

	public bool isNewAchievement()
	{
		return status == 1;
	}

	public int meter{
		get{
			return LocalDB.achievementsStatusList[index].meter;
		}
		set{
			// The current label text is parsed as an integer, so it must already hold a number.
			if(int.Parse(_meter.text)==value){
				return;
			}
			_meter.text=value.ToString();
		}
	}

	public string introduction{
		get{
			return LocalDB.achievementsStatusList[index].introduction;
		}
		set{
			if(_introduction.text==value){
				return;
			}
			_introduction.text=value;
		}
	}

	public string name{
		get{
			return LocalDB.achievementsStatusList[index].name;
		}
		set{
			if(_name.text==value){
				return;
			}
			_name.text=value;
		}
	}
	public int status{
		get{
			return LocalDB.achievementsStatusList[index].status;
		}
		set{
			if(_status==value){
				return;
			}
			_status=value;
		}
	}

	public void processReceiveClick()
	{
		// A claim goes ahead only from status 1, so clicking again after a claim does nothing.
		if(this.status != 1)
		{
			return;
		}
		this.status = 2;
		LocalDB.gold += LocalDB.achievementsStatusList[index].gold;
		LocalDB.saveAchievement(LocalDB.achievementsStatusList[index].name, 2);
		_receiveBtn.gameObject.SetActiveRecursively(false);
		_new.gameObject.SetActiveRecursively(false);
	}
}
