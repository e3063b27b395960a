/*
 * Client-side request wrappers for the player listing actions: creating and removing a listing,
 * querying listed players by star range, and transferring a listed player. Each Submit method
 * sends its arguments to the game URL and stores the callback under the returned GameInstID. The
 * matching OnCallback method decodes the response, invokes that callback and removes it. Callbacks
 * for different actions live in separate dictionaries.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Common;
using PriroNex.Model;

/*****************************************************************
 * 本代码由工具生成，任何手动修改将会在下次生成代码时被覆盖！*
 *****************************************************************/

public class ListInfoParser
{

	////////////////////////////////////////////////////////
	//CreateListInst(int teaminstid,int playerinstid,int plus)
	//创建选手列表
	public static void SubmitCreateListInst(int teaminstid, int playerinstid, int plus, Action<PriroNex.Model.ListInst> callback)
	{
		ActionParam param = new ActionParam();
		param["teaminstid"] = teaminstid;
		param["playerinstid"] = playerinstid;
		// "plus" is sent exactly as passed in; the client puts no range on it.
		param["plus"] = plus;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.CreateListInst, OnCallbackCreateListInst, param, true);
		m_callbackCreateListInst[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackCreateListInst(ActionResult result)
	{
		if (m_callbackCreateListInst != null && m_callbackCreateListInst.ContainsKey(result.GameInstID))
		{
			bool ret = (bool)result["ret"];
			PriroNex.Model.ListInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.ListInst>();
			}
			m_callbackCreateListInst[result.GameInstID](rsp_value);
			m_callbackCreateListInst.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.ListInst>> m_callbackCreateListInst = new Dictionary<int, Action<PriroNex.Model.ListInst>>();

	////////////////////////////////////////////////////////
	//RemoveListingInst(int playerinstid)
	//移除选手列表
	public static void SubmitRemoveListInst(int playerinstid, Action<bool> callback)
	{
		ActionParam param = new ActionParam();
		param["playerinstid"] = playerinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		// The action sent is RemoveListingInst, while the method, handler and dictionary use the
		// RemoveListInst name; only this call ties them together.
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.RemoveListingInst, OnCallbackRemoveListInst, param, true);
		m_callbackRemoveListInst[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackRemoveListInst(ActionResult result)
	{
		if (m_callbackRemoveListInst != null && m_callbackRemoveListInst.ContainsKey(result.GameInstID))
		{
			// "ret" is cast to bool and passed straight through, so the callback receives the
			// success flag rather than an object.
			m_callbackRemoveListInst[result.GameInstID]((bool)result["ret"]);
			m_callbackRemoveListInst.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<bool>> m_callbackRemoveListInst = new Dictionary<int, Action<bool>>();

	////////////////////////////////////////////////////////
	//GetListingPlayers(int minstar,int maxstar)
	//获取选手列表
	public static void SubmitGetListingPlayers(int minstar, int maxstar, Action<PriroNex.Model.PlayerInstData> callback)
	{
		ActionParam param = new ActionParam();
		// minstar and maxstar are sent as given; the client does not check that minstar is not
		// above maxstar.
		param["minstar"] = minstar;
		param["maxstar"] = maxstar;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.GetListingPlayers, OnCallbackGetListingPlayers, param, true);
		m_callbackGetListingPlayers[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackGetListingPlayers(ActionResult result)
	{
		if (m_callbackGetListingPlayers != null && m_callbackGetListingPlayers.ContainsKey(result.GameInstID))
		{
			// A false "ret" still calls back, with a null PlayerInstData.
			bool ret = (bool)result["ret"];
			PriroNex.Model.PlayerInstData rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.PlayerInstData>();
			}
			m_callbackGetListingPlayers[result.GameInstID](rsp_value);
			m_callbackGetListingPlayers.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.PlayerInstData>> m_callbackGetListingPlayers = new Dictionary<int, Action<PriroNex.Model.PlayerInstData>>();

	////////////////////////////////////////////////////////
	//TransferPlayerOnListing(int tribeinstid,int teaminstid,int playerinstid)
	//在选手列表上的选手转会到另一个俱乐部
	public static void SubmitTransferPlayerOnListing(int tribeinstid, int teaminstid, int playerinstid, Action<PriroNex.Model.PlayerInst> callback)
	{
		ActionParam param = new ActionParam();
		param["tribeinstid"] = tribeinstid;
		param["teaminstid"] = teaminstid;
		param["playerinstid"] = playerinstid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		// All three IDs go out unchanged; the client does not check whether the player is actually
		// listed.
		GameAction act = Net.Instance.Send((int)ActionTypeEnum.TransferPlayerOnListing, OnCallbackTransferPlayerOnListing, param, true);
		m_callbackTransferPlayerOnListing[act.GameInstID] = callback;
	}
	//返回回调
	static void OnCallbackTransferPlayerOnListing(ActionResult result)
	{
		if (m_callbackTransferPlayerOnListing != null && m_callbackTransferPlayerOnListing.ContainsKey(result.GameInstID))
		{
			bool ret = (bool)result["ret"];
			// On failure the callback gets null rather than a PlayerInst, so callers must check
			// for null.
			PriroNex.Model.PlayerInst rsp_value = null;
			if (ret)
			{
				rsp_value = result.GetValue<PriroNex.Model.PlayerInst>();
			}
			m_callbackTransferPlayerOnListing[result.GameInstID](rsp_value);
			// The entry is removed after the callback, so a later response with the same ID is
			// ignored.
			m_callbackTransferPlayerOnListing.Remove(result.GameInstID);
		}
	}
	//回调缓存
	static Dictionary<int, Action<PriroNex.Model.PlayerInst>> m_callbackTransferPlayerOnListing = new Dictionary<int, Action<PriroNex.Model.PlayerInst>>();
}
