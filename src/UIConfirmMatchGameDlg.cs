/*
 * Confirmation dialog with three options, each priced from a LeagueData record. Each option closes
 * the dialog through the base confirm path, which raises OnUIConfirmDlgClose with true. It then
 * raises OnUIConfirmMatchGameDlgClose with the option's index: 0, 1 or 2.
 */
using UnityEngine;

using UnityEngine.Events;
using static PriroNex.Common.LocalData;

public class UIConfirmMatchGameDlg : UIConfirmDlg
{
    //点击1，2，3对应的按钮
    public UIButton UIButtonOne;
    public UIButton UIButtonTwo;
    public UIButton UIButtonThree;

    //点击1，2，3对应的价格
    public UILabel UILabelPriceOne;
    public UILabel UILabelPriceTwo;
    public UILabel UILabelPriceThree;
    
    public void Create( string title, string content, LeagueData lgdata )
    {
        Create(title, content);

        if (null != lgdata)
        {
            if ( null != UILabelPriceOne )
            {
                // A price of zero or less shows the localized Free text. Otherwise the amount goes
                // into the localized MoneyNum format; for example, TalkGame1 = 50 fills its
                // placeholder with 50.
                if (lgdata.TalkGame1 > 0)
                {
                    UILabelPriceOne.text = string.Format(Localization.Get("MoneyNum"), lgdata.TalkGame1);
                }
                else
                {
                    UILabelPriceOne.text = Localization.Get("Free");
                }
            }
            if (null != UILabelPriceTwo)
            {
                if (lgdata.TalkGame2 > 0)
                {
                    UILabelPriceTwo.text = string.Format(Localization.Get("MoneyNum"), lgdata.TalkGame2);
                }
                else
                {
                    UILabelPriceTwo.text = Localization.Get("Free");
                }
            }
            if (null != UILabelPriceThree)
            {
                if (lgdata.TalkGame3 > 0)
                {
                    UILabelPriceThree.text = string.Format(Localization.Get("MoneyNum"), lgdata.TalkGame3);
                }
                else
                {
                    UILabelPriceThree.text = Localization.Get("Free");
                }
            }
        }
               

        // The buttons are wired here in code, so they react only after Create has run.
        if( null != UIButtonOne )
        {
            EventDelegate.Add(UIButtonOne.onClick, OnClickButtonOne);
        }
        if (null != UIButtonTwo)
        {
            EventDelegate.Add(UIButtonTwo.onClick, OnClickButtonTwo);
        }
        if (null != UIButtonThree)
        {
            EventDelegate.Add(UIButtonThree.onClick, OnClickButtonThree);
        }
       
    }

    /// <summary>
    /// Cancel does not refuse: it picks the first option and reports confirm with index 0.
    /// </summary>
    public override void OnClickCancel()
    {
        OnClickButtonOne();
    }

    public void OnClickButtonOne()
    {
        // Here base is UIConfirmDlg, so this starts the close and raises OnUIConfirmDlgClose(this,
        // true) before the match event.
        base.OnClickConfirm();
        if (null != OnUIConfirmMatchGameDlgClose)
        {
            OnUIConfirmMatchGameDlgClose(this, true,0);
        }

    }
    public void OnClickButtonTwo()
    {
        base.OnClickConfirm();
        if (null != OnUIConfirmMatchGameDlgClose)
        {
            OnUIConfirmMatchGameDlgClose(this, true,1);
        }

    }
    public void OnClickButtonThree()
    {
        base.OnClickConfirm();
        if (null != OnUIConfirmMatchGameDlgClose)
        {
            OnUIConfirmMatchGameDlgClose(this, true,2);
        }

    }
}
