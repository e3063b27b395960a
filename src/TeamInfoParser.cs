/*
 * Requests a single team by instance id. It hands the caller the parsed TeamInst, or null when the
 * reply's "ret" is false, and matches each reply to its callback by GameInstID.
 */
using PriroNex.Model;
using System.Collections.Generic;

public class TeamInfoParser
{
	private static Dictionary<int, System.Action<TeamInst> > m_callbackGetInst = new Dictionary<int, System.Action<TeamInst>>();
	
	public static void SubmitGetInst(int instid, System.Action<TeamInst> callback)
	{
		ActionParam param = new ActionParam();
		param["instid"] = instid;
		NetWriter.SetUrl(CommonLocal.Instance.GameURL);
		GameAction action = Net.Instance.Send(16001, OnCallbackGetInst, param, true);
		// The handler removes this entry after its single call, so each send yields at most one
		// callback.
		m_callbackGetInst[action.GameInstID] = callback;
	}
	
	private static void OnCallbackGetInst(ActionResult result)
	{
		if(null != m_callbackGetInst && m_callbackGetInst.ContainsKey(result.GameInstID))
		{
			bool bret = (bool)result["ret"];
			TeamInst tinst = null;
            if (bret)
            {
                tinst = result.GetValue<TeamInst>();
            }
			m_callbackGetInst[result.GameInstID](tinst);
			m_callbackGetInst.Remove(result.GameInstID);
		}
	}
}
