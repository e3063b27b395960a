/*
 * Fills one league row from a LeagueData: the name label, the background sprite and a
 * current-league marker. Null data leaves all widgets untouched, and so does a missing widget.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;

public class UILeagueListItem: UIItemBase
{
    public UILabel UILabelCurrent;

    [HideInInspector]
    public LeagueData MyData = null;

    public UILeagueListItem()
    {
    }

    public void Create(UILeagueList owner, LeagueData ldata, bool is_current, string str_bg)
    {
        MyData = ldata;
        if (null != MyData)
        {
            if (null != UILabelName) UILabelName.text = MyData.Name;
            if (null != UISpriteBG) UISpriteBG.spriteName = str_bg;
            if (null != UILabelCurrent) UILabelCurrent.gameObject.SetActive(is_current);
        }
    }
}
