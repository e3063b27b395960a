/*
 * Handles payment result strings for Alipay. On success, the raw result is sent to PayInfoParser
 * for server validation, with OBuyGoods as the callback. The result is also parsed with
 * JsonUtility into the nested serializable classes, and the amount is reported to
 * DCVirtualCurrency. OBuyGoods shows any granted rewards and then requests the tribe instance
 * again. On failure, two specific result codes still trigger validation, using the stored order id
 * and a false flag. Failures are logged in every case.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Model;

public class PayResult : MonoBehaviour {
    [Serializable]
    public class AlipayResult {
        /// <summary>
        /// The field names must match the JSON keys exactly, because JsonUtility maps fields by
        /// name.
        /// </summary>
        public AlipayResponse alipay_trade_app_pay_response;

        [Serializable]
        public class AlipayResponse {
            public string app_id = string.Empty;
            public string out_trade_no = string.Empty;
            public string total_amount = string.Empty;
        }
    }
    public void ALiPaySuccess(string resultInfo) {
        CommonLocal.DebugLog(LogLevel.Log, "支付成功" + resultInfo);
        PayInfoParser.ValidPayResult(resultInfo, PayTypeEnum.ALiPay, OBuyGoods, true);
        AlipayResult result = JsonUtility.FromJson<AlipayResult>(resultInfo);
        if (result != null) {
            // The amount is parsed with the invariant culture, so "12.99" reads the same under any
            // locale. The int cast then truncates it to 12.
            int money = (int)decimal.Parse(result.alipay_trade_app_pay_response.total_amount, System.Globalization.CultureInfo.InvariantCulture);
            CommonLocal.DebugLog(LogLevel.Log, "AlipayResult total_amount = " + result.alipay_trade_app_pay_response.total_amount);
            CommonLocal.DebugLog(LogLevel.Log, "AlipayResult payamount = " + money);
            DCVirtualCurrency.paymentSuccess(result.alipay_trade_app_pay_response.out_trade_no,
                result.alipay_trade_app_pay_response.app_id, money, "CNY", "Alipay");
        }
        else {
            CommonLocal.DebugLog(LogLevel.Log, "AlipayResult is NULL!!!");
        }
    }

    void OBuyGoods(Dictionary<int, int> rewards) {
        CommonLocal.DebugLog(LogLevel.Log, "支付成功,发放物品个数" + (rewards != null ? rewards.Count : 0));
        // Refreshes the tribe only when at least one reward came back.
        if (rewards != null && rewards.Count > 0) {
            UIManger.Instance.ShowGetReward(rewards);
            TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
        }
    }

    void OnGetTribeInst(TribeInst inst) {

    }

    public void ALiPayFail(string resultInfo) {
        // Only these two codes, and only with a non-empty AccountInfo.OrderId, get server
        // validation. Any other code is just logged.
        if (resultInfo == "8000" || resultInfo == "6004") {
            if (!string.IsNullOrEmpty(AccountInfo.OrderId)) {
                PayInfoParser.ValidPayResult(AccountInfo.OrderId, PayTypeEnum.ALiPay, OBuyGoods, false);
            }
        }
        CommonLocal.DebugLog(LogLevel.Log, "支付失败" + resultInfo);
    }
}
