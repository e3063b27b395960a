/*
 * Fills a team card with the team's name, grade, a grade badge sprite and four attribute values. A
 * team can be given directly or by ID; by ID, the cached team is used, or it is requested from the
 * server and shown when the reply arrives. Each display pass also requests any of the team's
 * players that are not yet cached.
 */
using System.Collections.Generic;
using UnityEngine;

using PriroNex.Model;
using PriroNex.Common;
using PriroNex.Control;
using static PriroNex.Common.LocalData;

public class UITeamItem : UIItemBase
{
    [HideInInspector]
    public TeamInst MyInst;

    public UILabel UILabelIntellegence = null;
    public UILabel UILabelReactionSpeed = null;
    public UILabel UILabelDevelop = null;
    public UILabel UILabelTeamConscious = null;

    public UISprite UISpriteBattle = null;

    public void Create(TeamInst inst)
    {
        MyInst = inst;
        UpdateStatus();
    }

    public void Create(UIBase owner, int teaminstid)
    {
        MyOwner = owner;

        int tribeID = teaminstid == owner.MyTeam.ID ? owner.MyTeam.TribeInstID : 0;

        // A cached team is drawn at once; otherwise it is drawn when the server reply reaches
        // OnGetTeamInst.
        TeamInst inst = TeamInfo.Instance.GetInst(teaminstid);
        if (inst == null)
        {
            TeamInfoParser.SubmitGetInst(teaminstid, OnGetTeamInst);
        }
        else
        {
            Create(inst);
        }
    }

    void OnGetTeamInst(TeamInst inst)
    {
        Create(inst);
    }

    void UpdateStatus()
    {
        // A null team leaves every label as it was.
        if (MyInst != null)
        {
            if (null != UILabelName)
            {
                UILabelName.text = MyInst.Name;
            }

            if(null != UILabelGrade)
            {
                UILabelGrade.text = MyInst.Grade.ToString();
            }

            if (null != UISpriteBattle)
            {
                string spName = string.Empty;
                // Grades 1 to 7 each select one badge sprite name; any other grade sets an empty
                // sprite name.
                switch (MyInst.Grade)
                {
                    case 1:
                        spName = "zm_f";
                        break;
                    case 2:
                        spName = "zm_e";
                        break;
                    case 3:
                        spName = "zm_d";
                        break;
                    case 4:
                        spName = "zm_c";
                        break;
                    case 5:
                        spName = "zm_b";
                        break;
                    case 6:
                        spName = "zm_a";
                        break;
                    case 7:
                        spName = "zm_s";
                        break;
                    default:
                        break;
                }
                UISpriteBattle.spriteName = spName;
            }

            // Missing players are only requested; this pass does not wait for them.
            for (int i = 0; i < MyInst.PlayerList.Count; i++)
            {
                int pid = MyInst.PlayerList[i];
                PlayerInst inst = PlayerInfo.Instance.GetInst(MyInst.ID, pid);
                if(null == inst)
                {
                    PlayerInfoParser.SubmitGetInst(MyInst.ID, pid, OnGetPlayerInst);
                }
            }

            // Only keys 0 to 3 are shown, each in its own label in the order intelligence,
            // reaction speed, develop and team conscious. Other keys are ignored, and a missing
            // key leaves its label untouched.
            Dictionary<int, int> attribs = TeamInfo.Instance.GetTeamAttribs(MyInst.ID, 1);
            foreach (KeyValuePair<int, int> item in attribs)
            {
                if (item.Key == 0)
                {
                    if (null != UILabelIntellegence)
                    {
                        UILabelIntellegence.text = item.Value.ToString();
                    }
                }
                else if (item.Key == 1)
                {
                    if (null != UILabelReactionSpeed)
                    {
                        UILabelReactionSpeed.text = item.Value.ToString();
                    }
                }
                else if (item.Key == 2)
                {
                    if (null != UILabelDevelop)
                    {
                        UILabelDevelop.text = item.Value.ToString();
                    }
                }
                else if (item.Key == 3)
                {
                    if (null != UILabelTeamConscious)
                    {
                        UILabelTeamConscious.text = item.Value.ToString();
                    }
                }
            }

        }
    }

    void OnGetPlayerInst(PlayerInst inst)
    {
        
    }
}
