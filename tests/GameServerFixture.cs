using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using PriroNex.Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("GameServer")]
public class GameServerCollection : ICollectionFixture<GameServerFixture>
{
}

/// <summary>
/// Runs stubs/GameServer as its own process on a free loopback port, with a copy of the Resources
/// folder whose LoginAddress points at that port; Client() points the engine at the same folder.
/// </summary>
public sealed class GameServerFixture : IDisposable
{
    public readonly string ResourcesPath;
    readonly Process m_server;
    readonly ManualResetEventSlim m_ready = new ManualResetEventSlim();

    public GameServerFixture() : this(null)
    {
    }

    /// <summary>
    /// timeZone: a tz file the server's local clock is read in (TZ), or null for this machine's.
    /// </summary>
    internal GameServerFixture(string timeZone)
    {
        int port = FreePort();

        ResourcesPath = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N"));
        string source = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(ResourcesPath, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        string url = "http://127.0.0.1:" + port;
        File.WriteAllText(Path.Combine(ResourcesPath, "LoginAddress.txt"),
            "LoginURL=" + url + "/Account\r\nGameURL=" + url + "/Service\r\nIAP=" + url + "/Pay\r\n");

        string dll = typeof(GameServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "GameServerDll").Value;
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(dll);
        start.ArgumentList.Add(ResourcesPath);
        if (timeZone != null)
        {
            start.Environment["TZ"] = timeZone;
        }
        m_server = Process.Start(start);
        m_server.OutputDataReceived += (sender, e) =>
        {
            if (e.Data != null && e.Data.StartsWith("GameServer listening"))
            {
                m_ready.Set();
            }
        };
        m_server.BeginOutputReadLine();
        if (!m_ready.Wait(TimeSpan.FromSeconds(60)))
        {
            Dispose();
            throw new InvalidOperationException("the game server did not start");
        }
    }

    /// <summary>
    /// A fresh engine with a live CommonLocal reading this fixture's Resources, as the client.
    /// </summary>
    public void Client()
    {
        Engine.Reset();
        Engine.ResourcesPath = ResourcesPath;
        new GameObject("Common").AddComponent<CommonLocal>();
        CommonManager.Instance.IsServer = false;
        LocalDataReader.InitialDatas(false, false);
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.ResourcesPath = null;
        CommonManager.Instance.IsServer = true;
        if (!m_server.HasExited)
        {
            m_server.Kill();
            m_server.WaitForExit();
        }
        Directory.Delete(ResourcesPath, true);
    }

    /// <summary>A loopback port that is free when asked for.</summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Runs body with the console (where the game's log goes) written to log.</summary>
    public static void WithLog(Action<StringWriter> body)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        try
        {
            body(log);
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    /// <summary>
    /// Runs frames until done() or the time is up; tells whether done() came true.
    /// </summary>
    public static bool StepUntil(Func<bool> done, double seconds = 10, float step = 0.02f)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < seconds)
        {
            Engine.Step(step);
            Thread.Sleep(2);
        }
        return done();
    }

    /// <summary>
    /// The first active component of that class on the engine stand-in, or null.
    /// </summary>
    public static T Active<T>() where T : Component
    {
        return (T)HostCommands.Active(typeof(T).Name).FirstOrDefault();
    }

    /// <summary>
    /// Calls the method as the host's click command does; the host must find it.
    /// </summary>
    public static void Click(string target, string method, string arg = null)
    {
        Assert.Null(HostCommands.Click(target, method, arg));
    }

    /// <summary>
    /// Sends through submit and runs frames until its callback has the reply.
    /// </summary>
    public static T Reply<T>(Action<Action<T>> submit)
    {
        bool called = false;
        T value = default(T);
        submit(v => { value = v; called = true; });
        Assert.True(StepUntil(() => called), "no reply");
        return value;
    }

    /// <summary>
    /// Logs in as a device (a new one when imei is null): the account server, then 1001; returns
    /// the user id.
    /// </summary>
    public static int LoginNewDevice(string imei = null)
    {
        ActionParam device = new ActionParam();
        device["IMEI"] = imei ?? Guid.NewGuid().ToString();
        string json = null;
        ActionCommon.RequestAccountServer(HandlerEnum.LoginIMEI, device, r => json = r);
        Login.LoginResult login = JsonUtility.FromJson<Login.LoginResult>(json);
        AccountInfo.Token = login.Data.Token;
        AccountInfo.UserID = login.Data.UserID;
        ValidToken(login.Data.Token);
        return login.Data.UserID;
    }

    /// <summary>
    /// Sends 1001 as Login does and keeps what it answers in AccountInfo and the game clock.
    /// </summary>
    public static void ValidToken(string token)
    {
        ActionParam args = new ActionParam();
        args["Token"] = token;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        ActionResult result = Reply<ActionResult>(cb => Net.Instance.Send(1001, cb, args, true));
        AccountInfo.TribeInstID = (int)result["TribeInstID"];
        AccountInfo.SessionID = (string)result["SessionID"];
        CommonManager.Instance.CurDateTimeOA = DateTime.Parse((string)result["CurTime"]).ToOADate();
    }
}
