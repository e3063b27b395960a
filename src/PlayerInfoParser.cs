/*
 * Wraps three player requests: fetching one player, listing a team's players, and firing a player,
 * which answers with a TeamInst. Each Submit method sends its ActionParam to the game URL and
 * files the callback under the returned GameInstID. The matching handler reads the boolean "ret"
 * and parses the typed reply only when it is true. It then calls back with that object or null and
 * removes the entry.
 */
using PriroNex.Model;
using System.Collections.Generic;

public class PlayerInfoParser
{
	/// <summary>
	/// This field is separate from the same-named fields in ScoutInfoParser and TeamInfoParser, so
	/// the pending IDs never mix across classes.
	/// </summary>
	private static Dictionary<int, System.Action<PlayerInst> > m_callbackGetInst = new Dictionary<int, System.Action<PlayerInst>>();
	
	public static void SubmitGetInst(int teaminstid, int instid, System.Action<PlayerInst> callback)
	{
		ActionParam param = new ActionParam();
		param["teaminstid"] = teaminstid;
		param["instid"] = instid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction action = Net.Instance.Send(12000, OnCallbackGetInst, param, true);
		m_callbackGetInst[action.GameInstID] = callback;
	}
	
	private static void OnCallbackGetInst(ActionResult result)
	{
		if(null != m_callbackGetInst && m_callbackGetInst.ContainsKey(result.GameInstID))
		{
			// A false ret leaves pinst null, so the callback must treat null as failure.
			bool bret = (bool)result["ret"];
			PlayerInst pinst = null;
            if (bret)
            {
                pinst = result.GetValue<PlayerInst>();
            }
			m_callbackGetInst[result.GameInstID](pinst);
			m_callbackGetInst.Remove(result.GameInstID);
		}
	}
	
	private static Dictionary<int, System.Action<PlayerInstData> > m_callbackGetPlayerListByTeam = new Dictionary<int, System.Action<PlayerInstData>>();
	
	/// <summary>
	/// onlyOnPos is forwarded unchanged. The whole reply is parsed as one PlayerInstData object,
	/// not as a list.
	/// </summary>
	public static void SubmitGetPlayerListByTeam(int teaminstid, bool onlyOnPos, System.Action<PlayerInstData> callback)
	{
		ActionParam param = new ActionParam();
		param["teaminstid"] = teaminstid;
		param["onlyOnPos"] = onlyOnPos;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction action = Net.Instance.Send(12001, OnCallbackGetPlayerListByTeam, param, true);
		m_callbackGetPlayerListByTeam[action.GameInstID] = callback;
	}
	
	private static void OnCallbackGetPlayerListByTeam(ActionResult result)
	{
		if(null != m_callbackGetPlayerListByTeam && m_callbackGetPlayerListByTeam.ContainsKey(result.GameInstID))
		{
			bool bret = (bool)result["ret"];
			PlayerInstData pdata = null;
            if (bret)
            {
                pdata = result.GetValue<PlayerInstData>();
            }
			m_callbackGetPlayerListByTeam[result.GameInstID](pdata);
			m_callbackGetPlayerListByTeam.Remove(result.GameInstID);
		}
	}
	
	private static Dictionary<int, System.Action<TeamInst> > m_callbackFirePlayer = new Dictionary<int, System.Action<TeamInst>>();
	
	/// <summary>
	/// payfee is sent as a bool. The callback receives a TeamInst rather than a PlayerInst, or null
	/// when ret is false.
	/// </summary>
	public static void SubmitFirePlayer(int teaminstid, int playerinstid, bool payfee, System.Action<TeamInst> callback)
	{
		ActionParam param = new ActionParam();
		param["teaminstid"] = teaminstid;
		param["playerinstid"] = playerinstid;
		param["payfee"] = payfee;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction action = Net.Instance.Send(12002, OnCallbackFirePlayer, param, true);
		m_callbackFirePlayer[action.GameInstID] = callback;
	}
	
	private static void OnCallbackFirePlayer(ActionResult result)
	{
		if(null != m_callbackFirePlayer && m_callbackFirePlayer.ContainsKey(result.GameInstID))
		{
			bool bret = (bool)result["ret"];
			TeamInst pinst = null;
            if (bret)
            {
                pinst = result.GetValue<TeamInst>();
            }
			// The entry is removed after its one call, so a repeated reply with this GameInstID is
			// ignored.
			m_callbackFirePlayer[result.GameInstID](pinst);
			m_callbackFirePlayer.Remove(result.GameInstID);
		}
	}
}
