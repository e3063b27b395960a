using System;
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
        Engine.Reset();
        Engine.ResourcesPath = server.ResourcesPath;
        Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
        HostScenes.Register();
    }

    [Fact]
    public void BotPlaysUntilItsSecondMatchDay()
    {
        string logs = Path.Combine(Application.persistentDataPath, "Log");
        Directory.CreateDirectory(logs);
        DateTime started = DateTime.Now;
        Engine.LoadScene("login");
        Assert.True(GameServerFixture.StepUntil(() => HostCommands.Active("Login").Count > 0 && ((Login)HostCommands.Active("Login")[0]).ClickToContinue.activeSelf, 30));

        Assert.Null(HostCommands.Click("StartTest", "StartTestBtn", null));
        Func<string> log = () => Directory.GetFiles(logs).Where(f => File.GetLastWriteTime(f) >= started.AddSeconds(-1))
            .Select(File.ReadAllText).FirstOrDefault() ?? string.Empty;
        Assert.True(GameServerFixture.StepUntil(() => log().Contains("当前总天数：1") && log().LastIndexOf("开始比赛") > log().IndexOf("当前总天数：1"), 60), log());
        Assert.Contains("发起一次新的招募", log());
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
