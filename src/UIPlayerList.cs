/*
 * Lists the team's players as items in a grid, keyed by player id. UpdatePlayerList destroys any
 * existing items, then builds one item for each id in MyTeam.PlayerList. Players found in the
 * PlayerInfo cache appear at once; the rest appear after a server request, as each reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Model;
using PriroNex.Control;
using PriroNex.Common;

public class UIPlayerList : UIBase 
{
	public GameObject PrefabPlayerItem;
	public UIGrid GridRoot;
	
	private Dictionary<int, UIPlayerItem> m_items = new Dictionary<int, UIPlayerItem>();

	protected override void Start ()
	{
		base.Start ();
		UpdatePlayerList();
	}

	public void UpdatePlayerList()
	{
		// destroy all
		foreach (KeyValuePair<int, UIPlayerItem> pair in m_items)
		{
			Destroy(pair.Value.gameObject);
		}
		m_items.Clear();

		for (int i = 0; i < MyTeam.PlayerList.Count; i++)
		{
			int currpid = MyTeam.PlayerList[i];
			PlayerInst pinst = PlayerInfo.Instance.GetInst(MyTeam.ID, currpid);
			if (pinst == null)
			{
				PlayerInfoParser.SubmitGetInst(MyTeam.ID, currpid, OnGetPlayerInst);
			}
			else
			{
				OnGetPlayerInst(pinst);
			}
		}
	}
	
	void OnGetPlayerInst(PlayerInst pinst)
	{
		CreatePlayerItem(pinst);
	}
	
	UIPlayerItem CreatePlayerItem(PlayerInst inst)
	{
		UIPlayerItem ret = null;
		// An id already in m_items is skipped, so a late reply for a player who already has an
		// item adds no duplicate; the grid is repositioned after each new item.
		if (PrefabPlayerItem != null && GridRoot != null && !m_items.ContainsKey(inst.ID))
		{
			GameObject go = CommonLocal.CreateObject(PrefabPlayerItem, GridRoot.gameObject);
			ret = go.GetComponent<UIPlayerItem>();
			ret.Create(this, inst);
			m_items[inst.ID] = ret;
			
			GridRoot.repositionNow = true;
		}
		return ret;
	}

    public void OnClickFormation()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIFormation);
    }
}
