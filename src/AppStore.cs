/*
 * Connects native in-app purchase calls to the game's payment flow. A success handler remembers
 * the last receipt in a static field so that a repeated receipt is handled once. It then passes
 * the receipt to PayInfoParser.ApplePay with the Sandbox flag and, when a reward map comes back,
 * shows it and requests the tribe again. SendReceiptToServer and SendTestHTTP post a URL-encoded
 * form and read the reply in GetResponseStreamCallback, which can post the stored receipt once
 * more with the sandbox flag set. Cancel and fail handlers report false through
 * CommonLocal.OnPayOrderResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using PriroNex.Model;

public class AppStore : MonoBehaviour {

    /// <summary>
    /// These three entry points are bound to native functions linked into the player under
    /// "__Internal", so the calls only resolve in builds that contain that native code.
    /// </summary>
    [DllImport("__Internal")]
    public static extern bool CanPurchase();

    [DllImport("__Internal")]
    public static extern void BuySomething(string PID);

    [DllImport("__Internal")]
    public static extern void RestoreBuy();

    /// <summary>
    /// Only SendTestHTTP reads these four inspector values, each escaped and sent as one form
    /// field.
    /// </summary>
    public string IapReceipt;
    public string TribeInstID;
    public string AccountID;
    public string ServerID;

    /// <summary>
    /// GoOnSuccess passes this to PayInfoParser.ApplePay; it stays true unless changed in the
    /// inspector or in code.
    /// </summary>
    public bool Sandbox = true;

    /// <summary>
    /// Shared by all instances and by the static HTTP methods. GoOnSuccess compares against it to
    /// skip a repeated receipt, and SendReceiptToServer and the response callback send it as the
    /// receipt. It starts empty, so an empty receipt counts as already seen.
    /// </summary>
    private static string _lastReceipt = string.Empty;

    /// <summary>
    /// Passed to BeginGetResponse as the AsyncState. GetResponseStreamCallback reads only Request
    /// from it and reads the body through a StreamReader.
    /// </summary>
    public class RequestState
    {
        const int BufferSize = 1024;
        public StringBuilder RequestData;
        public byte[] BufferRead;
        public HttpWebRequest Request;
        public Stream ResponseStream;
        public Decoder StreamDecode = Encoding.UTF8.GetDecoder();
        public RequestState()
        {
            BufferRead = new byte[BufferSize];
            RequestData = new StringBuilder(String.Empty);
            Request = null;
            ResponseStream = null;
        }
    }

    /// <summary>
    /// The fixed object name makes this component findable by name, and DontDestroyOnLoad keeps it
    /// alive across scene loads.
    /// </summary>
    private void Awake() {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "AppStore";
        CommonLocal.DebugLog(LogLevel.Log, "AppStore Class Awake");
    }

    /// <summary>
    /// Reports a cancelled purchase with the message "Cancel"; the null check skips the call when
    /// no listener is attached.
    /// </summary>
    private void GoOnCancel() {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOnCancel");
        if (CommonLocal.OnPayOrderResult != null)
            CommonLocal.OnPayOrderResult(false, "Cancel");
    }

    /// <summary>
    /// Deduplicates by exact string match against only the latest receipt. "A" then "A" reaches
    /// ApplePay once, while "A", "B", "A" reaches it three times. The receipt is stored before the
    /// call, so a failed server call still leaves it marked as seen.
    /// </summary>
    private void GoOnSuccess(string receipt) {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOnSuccess.");
        if (_lastReceipt != receipt)
        {
            _lastReceipt = receipt;
            PayInfoParser.ApplePay(receipt, OnServerAppStoreResult, Sandbox);
        }
    }

    /// <summary>
    /// A null map shows nothing and refreshes nothing. Otherwise the rewards are displayed and the
    /// tribe for AccountInfo.TribeInstID is requested again, with the result going to
    /// OnGetTribeInst.
    /// </summary>
    private void OnServerAppStoreResult(Dictionary<int, int> rewards) {
        if (rewards != null)
        {
            UIManger.Instance.ShowGetReward(rewards);
            TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
        }
    }

    private void OnGetTribeInst(TribeInst inst) {

    }

    /// <summary>
    /// Reports failure with an empty message, so listeners can tell it apart from GoOnCancel's
    /// "Cancel".
    /// </summary>
    private void GoOnFail() {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOnFail");
        UIManger.Instance.BeginWarning("AppStore.GoOnFail");
        if (CommonLocal.OnPayOrderResult != null)
            CommonLocal.OnPayOrderResult(false, string.Empty);
    }

    /// <summary>
    /// Only logs and shows a warning; nothing is reported to OnPayOrderResult.
    /// </summary>
    private void GoOnRestore()
    {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOnRestore");
        UIManger.Instance.BeginWarning("AppStore.GoOnRestore");
    }

    private void GoOn()
    {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOn");
        UIManger.Instance.BeginWarning("AppStore.GoOn");
    }

    /// <summary>
    /// Builds the form from _lastReceipt and the AccountInfo IDs, and only the receipt is
    /// URL-escaped. The bool is appended through ToString, so false becomes "IsSandbox=False".
    /// </summary>
    private static void SendReceiptToServer(string receipt, bool sandbox) {
        string postData = "IapReceipt=" + Uri.EscapeDataString(_lastReceipt ?? string.Empty);
        postData += "&TribeInstID=" + AccountInfo.TribeInstID;
        postData += "&AccountID=" + AccountInfo.UserID;
        postData += "&ServerID=0";
        postData += "&IsSandbox=" + sandbox.ToString();
        var encoding = new ASCIIEncoding();
        byte[] Data = encoding.GetBytes(postData);
        // The default endpoint is used only while CommonLocal.Instance.IAPurl is null or empty.
        string ip_addr = "http://pay.game.example/Apple/Pay";
        if (!string.IsNullOrEmpty(CommonLocal.Instance.IAPurl))
            ip_addr = CommonLocal.Instance.IAPurl;
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendReceiptToApple, ip_addr = " + ip_addr + ",\r\n postData = " + (postData.ToString()));
        // A bad URL, a failure while writing the body or a failure starting the response is caught
        // here and only logged.
        try
        {
            Uri url = new Uri(ip_addr);
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = Data.Length;
            // The whole body must be written before BeginGetResponse because ContentLength was set
            // to Data.Length; the using block disposes the stream even if Write throws.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(Data, 0, Data.Length);
                stream.Close();
            }
            RequestState rs = new RequestState();
            rs.Request = request;
            // GetResponseStreamCallback later runs with rs as its state, usually off Unity's main
            // thread.
            IAsyncResult asynchronousResult = request.BeginGetResponse(new AsyncCallback(GetResponseStreamCallback), rs);
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendReceiptToApple,ip_addr = " + ip_addr);
        }
        catch (WebException webEx)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendReceiptToApple, BeginGetResponse WebException = " + webEx.Message);
        }
        catch (Exception ex)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendReceiptToApple, BeginGetResponse Exception = " + ex.Message);
        }

        // Reports true once the send attempt is over; the server's reply is handled separately in
        // GetResponseStreamCallback.
        if (CommonLocal.OnPayOrderResult != null)
            CommonLocal.OnPayOrderResult(true, string.Empty);
    }

    /// <summary>
    /// EndGetResponse raises a WebException for an error status or a failed connection. It is
    /// caught and logged, so such a reply triggers nothing further.
    /// </summary>
    private static void GetResponseStreamCallback(IAsyncResult asynchronousResult) {
        RequestState rs = (RequestState)asynchronousResult.AsyncState;
        HttpWebRequest request = rs.Request;
        try
        {
            // End the get response operation
            using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult))
            {
                // Create the reader for the response
                using (Stream streamResponse = response.GetResponseStream())
                {
                    using (StreamReader streamRead = new StreamReader(streamResponse))
                    {
                        string responseString = streamRead.ReadToEnd();
                        // When the body contains "21007" and a receipt is stored, the stored
                        // receipt is posted again with sandbox true; any other body is only
                        // logged. The resend's reply comes back to this same callback and goes
                        // through the same check.
                        if (responseString.Contains("21007") && !string.IsNullOrEmpty(_lastReceipt))
                        {
                            CommonLocal.DebugLog(LogLevel.Log, "AppStore.GetResponseStreamCallback, IsSandbox = " + responseString);
                            AppStore.SendReceiptToServer(_lastReceipt, true);
                        }
                        else
                            CommonLocal.DebugLog(LogLevel.Log, "AppStore.GetResponseStreamCallback, token = " + responseString);
                    }
                }
            }
        }
        catch (WebException webEx)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.GetResponseStreamCallback, WebException = " + webEx.Message);
        }
        catch (Exception ex)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.GetResponseStreamCallback, Exception = " + ex.Message);
        }
    }

    private void CheckNet() {
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.CheckNet");
        UIManger.Instance.BeginWarning("AppStore.CheckNet");
    }

    /// <summary>
    /// Passes an empty receipt, which GoOnSuccess ignores while _lastReceipt is still empty. After
    /// any real receipt has been stored, the empty string differs from it and goes on to ApplePay.
    /// </summary>
    private void OnClick() {
        GoOnSuccess(string.Empty);
    }
    /// <summary>
    /// Builds the same form as SendReceiptToServer but from the inspector fields, with null treated
    /// as empty, and sends it to a different default endpoint. The body is written outside the try
    /// block, so a connection failure there propagates to the caller.
    /// </summary>
    public void SendTestHTTP(bool sandbox) {
        string postData = "IapReceipt=" + Uri.EscapeDataString(IapReceipt ?? string.Empty);
        postData += "&TribeInstID=" + Uri.EscapeDataString(TribeInstID ?? string.Empty);
        postData += "&AccountID=" + Uri.EscapeDataString(AccountID ?? string.Empty);
        postData += "&ServerID=" + Uri.EscapeDataString(ServerID ?? string.Empty);
        postData += "&IsSandbox=" + sandbox.ToString();
        var encoding = new ASCIIEncoding();
        byte[] Data = encoding.GetBytes(postData);
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.GoOnSuccess, postData=" + (postData.ToString()));
        string ip_addr = "http://ios01.game.example/PayIAP.aspx";
        if (!string.IsNullOrEmpty(CommonLocal.Instance.IAPurl))
            ip_addr = CommonLocal.Instance.IAPurl;
        Uri url = new Uri(ip_addr);
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        request.ContentLength = Data.Length;
        CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendTestHTTP,ip_addr = " + ip_addr);
        Stream stream = request.GetRequestStream();
        stream.Write(Data, 0, Data.Length);
        stream.Close();
        try
        {
            RequestState rs = new RequestState();
            rs.Request = request;
            // The reply goes through GetResponseStreamCallback, so a "21007" reply resends
            // _lastReceipt rather than this method's IapReceipt.
            IAsyncResult asynchronousResult = request.BeginGetResponse(new AsyncCallback(GetResponseStreamCallback), rs);
        }
        catch (WebException webEx)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendTestHTTP, BeginGetResponse WebException = " + webEx.Message);
        }
        catch (Exception ex)
        {
            CommonLocal.DebugLog(LogLevel.Log, "AppStore.SendTestHTTP, BeginGetResponse Exception = " + ex.Message);
        }
    }
}
