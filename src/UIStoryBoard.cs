/*
 * Plays a story's dialog lines one click at a time, reports the finished story to the server and
 * shows what it granted. Each OnClickNext in the Start state shows the next line; after the last
 * line the state becomes Finish and the finish request goes out. OnFinishStory closes the view
 * unless an entry adds or removes a player or grants currency. Those cases reach ShowResult,
 * either directly or through the team and player replies, and a click then shows the home screen.
 */
using UnityEngine;
using System.Collections.Generic;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using PriroNex.Control;

public class UIStoryBoard : UIBase
{
    /// <summary>
    /// Clicks act only in Start, where they show lines, and in ShowResult, where they go home. In
    /// Finish and WaitResult they do nothing while replies are pending.
    /// </summary>
    private enum ShowStateEnum
    {
        Start = 0,
        Finish = 1,
        WaitResult = 2,
        ShowResult = 3,
        Close = 4,
    }
    public UILabel UILabelWords;
    public List<UIRewardBase> RewardList;

    private ShowStateEnum m_show_state;
    private StoryData MyData;
    private List<DialogData> DialogList;
    private int m_cur_idx = 0;
    
    protected override void Awake()
    {
        base.Awake();
        // Reward slots stay hidden until a currency result fills them. RewardList must be
        // assigned.
        for(int i=0;i<RewardList.Count;i++)
        {
            RewardList[i].gameObject.SetActive(false);
        }
    }
    public void Create(int storyid)
    {
        MyData = PriroNex.Common.LocalDataManager.Instance.DataBank.StoryDB.GetDataByKey(storyid);
        DialogList = PriroNex.Common.LocalDataManager.Instance.DataBank.GetDialogDataList(storyid);
        m_cur_idx = 0;
        m_show_state = ShowStateEnum.Start;
        // Shows the first line straight away, or submits the finish at once when the story has no
        // lines.
        OnClickNext();
    }
    public void OnClickNext()
    {
        if(m_show_state == ShowStateEnum.ShowResult)
        {
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
        }
        if (m_show_state == ShowStateEnum.Start)
        {
            if (DialogList != null && DialogList.Count > m_cur_idx)
            {
                DialogData data = DialogList[m_cur_idx];
                if (UILabelWords != null)
                {
                    UILabelWords.text = data.Words;
                }
                m_cur_idx++;
            }
            else
            {
                //Set Flag To Server
                m_show_state = ShowStateEnum.Finish;
                TribeInfoParser.SubmitTryFinishStory(MyTribe.ID, MyData.ID, OnFinishStory);
            }
        }
    }
    private void OnFinishStory(Dictionary<int, int> result)
    {
        // Close is the default, kept only if no entry in the result sets another state; a null
        // result closes too.
        m_show_state = ShowStateEnum.Close;
        if (result != null)
        {
            foreach (var item in result)
            {
                // Each key is read as a ProductTypeEnum. When several entries match, the last one
                // visited sets the state here.
                ProductTypeEnum aType = (ProductTypeEnum)item.Key;
                if (aType == ProductTypeEnum.AddPlayer)
                {
                    m_show_state = ShowStateEnum.WaitResult;
                    // Two replies are awaited, and either one moves the state to ShowResult.
                    TeamInfoParser.SubmitGetInst(MyTribe.TeamInstID, OnGetTeamInst);
                    PlayerInfoParser.SubmitGetInst(MyTribe.TeamInstID, item.Value, OnGetPlayerInst);
                }
                else if (aType == ProductTypeEnum.RemovePlayer)
                {
                    m_show_state = ShowStateEnum.WaitResult;
                    TeamInfoParser.SubmitGetInst(MyTribe.TeamInstID, OnGetTeamInst);
                    // The removed player is read from the local cache before it is deleted, so its
                    // name can still be shown.
                    PlayerInst before_pinst = PlayerInfo.Instance.GetInst(MyTribe.TeamInstID, item.Value);
                    if (UILabelWords != null && before_pinst != null)
                    {
                        UILabelWords.text = string.Format(Localization.Get("RemovePlayer"), before_pinst.Name);
                    }
                    if (before_pinst != null)
                    {
                        PlayerInfo.Instance.DelelInst(MyTribe.TeamInstID, before_pinst.ID);
                    }
                }
                else if (aType == ProductTypeEnum.Diamond || aType == ProductTypeEnum.Fans || aType == ProductTypeEnum.Money || aType == ProductTypeEnum.Power)
                {
                    m_show_state = ShowStateEnum.ShowResult;
                    int show_idx = 0;
                    // Every entry of the result, not only this one, fills a slot in turn; extra
                    // entries are dropped and unused slots are hidden. With three slots and two
                    // entries, slots 0 and 1 show and slot 2 hides.
                    foreach (var reward in result)
                    {
                        if (RewardList.Count>show_idx)
                        {
                            RewardList[show_idx].gameObject.SetActive(true);
                            RewardList[show_idx].Create(reward.Key, reward.Value);
                        }
                        show_idx++;
                    }
                    for (int i = show_idx; i < RewardList.Count; i++)
                    {
                        RewardList[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        // The state is still Close here only when no entry had a handled type.
        if (m_show_state == ShowStateEnum.Close)
        {
            CloseUI(true);
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
        }
    }
    private void OnGetPlayerInst(PlayerInst pinst)
    {
        m_show_state = ShowStateEnum.ShowResult;
        if (UILabelWords != null && pinst != null)
        {
            UILabelWords.text = string.Format(Localization.Get("AddPlayer"), pinst.Name);
        }
    }
    private void OnGetTeamInst(TeamInst inst)
    {
        m_show_state = ShowStateEnum.ShowResult;
    }
}
