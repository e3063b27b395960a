/*
 * Builds signed GET requests to the login server and hands the response body to a callback.
 * RequestAccountServer joins the handler name and the URL-encoded parameters into a query string,
 * signs it with MD5 and reads the reply synchronously. GetResponseStreamCallback instead reads a
 * reply using the request and callback carried in a RequestState. LoginResult is a serializable
 * token and user-id pair.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;


/// <summary>
/// Abstract base that only forwards the action id to GameAction.
/// </summary>
public abstract class BaseAction : GameAction
{
    protected BaseAction(int actionId) : base(actionId)
    {

    }

}

/*
 * 提供登录服务器请求
 */
public class ActionCommon
{
    public ActionCommon()
    {
    }

    /// <summary>
    /// Blocks the calling thread until the whole response has been read, then runs the callback on
    /// that same thread. Exceptions from GetResponse or from the read are not caught here.
    /// </summary>
    public static void RequestAccountServer(HandlerEnum handler, ActionParam aparams, Action<string> callback)
    {
        string url = CommonLocal.Instance.LoginURL;
        // Sets the key on NetWriter before the signature below is built from GetMd5Key.
        NetWriter.SetMd5Key("YOUR_SIGN_KEY");
        string result = "Handler=" + handler.ToString();
        foreach (var pair in aparams.ToArray())
        {
            // Values are URL-encoded, so '&', '=' or spaces in a value stay part of that value.
            result += "&" + pair.Key + "=" + Uri.EscapeDataString(pair.Value.ToString());
        }
        // The signature is the MD5 of the query string as sent (values encoded) with the key
        // appended, e.g. "Handler=X&a=1" followed by the key.
        string sign = NetWriter.getMd5String(result + NetWriter.GetMd5Key());
        string ret = url + "?" + result + "&sign=" + sign;
        // Only the base URL and the handler are logged; the parameters and the signature stay out
        // of the log.
        CommonLocal.DebugLog(LogLevel.Log, "RequestAccountServer url = " + url + "?Handler=" + handler.ToString());
        Uri sendUri = new Uri(ret);
        var request = WebRequest.Create(sendUri) as HttpWebRequest;
        request.Method = "GET";
        request.ContentType = "application/x-www-form-urlencoded";
        using var response = (HttpWebResponse)request.GetResponse();
        var stream = response.GetResponseStream();
        using var streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
        string html = streamReader.ReadToEnd();
        response.Close();
        streamReader.Close();
        if (callback != null)
        {
            callback(html);
        }
    }

    /// <summary>
    /// Expects AsyncState to be a RequestState with Request and Callback set. It logs web and other
    /// failures instead of rethrowing, so on error the callback is not called.
    /// </summary>
    static void GetResponseStreamCallback(IAsyncResult asynchronousResult)
    {
        RequestState myRequestState = (RequestState)asynchronousResult.AsyncState;
        HttpWebRequest myHttpWebRequest = myRequestState.Request;

        try
        {
            // End the Asynchronous request. 
            using (HttpWebResponse response = (HttpWebResponse)myHttpWebRequest.EndGetResponse(asynchronousResult))
            {
                using (Stream streamResponse = response.GetResponseStream())
                {
                    using (StreamReader streamRead = new StreamReader(streamResponse))
                    {
                        string responseString = streamRead.ReadToEnd();
                        if (myRequestState.Callback != null)
                        {
                            myRequestState.Callback(responseString);
                        }
                    }
                }
            }
        }
        catch (WebException e)
        {
            CommonLocal.DebugLog(LogLevel.Log, "Login.GetResponseStreamCallback, WebException = " + e.Message);
        }
        catch (Exception e)
        {
            CommonLocal.DebugLog(LogLevel.Log, "Login.GetResponseStreamCallback, Exception = " + e.Message);
        }
    }
}

public class RequestState
{
    const int BufferSize = 1024;

    public StringBuilder RequestData;
    public byte[] BufferRead;
    public HttpWebRequest Request;
    public Stream ResponseStream;

    public Action<string> Callback;


    public Decoder StreamDecode = System.Text.Encoding.UTF8.GetDecoder();

    public RequestState()
    {
        BufferRead = new byte[BufferSize];
        RequestData = new StringBuilder(String.Empty);
        Request = null;
        ResponseStream = null;
        Callback = null;
    }
}

[Serializable]
public class LoginResult
{
    public string Token;
    public int UserID;
}
