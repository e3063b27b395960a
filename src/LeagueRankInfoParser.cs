/*
 * Requests a league's rank list. SubmitGetLeagueRankList sends both IDs and stores the callback
 * under the request's GameInstID. OnCallbackGetLeagueRankList delivers the result to that callback
 * once and then removes the entry.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Common;
using PriroNex.Model;

/*****************************************************************
 * 本代码由工具生成，任何手动修改将会在下次生成代码时被覆盖！*
 *****************************************************************/

public class LeagueRankInfoParser
{

	////////////////////////////////////////////////////////
	//GetLeagueRankList(int tribeinstid,int leagueinstid)
	//获取联赛排行榜
	public static void SubmitGetLeagueRankList(int tribeinstid, int leagueinstid, Action<PriroNex.Model.LeagueRankInstData> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["leagueinstid"] = leagueinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GetLeagueRankList, OnCallbackGetLeagueRankList, param, true);
		m_callbackGetLeagueRankList[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGetLeagueRankList(ActionResult result)
	{
		if (m_callbackGetLeagueRankList != null && m_callbackGetLeagueRankList.ContainsKey(result.GameInstID))
		{
			// When "ret" is false the callback receives null instead of a LeagueRankInstData.
			bool ret = (bool)result["ret"];
			PriroNex.Model.LeagueRankInstData rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.LeagueRankInstData>();
			}
			m_callbackGetLeagueRankList[result.GameInstID](rsp_value);
			m_callbackGetLeagueRankList.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.LeagueRankInstData>> m_callbackGetLeagueRankList = new Dictionary<int, Action<PriroNex.Model.LeagueRankInstData>>();
}
