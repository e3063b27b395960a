using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;
using static GameServerFixture;

/// <summary>
/// The start (host/): the login scene it builds runs on the engine stand-in against the stand-in
/// servers, as a new device, up to the main scene with the club loaded.
/// </summary>
[Collection("GameServer")]
public class HostTests
{
    readonly GameServerFixture m_server;

    public HostTests(GameServerFixture server)
    {
        m_server = server;
    }

    [Fact]
    public void LoginSceneReachesTheMainSceneWithTheClub()
    {
        Engine.Reset();
        Engine.ResourcesPath = m_server.ResourcesPath;
        Engine.DeviceUniqueIdentifier = "host-test-" + Guid.NewGuid().ToString("N");
        try
        {
            Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
            HostScenes.Register();
            Engine.LoadScene("login");

            // The login runs by itself: device login, token check, club fetch.
            Assert.True(Run(() => Active<Login>() != null && Active<Login>().ClickToContinue.activeSelf), "the login did not end");
            Assert.NotNull(AccountInfo.MyTribe);

            // A new club has no name yet: the opening story, accepted at its question.
            Assert.Null(HostCommands.Click("Login", "OnClickContinue", null));
            Assert.True(Run(() => Active<UIStoryOpenBoard>() != null && Active<UIStoryOpenBoard>().RootBtn.activeSelf), "the story did not ask");
            Assert.Null(HostCommands.Click("UIStoryOpenBoard", "OnClickAgree", null));

            Assert.True(Run(() => Engine.ActiveSceneName == "main" && Main.Instance != null), "the main scene did not load");
            Assert.NotNull(AccountInfo.MyTribe);
            Assert.Contains("UITribeInfo", HostCommands.Screen());
        }
        finally
        {
            Engine.Reset();
            Engine.DeviceUniqueIdentifier = null;
        }
    }

    [Fact]
    public void LoginWithNoCommonObjectMakesItAndLogsIn()
    {
        Engine.Reset();
        Engine.ResourcesPath = m_server.ResourcesPath;
        Engine.DeviceUniqueIdentifier = "host-test-" + Guid.NewGuid().ToString("N");
        CommonLocal.Instance = null;
        try
        {
            WithLog(log =>
            {
                Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
                GameObject common = Engine.CreatePrefab("Common");
                common.AddComponent<CommonLocal>();
                GameObject go = new GameObject("Login");
                go.SetActive(false);
                go.AddComponent<Login>().PrefabCommon = common;
                go.SetActive(true);

                Assert.True(Run(() => log.ToString().Contains("OnGetTribeInst")), "the login did not end");
                Assert.DoesNotContain("NullReferenceException", log.ToString());
            });
        }
        finally
        {
            Engine.Reset();
            Engine.DeviceUniqueIdentifier = null;
        }
    }

    /// <summary>Runs frames of 0.1 s of game time (with a pause for the replies) until done().</summary>
    static bool Run(Func<bool> done)
    {
        return StepUntil(done, 60, 0.1f);
    }
}
