/*
 * Shows the end-of-league result for the player's team. It finds the league through the id the
 * board stored on the tribe, then fills the rank, prize money, next league and a tip, and logs the
 * rank as an event. Claiming the reward submits a request and closes the screen when it returns.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public class UILeagueReward : UIBase {

	public UILabel UILabelName;
	public UILabel UILabelRank;
	public UILabel UILabelMoney;
	public UILabel UILabelNextLeague;
	public UILabel UILabelTips;
	
	private LeagueInst					MyInst = null;
	private LeagueData					MyData = null;
	
	protected override void Start()
	{
		base.Start();
		
		MyInst = LeagueInfo.Instance.GetInst(MyTribe.ID, MyTribe.LeagueInstID);
		MyData = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(MyInst.Grade);
		
		// lostAll stays true only if no listed team ranks below ours, meaning we are last.
		bool lostAll = true;
		LeagueRankInst myRank = LeagueRankInfo.Instance.GetInst(MyInst.ID, MyTribe.TeamInstID);
		List<LeagueRankInst> rankList = LeagueRankInfo.Instance.GetRankListByLeague(MyInst);
		for (int i=0; i<rankList.Count; ++i)
		{
			LeagueRankInst rank = rankList[i];
			if (rank.Rank > myRank.Rank)
			{
				lostAll = false;
				break;
			}
		}
		
		int money = 0;
		// Rank is one-based, so rank 1 takes TopMoneyList[0]. A rank past the end of the list
		// earns 0.
		if (MyData != null && MyData.TopMoneyList.Count > (myRank.Rank-1))
		{
			money = MyData.TopMoneyList[myRank.Rank-1];
		}
		
		if (UILabelName != null)
		{
			UILabelName.text = MyInst.Name;
		}
		if (UILabelRank != null)
		{
			UILabelRank.text = myRank.Rank.ToString();
		}
		if (UILabelMoney != null)
		{
			UILabelMoney.text = CommonLocal.GetCurrencyString(money);
		}
		if (UILabelNextLeague != null)
		{
			int nextLeague = MyInst.Grade;
			// Grades stay within 1 to 10. First place moves up one unless already at 10, and last
			// place moves down one unless at 1; e.g. first in grade 4 shows grade 5's name.
			if (myRank.Rank == 1 && nextLeague < 10)
			{
				++nextLeague;
			}
			else if (lostAll && nextLeague > 1)
			{
				--nextLeague;
			}
			LeagueData data = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(nextLeague);
			UILabelNextLeague.text = data.Name;
		}
		if (UILabelTips != null)
		{
			int league = MyInst.Grade;
			string tips = Localization.Get("MidRank");
			// First place is checked before last place. Ranks 2–3 then get the top-three tip,
			// ranks above 5 the bottom-three tip, and ranks 4 and 5 keep the mid-rank tip.
			if (myRank.Rank == 1)
			{
				if (league < 10)
				{
					tips = Localization.Get("Top1AndUpgrade");
				}
				else
				{
					tips = Localization.Get("Top1NoUpgrade");

				}
			}
			else if (lostAll)
			{
				if (league > 1)
				{
					tips = Localization.Get("BottomAndDowngrade");
				}
				else
				{
					tips = Localization.Get("BottomLeague");
				}
			}
			else if (myRank.Rank < 4)
			{
				tips = Localization.Get("Top3League");
			}
			else if (myRank.Rank > 5)
			{
				tips = Localization.Get("Bottom3League");
			}
			UILabelTips.text = tips;
		}

		DCEvent.onEvent(MyData.ID + "[" + MyData.Name + "]结果", myRank.Rank.ToString());
	}

	public void OnClickGetReward()
	{
		if (TryDoSubmit("OnClickGetReward"))
		{
			LeagueInfoParser.SubmitGetLeagueReward(MyTribe.ID, MyInst.ID, OnGetLeaugeRewards);
		}
	}
	
	private void OnGetLeaugeRewards(Dictionary<int, int> rewards)
	{
		// The returned rewards aren't read; the screen just closes.
		CloseUI(true);
	}
}
