/*
 * Client-side request wrappers for league actions. Each Submit method sends its IDs to the game
 * URL and stores the callback under the returned GameInstID. The matching OnCallback method hands
 * the decoded response to that callback and then removes it. Each action keeps its own callback
 * dictionary.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Common;
using PriroNex.Model;

/*****************************************************************
 * 本代码由工具生成，任何手动修改将会在下次生成代码时被覆盖！*
 *****************************************************************/

public class LeagueInfoParser
{

	////////////////////////////////////////////////////////
	//GetCurMatchInst(int tribeinstid,int leagueinstid)
	//获取联赛正在进行的比赛
	public static void SubmitGetCurMatchInst(int tribeinstid, int leagueinstid, Action<PriroNex.Model.MatchInst> callback)
	{
		// Both IDs are sent as given under these key names; no client-side check is made on them.
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["leagueinstid"] = leagueinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GetCurMatchInst, OnCallbackGetCurMatchInst, param, true);
		// If a callback is already pending under this ID, this assignment replaces it.
		m_callbackGetCurMatchInst[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGetCurMatchInst(ActionResult result)
	{
		// Responses without a pending callback for their GameInstID are dropped without effect.
		if (m_callbackGetCurMatchInst != null && m_callbackGetCurMatchInst.ContainsKey(result.GameInstID))
		{
			// A false "ret" still invokes the callback, with a null MatchInst, so callers must
			// expect null.
			bool ret = (bool)result["ret"];
			PriroNex.Model.MatchInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.MatchInst>();
			}
			m_callbackGetCurMatchInst[result.GameInstID](rsp_value);
			m_callbackGetCurMatchInst.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.MatchInst>> m_callbackGetCurMatchInst = new Dictionary<int, Action<PriroNex.Model.MatchInst>>();

	////////////////////////////////////////////////////////
	//GetLeagueReward(int tribeinstid,int leagueinstid)
	//获取联赛奖励
	public static void SubmitGetLeagueReward(int tribeinstid, int leagueinstid, Action<Dictionary<int, int>> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["leagueinstid"] = leagueinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GetLeagueReward, OnCallbackGetLeagueReward, param, true);
		m_callbackGetLeagueReward[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGetLeagueReward(ActionResult result)
	{
		if (m_callbackGetLeagueReward != null && m_callbackGetLeagueReward.ContainsKey(result.GameInstID))
		{
			// Here "ret" is the reward dictionary itself, cast and passed on directly rather than
			// checked as a success flag.
			m_callbackGetLeagueReward[result.GameInstID]((Dictionary<int, int>)result["ret"]);
			m_callbackGetLeagueReward.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<Dictionary<int, int>>> m_callbackGetLeagueReward = new Dictionary<int, Action<Dictionary<int, int>>>();

	////////////////////////////////////////////////////////
	//FinishAndStartNextLeague(int tribeinstid,int leagueinstid)
	//结束联赛并更新下一个联赛, 只有联赛的名次更新了才返回LeagueInst
	public static void SubmitFinishAndStartNextLeague(int tribeinstid, int leagueinstid, Action<PriroNex.Model.LeagueInst> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["leagueinstid"] = leagueinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.FinishAndStartNextLeague, OnCallbackFinishAndStartNextLeague, param, true);
		m_callbackFinishAndStartNextLeague[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackFinishAndStartNextLeague(ActionResult result)
	{
		if (m_callbackFinishAndStartNextLeague != null && m_callbackFinishAndStartNextLeague.ContainsKey(result.GameInstID))
		{
			// A false "ret" gives the callback null, so a null LeagueInst is a normal outcome.
			bool ret = (bool)result["ret"];
			PriroNex.Model.LeagueInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.LeagueInst>();
			}
			m_callbackFinishAndStartNextLeague[result.GameInstID](rsp_value);
			// Removal after the call leaves no entry for a handled response.
			m_callbackFinishAndStartNextLeague.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.LeagueInst>> m_callbackFinishAndStartNextLeague = new Dictionary<int, Action<PriroNex.Model.LeagueInst>>();
}
