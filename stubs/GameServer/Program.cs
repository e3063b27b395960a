// Stand-in for the game's account server and game server (they are not rebuilt): one console
// program on 127.0.0.1 that serves the three addresses of Resources/LoginAddress, the settings the
// client reads (CommonLocal.Awake): LoginURL (the account server, AccountServer.cs), GameURL (the
// game server, GameService.cs) and IAP (receipts, answered unpaid). It runs the shared rules with
// CommonManager.Instance.IsServer true on the design tables of the same Resources folder; all state
// is in memory for the life of the process. Each request is logged on standard output.
//
//   dotnet GameServer.dll [resources folder]
//
// The folder defaults to Resources beside GameServer.dll. The three URLs must be http on 127.0.0.1
// with paths that differ, and contain no '=' (the client keeps only the text between the first and
// second '=' of a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using PriroNex.Common;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        Engine.ResourcesPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "Resources");
        Dictionary<string, string> settings = ReadLoginAddress();
        Uri login_url, game_url, iap_url;
        if (!TryUrl(settings, "LoginURL", out login_url) || !TryUrl(settings, "GameURL", out game_url) || !TryUrl(settings, "IAP", out iap_url))
        {
            return 1;
        }

        CommonManager.Instance.IsServer = true;
        LocalDataReader.InitialDatas(false, false);

        HttpListener listener = new HttpListener();
        foreach (Uri url in new[] { login_url, game_url, iap_url })
        {
            string prefix = url.GetLeftPart(UriPartial.Authority) + "/";
            if (!listener.Prefixes.Contains(prefix))
            {
                listener.Prefixes.Add(prefix);
            }
        }
        listener.Start();
        Console.WriteLine("GameServer listening: LoginURL " + login_url + ", GameURL " + game_url + ", IAP " + iap_url + " (Resources " + Engine.ResourcesPath + ")");

        AccountServer accounts = new AccountServer();
        GameService game = new GameService(accounts);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            byte[] reply;
            try
            {
                if (path == login_url.AbsolutePath.TrimEnd('/'))
                {
                    string raw = context.Request.RawUrl;
                    int q = raw.IndexOf('?');
                    reply = Encoding.UTF8.GetBytes(accounts.Handle(q < 0 ? string.Empty : raw.Substring(q + 1)));
                }
                else if (path == game_url.AbsolutePath.TrimEnd('/'))
                {
                    reply = game.Handle(ReadBody(context.Request));
                }
                else if (path == iap_url.AbsolutePath.TrimEnd('/'))
                {
                    Console.WriteLine(Stamp() + "IAP " + ReadBody(context.Request) + " -> unpaid (billing is not served here)");
                    reply = Encoding.UTF8.GetBytes("{\"StateCode\":1,\"StateDescription\":\"unpaid\",\"Vesion\":\"1.0\",\"Handler\":\"IAP\",\"Data\":null}");
                }
                else
                {
                    Console.WriteLine(Stamp() + "no service at " + path);
                    context.Response.StatusCode = 404;
                    reply = new byte[0];
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(Stamp() + path + " failed: " + e);
                context.Response.StatusCode = 500;
                reply = new byte[0];
            }
            try
            {
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(Stamp() + "the reply to " + path + " was not sent: " + e.Message);
            }
        }
    }

    internal static string Stamp()
    {
        return "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] ";
    }

    /// <summary>
    /// The key=value lines of Resources/LoginAddress, read as the client reads them.
    /// </summary>
    static Dictionary<string, string> ReadLoginAddress()
    {
        Dictionary<string, string> settings = new Dictionary<string, string>();
        TextAsset config = Resources.Load("LoginAddress") as TextAsset;
        if (config != null)
        {
            foreach (string line in config.text.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                string[] parts = line.Split('=');
                if (parts.Length > 1)
                {
                    settings[parts[0].Trim()] = parts[1].Trim();
                }
            }
        }
        return settings;
    }

    static bool TryUrl(Dictionary<string, string> settings, string key, out Uri url)
    {
        url = null;
        string text;
        if (!settings.TryGetValue(key, out text) || !Uri.TryCreate(text, UriKind.Absolute, out url))
        {
            Console.Error.WriteLine("GameServer: no " + key + " URL in " + Path.Combine(Engine.ResourcesPath, "LoginAddress"));
            return false;
        }
        if (url.Scheme != "http" || url.Host != "127.0.0.1")
        {
            Console.Error.WriteLine("GameServer: " + key + " " + url + " is not http on 127.0.0.1");
            return false;
        }
        return true;
    }

    static string ReadBody(HttpListenerRequest request)
    {
        using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
