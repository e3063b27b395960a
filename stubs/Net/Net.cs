// Stand-in for the client network library's sender (Net); compiled into the game assembly with the
// rest of stubs/Net, since it makes the game's Action<id> classes by name and parses replies with
// the game's internal DefaultHeadFormater.
//
// Send(id, callback, param, showLoading): makes Action<id>, gives it a new GameInstID, writes the
// request (wire in NetWriter.cs) and posts it to the URL of NetWriter.SetUrl on a worker thread.
// The reply is handled on the engine's main loop (UnityEngine.Engine.Post), so always after Send
// has returned: its head is parsed (DefaultHeadFormater, layout in NetReader.cs), DecodePackage
// reads the body, and the callback gets GetResponseData(). A failed request, a bad head or a
// non-zero status is logged and reaches no callback. While showLoading requests are out, the
// connecting dialog of UIManger (when there is one) is shown.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

public class Net
{
    public enum Status
    {
    }

    public enum eNetError
    {
    }

    static readonly Net s_instance = new Net();
    static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
    static readonly object s_lock_writer = new object();
    static int s_last_inst_id;
    static int s_waiting;

    public static Net Instance
    {
        get { return s_instance; }
    }

    public GameAction Send(int actionId, Action<ActionResult> callback, ActionParam param, bool showLoading)
    {
        Type type = typeof(Net).Assembly.GetType("Action" + actionId);
        if (type == null || !typeof(GameAction).IsAssignableFrom(type))
        {
            throw new ArgumentException("Net.Send: there is no class Action" + actionId);
        }
        GameAction action = (GameAction)Activator.CreateInstance(type);
        action.GameInstID = Interlocked.Increment(ref s_last_inst_id);

        string url;
        byte[] body;
        lock (s_lock_writer)
        {
            NetWriter writer = NetWriter.Instance;
            NetWriter.resetData();
            writer.writeInt32("actionId", actionId);
            action.WriteParameters(writer, param ?? new ActionParam());
            body = writer.PostData();
            NetWriter.resetData();
            url = NetWriter.Url;
        }

        if (showLoading)
        {
            UnityEngine.Engine.Post(ShowWaiting);
        }
        Task.Run(() => Post(action, callback, url, body, showLoading));
        return action;
    }

    static async Task Post(GameAction action, Action<ActionResult> callback, string url, byte[] body, bool showLoading)
    {
        byte[] reply = null;
        string error = null;
        try
        {
            ByteArrayContent content = new ByteArrayContent(body);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            using (HttpResponseMessage response = await s_http.PostAsync(url, content))
            {
                response.EnsureSuccessStatusCode();
                reply = await response.Content.ReadAsByteArrayAsync();
            }
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        UnityEngine.Engine.Post(() => Receive(action, callback, url, reply, error, showLoading));
    }

    static void Receive(GameAction action, Action<ActionResult> callback, string url, byte[] reply, string error, bool showLoading)
    {
        if (showLoading)
        {
            CloseWaiting();
        }
        string name = "Net: Action" + action.ActionId + " #" + action.GameInstID;
        if (error != null)
        {
            CommonLocal.DebugLog(LogLevel.Error, name + " to " + url + " failed: " + error);
            return;
        }
        PackageHead head;
        byte[] bodyBytes;
        if (!new DefaultHeadFormater().TryParse(reply, out head, out bodyBytes))
        {
            CommonLocal.DebugLog(LogLevel.Error, name + ": the reply has no valid head");
            return;
        }
        if (head.StatusCode != 0)
        {
            CommonLocal.DebugLog(LogLevel.Error, name + ": status " + head.StatusCode + ", " + head.Description);
            return;
        }
        if (head.ActionId != action.ActionId)
        {
            CommonLocal.DebugLog(LogLevel.Error, name + ": the reply is for action " + head.ActionId);
            return;
        }
        try
        {
            action.Decode(new NetReader(bodyBytes));
        }
        catch (Exception e)
        {
            CommonLocal.DebugLog(LogLevel.Error, name + ": the reply could not be read: " + e);
            return;
        }
        if (callback != null)
        {
            callback(action.GetResponseData());
        }
    }

    static void ShowWaiting()
    {
        s_waiting++;
        if (UIManger.Instance != null)
        {
            UIManger.Instance.ShowConnecting(Localization.Get("Connecting"));
        }
    }

    static void CloseWaiting()
    {
        s_waiting--;
        if (s_waiting <= 0)
        {
            s_waiting = 0;
            if (UIManger.Instance != null)
            {
                UIManger.Instance.CloseConnecting();
            }
        }
    }
}
