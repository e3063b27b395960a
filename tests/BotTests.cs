using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PriroNex.Common;
using UnityEngine;
using Xunit;
using static PriroNex.Common.LocalData;

/// <summary>
/// The test bot (StartTest in the login scene) and the data generator (the "gendata" scene), as the
/// host starts them.
/// </summary>
[Collection("GameServer")]
public class BotTests
{
    readonly GameServerFixture m_server;

    public BotTests(GameServerFixture server)
    {
        m_server = server;
        StartEngine();
    }

    void StartEngine()
    {
        Engine.Reset();
        Engine.ResourcesPath = m_server.ResourcesPath;
        Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
        HostScenes.Register();
    }

    /// <summary>
    /// The bot stops, as it is written to, when the rules refuse a signing (a scout may bring a
    /// player whose fee is above the club's money); such a run is started again on a new device, a
    /// few times at most. The device is a new one: it has no Log folder yet.
    /// </summary>
    [Fact]
    public void BotPlaysUntilItsSecondMatchDay()
    {
        string logs = Path.Combine(Application.persistentDataPath, "Log");
        if (Directory.Exists(logs))
        {
            Directory.Delete(logs, true);
        }
        string text = string.Empty;
        Func<bool> played = () => text.Contains("当前总天数：1") && text.LastIndexOf("开始比赛") > text.IndexOf("当前总天数：1");
        for (int run = 0; run < 5; run++)
        {
            DateTime started = DateTime.Now;
            if (run > 0)
            {
                StartEngine();
            }
            Engine.LoadScene("login");
            Assert.True(GameServerFixture.StepUntil(() => HostCommands.Active("Login").Count > 0 && ((Login)HostCommands.Active("Login")[0]).ClickToContinue.activeSelf, 30));

            Assert.Null(HostCommands.Click("StartTest", "StartTestBtn", null));
            Stopwatch quiet = Stopwatch.StartNew();
            Func<bool> stopped = () =>
            {
                string now = (Directory.Exists(logs) ? Directory.GetFiles(logs) : new string[0]).Where(f => File.GetLastWriteTime(f) >= started.AddSeconds(-1))
                    .Select(File.ReadAllText).FirstOrDefault() ?? string.Empty;
                if (now != text)
                {
                    text = now;
                    quiet.Restart();
                }
                return text.TrimEnd().EndsWith("开始签约选手") && quiet.Elapsed.TotalSeconds > 10;
            };
            GameServerFixture.StepUntil(() => stopped() || played(), 60);
            if (!stopped())
            {
                break;
            }
        }
        Assert.True(played(), text);
        Assert.Contains("发起一次新的招募", text);
        Engine.Reset();
    }

    [Fact]
    public void DataGeneratorWritesTheBundlesTheDeviceLoads()
    {
        Engine.LoadScene("gendata");
        GameServerFixture.StepUntil(() => false, 0.2);
        Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, "TeamData.unity3d")));

        new GameObject("Common").AddComponent<CommonLocal>();
        DataCache<TeamData>.Instance.Initial(new System.Collections.Generic.List<TeamData>());
        CommonLocal.Instance.LoadFile<TeamData>("TeamData");
        Assert.True(GameServerFixture.StepUntil(() => DataCache<TeamData>.Instance.DataList.Count == 70));
        Assert.Equal("北京猛虎", DataCache<TeamData>.Instance.GetDataByKey(1).Name);
        Assert.Equal(7, DataCache<TeamData>.Instance.GetDataListByKey("League", 10).Count);
        Engine.Reset();
    }
}
