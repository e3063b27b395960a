/*
 * Confirmation popup that fills in its title, content and button labels and reports the choice
 * through OnUIConfirmDlgClose. The Create overloads chain down to the four-string version, adding
 * localized default button texts, a win or lose background, or one label per product amount.
 * Confirm, cancel and close each start the animated close and then call the callback, with true
 * only for confirm.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using static PriroNex.Common.LocalData;

public class UIConfirmDlg : UIBase
{
    public UITexture TextureBg;	//pop背景图片
    public UILabel UILabelTitle;
    public UILabel UILabelContent;
    public UILabel UILabelConfirm;
    public UILabel UILabelCancel;

    public UIGrid UIGridProducts;
    public UIGrid UIGridPrices;
    /// <summary>
    /// Fixed pool of labels for product amounts; Awake hides all of them, and Create shows one for
    /// each product it places.
    /// </summary>
    public List<UILabel> UIProductGoodsList;

    public Dictionary<int, int> MyProducts;
    public Dictionary<int, int> MyPrices;

    public string BgStrMatchWin;
    public string BgStrMatchLose;

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < UIProductGoodsList.Count; ++i)
        {
            UIProductGoodsList[i].gameObject.SetActive(false);
        }
    }

    public void Create( string title, string content, Dictionary<int,int> products, Dictionary<int,int> prices )
    {
        Create(title, content);
        MyProducts = products;
        MyPrices = prices;
        int index = 0;
        // Products fill the labels in dictionary enumeration order, and any beyond the label count
        // are skipped. Example: three products and two labels show only the first two amounts.
        foreach (KeyValuePair<int, int> kp in products)
        {
            if ( UIProductGoodsList.Count > index )
            {
                UIProductGoodsList[index].text = kp.Value.ToString();
                UIProductGoodsList[index].gameObject.SetActive(true);
                index++;
            }
        }
        if (null != UIGridProducts)
        {
            UIGridProducts.repositionNow = true;
        }
        if (null != UIGridPrices)
        {
            UIGridPrices.repositionNow = true;
        }
    }

    public delegate void DgtOnUIConfirmDlgClose(UIConfirmDlg ui, bool confirm);
    public delegate void DgtOnUIConfirmMatchGameDlgClose(UIConfirmMatchGameDlg ui, bool confirm,int type);
    public DgtOnUIConfirmDlgClose OnUIConfirmDlgClose;	//pop关闭事件
    public DgtOnUIConfirmMatchGameDlgClose OnUIConfirmMatchGameDlgClose;

    public void Create(string title, string content)
    {
        Create(title, content, Localization.Get("Confirm"), Localization.Get("Cancel") );
    }

    public void Create(string title, string content,bool match_result )
    {
        Create(title, content);

        //背景
        if (null != TextureBg)
        {
            string ImageName = match_result ? BgStrMatchWin : BgStrMatchLose;

            // Loads BG/BGDlg/ plus the chosen name from Resources; if no texture is found, the
            // current background stays.
            var bg = (Texture)Resources.Load( "BG/BGDlg/" + ImageName) ;
            if (null != bg)
            {
                TextureBg.mainTexture = bg;
            }
        }
    }

    public void Create(string title, string content, string confirm_str, string cancel_str )
    {
        if (null != UILabelTitle)
        {
            UILabelTitle.text = title;
        }
        if (null != UILabelContent)
        {
            UILabelContent.text = content;
        }
        if (null != UILabelConfirm)
        {
            UILabelConfirm.text = confirm_str;
        }
        if (null != UILabelCancel)
        {
            UILabelCancel.text = cancel_str;
        }
    }


    // 中间按钮事件
    public virtual void OnClickConfirm()
    {
        // WaitToClose only starts the close animation, so the callback runs while the dialog still
        // exists.
        WaitToClose(true);
        if (null != OnUIConfirmDlgClose)
        {
            OnUIConfirmDlgClose(this, true);
        }

    }
    public virtual void OnClickCancel()
    {
       
        WaitToClose(true);

        if (null != OnUIConfirmDlgClose)
        {
            OnUIConfirmDlgClose(this, false);
        }
    }
    /// <summary>
    /// Closing with the close button is reported as a refusal.
    /// </summary>
    public override void OnClickClose()
    {
        base.OnClickClose();
        if (null != OnUIConfirmDlgClose)
        {
            OnUIConfirmDlgClose(this, false);
        }
    }

}
