/*
 * One shop entry: it shows a goods record's product and price and, on click, checks the price type
 * before buying. Diamond and money prices are checked against the player's tribe balance, with a
 * not-enough notice when the balance is short. A real-money price starts the App Store or Alipay
 * flow on those devices and counts as bought directly in the editor. A buy goes to the server
 * under the OnClickBuy submit lock, and the reply releases the lock and shows the rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using static PriroNex.Common.LocalData;
using PriroNex.Common;
using UnityEngine.Events;

public class UIGoodsItem : UIItemBase
{
    public UIRewardBase ProductItem;
    public UIRewardBase PriceItem;

    private UIBuyGoods MyBuyGoods;
    private GoodsData MyData;

    public void Create(UIBuyGoods ui, GoodsData gdata)
    {
        MyBuyGoods = ui;
        MyData = gdata;

        if (null != ProductItem)
        {
            ProductItem.Create(MyData.Type, MyData.Count);
        }
       
        if (null != PriceItem)
        {
            PriceItem.Create(MyData.PriceType, MyData.Price);
        }
    }

    // 购买道具
    public void OnClickBuy()
    {
        CommonLocal.DebugLog(LogLevel.Log, "点击购物:");

        // Only the diamond, money and editor paths set do_buy; the device payment paths start
        // their own flow and leave it false.
        bool do_buy = false;
        if (MyData.MyPriceType == ProductTypeEnum.Diamond)
        {
            CommonLocal.DebugLog(LogLevel.Log, "LocalData.ProductTypeEnum.Diamond");
            if (MyTribe.Diamond >= MyData.Price)
            {
                do_buy = true;
            }
            else
            {
                // For diamonds, the second argument tells whether the current main window is the
                // match screen.
                UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Diamond, UIManger.Instance.CurMainUI is UIMatchMain);
            }
        }
        else if (MyData.MyPriceType == ProductTypeEnum.Money)
        {
            CommonLocal.DebugLog(LogLevel.Log,"LocalData.ProductTypeEnum.Money");
            if (MyTribe.Money >= MyData.Price)
            {
                do_buy = true;
            }
            else
            {
                UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money, false);
            }
        }
        else if (MyData.MyPriceType == ProductTypeEnum.RMB)
        {
            CommonLocal.DebugLog(LogLevel.Log, " LocalData.ProductTypeEnum.RMB");
            if ( Application.platform == RuntimePlatform.WindowsEditor
				|| Application.platform == RuntimePlatform.OSXEditor)
            {
                do_buy = true;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CommonLocal.DebugLog(LogLevel.Log, "OnClickBuy.AppStore, ID=" + MyData.ID);
                // Taking the lock shows the loading popup. On this path the lock ends when
                // OnUpdateSecond expires it, unless FinishSubmit is called first.
                if (TryDoSubmit("OnClickBuy"))
                {
                    AppStore.BuySomething(MyData.ID.ToString());
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                CommonLocal.DebugLog(LogLevel.Log,"向服务器请求支付宝订单，商品ID:" + MyData.ID);

                if (TryDoSubmit("OnClickBuy"))
                {
                    AliPay(MyData.ID);
                }
            }
        }

        // TryDoSubmit is checked last, so an OnClickBuy lock that is still held blocks a second
        // request.
        if (do_buy && TryDoSubmit("OnClickBuy"))
        {
            TribeInfoParser.SubmitBuyGoods(MyTribe.ID, MyData.ID, OnBuyGoods);
            DCEvent.onEvent("购买商品",MyData.Name);
        }
    }
    void AliPay(int shopId)
    {

        PayInfoParser.GetALiOrderID(shopId,ALiPayCallBack);
        
    }

    /// <summary>
    /// Releases the OnClickBuy lock, then passes the order ID to the current Android activity's
    /// ALiPay method through JNI. The Java proxies are disposed right after the call.
    /// </summary>
    void ALiPayCallBack(string ALiPayOrderId)
    {
        FinishSubmit("OnClickBuy");

        Debug.Log("订单号:" + ALiPayOrderId);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ALiPay", ALiPayOrderId);
        jo.Dispose();
        jc.Dispose();
        CommonLocal.DebugLog(LogLevel.Log, "调用ALiPay结束");
    }

    /// <summary>
    /// A null or empty reward map still releases the lock but shows nothing.
    /// </summary>
    private void OnBuyGoods(Dictionary<int, int> rewards)
    {
        FinishSubmit("OnClickBuy");
        if (null != rewards && rewards.Count > 0)
        {
            UIManger.Instance.ShowGetReward(rewards);
        }
    }
}
