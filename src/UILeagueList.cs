/*
 * Builds one item per league in the local LeagueDB once the tribe's current league is known,
 * marking the item whose name matches that league.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Control;
using PriroNex.Model;
using static PriroNex.Common.LocalData;
using PriroNex.Common;

public class UILeagueList : UIBase 
{
	public GameObject PrefabItem;
	public UIGrid GridRoot;
	public List<string> BgList;

	[HideInInspector]
	public LeagueInst MyInst;
	
	protected override void Start ()
	{
		base.Start ();
        TribeInfoParser.SubmitGetCurLeagueInst(MyTribe.ID, OnGetLeagueInst);
	}

    void OnGetLeagueInst(LeagueInst inst)
    {
        MyInst = inst;
        CreateItems();
    }

	void CreateItems()
	{
		// With no current league, or with no prefab, grid or backgrounds, no items are made.
		if (MyInst != null)
		{
			List<LeagueData> ldata = LocalDataManager.Instance.DataBank.LeagueDB.DataList;
			if (PrefabItem != null && GridRoot != null && BgList.Count > 0)
			{
				for (int i = 0; i < ldata.Count; i++)
				{
					LeagueData ldat = ldata[i];
					GameObject go = CommonLocal.CreateObject(PrefabItem, GridRoot.gameObject);
					UILeagueListItem item = go.GetComponent<UILeagueListItem>();
					// Backgrounds are taken in order and leagues beyond the list reuse the last
					// one, e.g. with three backgrounds, leagues four and five both use the third.
					string bg = BgList.Count > i ? BgList[i] : BgList[BgList.Count - 1];
					item.Create(this, ldat, MyInst.Name.Equals(ldat.Name), bg);
				}
				GridRoot.repositionNow = true;
			}
		}
	}
}
