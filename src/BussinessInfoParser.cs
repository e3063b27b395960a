/*
 * Client-side request wrappers for business actions. Each Submit method packs its arguments into
 * an ActionParam under fixed key names, sends it to the game URL and stores the caller's callback
 * in a static dictionary keyed by the GameInstID of the returned GameAction. When a response
 * arrives, the matching OnCallback method looks that ID up, turns the response into the typed
 * value, and invokes and then discards the stored callback. Every action has its own dictionary,
 * so pending requests of different actions never share an entry.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Common;
using PriroNex.Model;

/*****************************************************************
 * 本代码由工具生成，任何手动修改将会在下次生成代码时被覆盖！*
 *****************************************************************/

public class BussinessInfoParser
{

	////////////////////////////////////////////////////////
	//CreateBussinessInst(int tribeinstid,int protoid)
	//创建商业
	public static void SubmitCreateBussinessInst(int tribeinstid, int protoid, Action<PriroNex.Model.BussinessInst> callback)
	{
		// The key strings are the names sent with the request, so renaming a key changes the
		// request even though the C# parameter names can change freely.
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["protoid"] = protoid;
		// The URL is set before every send, so each request goes to CommonLocal's game URL as it
		// is at the time of the call.
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.CreateBussinessInst, OnCallbackCreateBussinessInst, param, true);
		// The callback is stored under this request's ID; assigning to an ID that is already
		// pending replaces the earlier callback, which then never fires.
		m_callbackCreateBussinessInst[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackCreateBussinessInst(ActionResult result)
	{
		// Only responses whose GameInstID has a pending callback are handled; any other response
		// passes through without effect.
		if (m_callbackCreateBussinessInst != null && m_callbackCreateBussinessInst.ContainsKey(result.GameInstID))
		{
			// "ret" is a success flag here: when it is false the callback still runs, but with
			// null instead of a BussinessInst, so callers must handle null.
			bool ret = (bool)result["ret"];
			PriroNex.Model.BussinessInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.BussinessInst>();
			}
			// Invoking before removing means that once a response is handled its ID no longer
			// matches anything, and finished requests do not pile up in the dictionary.
			m_callbackCreateBussinessInst[result.GameInstID](rsp_value);
			m_callbackCreateBussinessInst.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.BussinessInst>> m_callbackCreateBussinessInst = new Dictionary<int, Action<PriroNex.Model.BussinessInst>>();

	////////////////////////////////////////////////////////
	//GetCurBussiness(int tribeinstid)
	//获取当前进行的商业
	public static void SubmitGetCurBussiness(int tribeinstid, Action<PriroNex.Model.BussinessInst> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GetCurBussiness, OnCallbackGetCurBussiness, param, true);
		m_callbackGetCurBussiness[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGetCurBussiness(ActionResult result)
	{
		if (m_callbackGetCurBussiness != null && m_callbackGetCurBussiness.ContainsKey(result.GameInstID))
		{
			bool ret = (bool)result["ret"];
			PriroNex.Model.BussinessInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.BussinessInst>();
			}
			m_callbackGetCurBussiness[result.GameInstID](rsp_value);
			m_callbackGetCurBussiness.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.BussinessInst>> m_callbackGetCurBussiness = new Dictionary<int, Action<PriroNex.Model.BussinessInst>>();

	////////////////////////////////////////////////////////
	//GoBack(int tribeinstid,int bussinessinstid,bool use_diamond)
	//结束商业
	public static void SubmitGoBack(int tribeinstid, int bussinessinstid, bool use_diamond, Action<PriroNex.Model.BussinessInst> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["bussinessinstid"] = bussinessinstid;
		// use_diamond is passed through unchanged; the client does not decide whether diamonds are
		// spent.
		param["use_diamond"] = use_diamond;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GoBack, OnCallbackGoBack, param, true);
		m_callbackGoBack[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGoBack(ActionResult result)
	{
		if (m_callbackGoBack != null && m_callbackGoBack.ContainsKey(result.GameInstID))
		{
			bool ret = (bool)result["ret"];
			PriroNex.Model.BussinessInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.BussinessInst>();
			}
			m_callbackGoBack[result.GameInstID](rsp_value);
			m_callbackGoBack.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.BussinessInst>> m_callbackGoBack = new Dictionary<int, Action<PriroNex.Model.BussinessInst>>();

	////////////////////////////////////////////////////////
	//FinishBussiness(int tribeinstid,int bussinessinstid)
	//结束商业
	public static void SubmitFinishBussiness(int tribeinstid, int bussinessinstid, Action<Dictionary<int, int>> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["bussinessinstid"] = bussinessinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.FinishBussiness, OnCallbackFinishBussiness, param, true);
		m_callbackFinishBussiness[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackFinishBussiness(ActionResult result)
	{
		if (m_callbackFinishBussiness != null && m_callbackFinishBussiness.ContainsKey(result.GameInstID))
		{
			// This handler has no success flag: "ret" itself is cast to the result dictionary and
			// handed over, so there is no null-on-failure path as in the other three handlers.
			m_callbackFinishBussiness[result.GameInstID]((Dictionary<int, int>)result["ret"]);
			m_callbackFinishBussiness.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<Dictionary<int, int>>> m_callbackFinishBussiness = new Dictionary<int, Action<Dictionary<int, int>>>();
}
