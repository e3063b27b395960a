/*
 * Sends payment requests to the game server and returns their replies through callbacks keyed by
 * GameInstID. GetALiOrderID requests an order for a shop id. On reply, it stores the server's
 * OrderId in AccountInfo and hands the caller the ALiOrderID string. ApplePay builds a result
 * string and goes through ValidPayResult, which sends the payment result and hands back the
 * reply's "ret" dictionary.
 */
using PriroNex.Model;
using System;
using System.Collections.Generic;

public class PayInfoParser
{
    private static Dictionary<int, System.Action<string>> m_callbackGetALiOrderID = new Dictionary<int, Action<string>>();

    #region 支付宝服务器下单
    public static void GetALiOrderID(int shopID, Action<string> callback)
    {
        ActionParam rparam = new ActionParam();
        rparam["ShopID"] = shopID;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(1005, OnCallbackGetALiOrderID, rparam, true);
        m_callbackGetALiOrderID[action.GameInstID] = callback;
    }

    private static void OnCallbackGetALiOrderID(ActionResult result)
    {
        if (null != m_callbackGetALiOrderID && m_callbackGetALiOrderID.ContainsKey(result.GameInstID))
        {
            //保存orderid
            AccountInfo.OrderId = result["OrderId"].ToString();
            // AccountInfo.OrderId is assigned just before this call, so the callback can already
            // read it. The callback itself receives the separate ALiOrderID field as a string.
            m_callbackGetALiOrderID[result.GameInstID](result["ALiOrderID"].ToString());
            m_callbackGetALiOrderID.Remove(result.GameInstID);
        }
    }
    #endregion



    #region Apple内购支付结果验证
    /// <summary>
    /// Apple内购支付结果验证
    /// </summary>
    /// <param name="IapReceipt">支付成功后Apple返回的支付凭证数据（字符串）</param>
    /// <param name="callback">验证完成的回调函数</param>
    /// <param name="IsSandbox">是否是沙盒内测环境</param>
    public static void ApplePay(string IapReceipt, System.Action<Dictionary<int, int>> callback, bool IsSandbox = false)
    {
        // Builds the ResultInfo text by concatenation, with IapReceipt inserted unchanged between
        // the keys. ValidPayResult's success flag keeps its default of true.
        string json = "{ \"IapReceipt\":" + IapReceipt + ", \"IsSandbox\":" + IsSandbox + " }";
        ValidPayResult(json, PayTypeEnum.ApplePay, callback);
    }
    #endregion

    /// <summary>
    /// ApplePay registers its callbacks here too, because it sends through ValidPayResult.
    /// </summary>
    private static Dictionary<int, System.Action<Dictionary<int, int>>> m_callbackValidPayResult = new Dictionary<int, System.Action<Dictionary<int, int>>>();
    #region 验证各种支付方式的支付结果
    /// <summary>
    /// 验证各种支付方式的支付结果
    /// </summary>
    /// <param name="resultInfo">需要验证的支付结果信息（此参数仅在苹果支付时有用），例如Apple支付，resultInfo的内容为Json格式，如：
    ///                                                    { 
    ///                                                         "IapReceipt"    : "苹果返回的凭据字符串",
    ///                                                         "IsSandbox"     : true         //  是否沙盒环境
    ///                                                     }</param>
    /// <param name="payType">需要验证的支付方式</param>
    /// <param name="callback">验证完成后的回调函数</param>
    /// <param name="success">需要验证的支付结果信息</param>
    public static void ValidPayResult(string resultInfo, PayTypeEnum payType, Action<Dictionary<int, int>> callback, bool success=true)
    {
        ActionParam rparam = new ActionParam();
        rparam["ResultInfo"] = resultInfo;
        // payType is stored as the enum value itself, whereas RankInfoParser casts its enum to int
        // before sending.
        rparam["payType"] = payType;
        rparam["payStatus"] = success;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(1006, OnCallbackValidPayResult, rparam, true);
        m_callbackValidPayResult[action.GameInstID] = callback;
        CommonLocal.DebugLog(LogLevel.Log, "支付成功,通知服务器进行验证。");
    }

    private static void OnCallbackValidPayResult(ActionResult result)
    {
        // This log line is written for every reply, including one with no pending callback.
        CommonLocal.DebugLog(LogLevel.Log, "支付成功,服务器验证完成。");
        if (null != m_callbackValidPayResult && m_callbackValidPayResult.ContainsKey(result.GameInstID))
        {
            CommonLocal.DebugLog(LogLevel.Log, "支付成功,服务器验证完成。开始回调");
            // Here "ret" holds the payload itself, a Dictionary<int, int>, rather than the boolean
            // flag that the other handlers test.
            m_callbackValidPayResult[result.GameInstID]((Dictionary<int, int>)result["ret"]);
            m_callbackValidPayResult.Remove(result.GameInstID);
        }
    }
    #endregion
}
