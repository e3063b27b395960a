/*
 * Home screen showing the current league's championship target and the team's rank in it. Awake
 * clears both labels and requests the tribe's current league. That reply sets the target text and
 * requests the rank list, and the rank reply fills the label from the entry whose team id matches
 * MyTeam.
 */
using UnityEngine;
using PriroNex.Model;
using PriroNex.Control;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UIHome : UIBase 
{
	public UILabel UILabelTarget;
	public UILabel UILabelRank;

	[HideInInspector]
	public LeagueInst MyInst;

	protected override void Awake()
	{
        base.Awake();
        if (null != UILabelTarget)
        {
            UILabelTarget.text = string.Empty;
        }
        if (null != UILabelRank)
        {
            UILabelRank.text = string.Empty;
        }
        TribeInfoParser.SubmitGetCurLeagueInst(MyTribe.ID, OnGetLeagueInst);
	}

    void OnGetLeagueInst(LeagueInst inst)
    {
        // A null league leaves both labels empty and requests no rank list.
        if (inst != null)
        {
            MyInst = inst;
            if (null != UILabelTarget)
            {
                UILabelTarget.text = inst.Name + Localization.Get("Champion");
            }
            LeagueRankInfoParser.SubmitGetLeagueRankList(MyTribe.ID, MyInst.ID, OnGetLeagueRankList);
        }
    }

    void OnGetLeagueRankList(LeagueRankInstData lrdata)
    {
        if (lrdata != null && lrdata.DataList != null)
        {
            for (int i = 0; i < lrdata.DataList.Count; i++)
            {
                // The rank label stays empty when the team has no entry in the list.
                if (lrdata.DataList[i].TeamInstID == MyTeam.ID)
                {
                    if (null != UILabelRank)
                    {
                        UILabelRank.text = lrdata.DataList[i].Rank.ToString();
                    }
                    break;
                }
            }
        }
    }

    public void OnClickFormation()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIFormation);
    }

    public void OnClickPlayerList()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIPlayerList);
    }
}
