/*
 * Drives the client as a player would, through the login and main scenes, with every test on a
 * device the server has not seen and so on a new user and club. The constructor resets the shared
 * static engine, points it at the fixture's resources and loads the login scene, and Dispose
 * resets it again, so tests share only the server process and its data. ToQuestion, NewNamedClub
 * and Name chain the opening steps (login, opening story, naming) that later tests build on.
 * Replies and timers arrive only while frames run, so every wait goes through Run or StepUntil.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using PriroNex.Common;
using PriroNex.Model;
using UnityEngine;
using Xunit;
using static GameServerFixture;

/// <summary>
/// The club's jobs from the start (host/): a new device through the login and main scenes on the
/// engine stand-in against the stand-in servers, each tap as `click` makes it.
/// </summary>
[Collection("GameServer")]
public class ClubTests : IDisposable
{
    public ClubTests(GameServerFixture server)
    {
        Engine.Reset();
        Engine.ResourcesPath = server.ResourcesPath;
        // A fresh id per test makes the server see a new device each time, which is why ToQuestion
        // can expect the opening story in every test.
        Engine.DeviceUniqueIdentifier = "club-" + Guid.NewGuid().ToString("N");
        // Runs after ResourcesPath and the device id are set, so load-time code sees this test's
        // values.
        Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
        HostScenes.Register();
        // Every test starts in this scene; ToQuestion waits for its login to end.
        Engine.LoadScene("login");
    }

    public void Dispose()
    {
        Engine.Reset();
        // Cleared after the reset so a later test that sets no id of its own does not log in as
        // this device.
        Engine.DeviceUniqueIdentifier = null;
    }

    [Fact]
    public void RefusedOpeningStoryStillLeadsToTheStartingMoneyAndTheNaming()
    {
        ToQuestion();
        Click("UIStoryOpenBoard", "OnClickRefuse");
        // The +10000 is read from the on-screen text the host reports, not from the account.
        Assert.True(Run(() => Active<UIGetReward>() != null && HostCommands.Screen().Contains("UILabelCount: +10000")), "no starting money");
        // The naming screen is expected only once the reward popup has gone, which it does by
        // itself while Run moves game time on.
        Assert.True(Run(() => Active<UITribeChangeName>() != null && Active<UIGetReward>() == null), "no naming screen");
    }

    [Fact]
    public void OpeningStoryGoesOnPastALineWithNoLabelToShowIt()
    {
        Assert.True(Run(() => Active<Login>() != null));
        // The label is cleared on the prefab that Login holds, before ToQuestion's Continue builds
        // the story board from it, so the story runs without that label; reaching the question is
        // the whole check.
        Active<Login>().PrefabUIStoryOpenBoard.GetComponent<UIStoryOpenBoard>().UILabelDark = null;
        ToQuestion();
    }

    [Fact]
    public void NamingRefusesAnEmptyNameAndSavesAName()
    {
        ToQuestion();
        Click("UIStoryOpenBoard", "OnClickAgree");
        Assert.True(Run(() => Active<UITribeChangeName>() != null));
        // Two spaces as the name; the refusal expected below means blank text counts as empty.
        Click("UIInput", "set_value", "  ");
        Click("UITribeChangeName", "OnClickConfirm");
        // done never comes true, so this runs the full second of real time, long enough for a
        // reply to the blank name to have come back and acted.
        Run(() => false, 1);
        Assert.NotNull(Active<UITribeChangeName>());
        // The club's name as the client holds it is still empty.
        Assert.Equal(string.Empty, AccountInfo.MyTribe.Name);

        string name = Name();
        Assert.True(Run(() => Active<UIHome>() != null));
        Assert.Equal(name, Main.Instance.MyTribInfo.UILabelName.text);
        // The first line of dialog 122 is on screen once home is up.
        Assert.Contains(LocalDataManager.Instance.DataBank.GetDialogDataList(122)[0].Words, HostCommands.Screen());
        // Asked of the server directly, the fan ranking lists this club under the new name, so the
        // name was saved there and not only shown.
        RankInst rank = GameServerFixture.Reply<RankInst>(cb => RankInfoParser.SubmitGetRankInst(RankTypeEnum.Fans, 1, 50, cb));
        Assert.Contains(rank.Items, r => r.TribeID == AccountInfo.TribeInstID && r.Name == name);
    }

    /// <summary>A club gone from the server (deleted on another device) is answered with none:
    /// the screen says the name is not valid, and a second try is sent. No game time passes while
    /// the replies are waited for, so the three-second expiry of the submit lock cannot free it.</summary>
    [Fact]
    public void NamingAClubTheServerNoLongerHasSaysSoAndLetsTheUserTryAgain()
    {
        ToQuestion();
        Click("UIStoryOpenBoard", "OnClickAgree");
        Assert.True(Run(() => Active<UITribeChangeName>() != null));
        Assert.True(GameServerFixture.Reply<bool>(cb => TribeInfoParser.SubmitDeleteInst(AccountInfo.TribeInstID, cb)));
        UILabel tips = Active<UITribeChangeName>().UILabelTips;
        for (int i = 0; i < 2; i++)
        {
            // Cleared before each try, so the second try has to bring the message back itself
            // instead of passing on the first try's text.
            tips.text = string.Empty;
            Name();
            Assert.True(StepUntil(() => tips.text == Localization.Get("TribeNameNotValid"), 10, 0f), "try " + (i + 1));
        }
    }

    [Fact]
    public void HomeShowsTheLeagueAndRankAgainAtTheNextLoginAndOpensTheTeam()
    {
        NewNamedClub();
        Engine.LoadScene("login");
        // The login scene is loaded again on the same device, so this is the next login of the
        // club just made.
        Assert.True(Run(() => Active<Login>() != null && Active<Login>().ClickToContinue.activeSelf));
        Click("Login", "OnClickContinue");
        // A filled rank label and a visible menu root mean the league data has come back after
        // this login.
        Assert.True(Run(() => Active<UIHome>() != null && Active<UIHome>().UILabelRank.text != "" && Main.Instance.MenuRoot.activeSelf));
        UIHome home = Active<UIHome>();
        Assert.Equal(home.MyInst.Name + Localization.Get("Champion"), home.UILabelTarget.text);
        // The rank must parse as a whole number from 1 to 8.
        Assert.InRange(int.Parse(home.UILabelRank.text), 1, 8);

        Click("UIHome", "OnClickPlayerList");
        // Five player rows, the size of a new club's team.
        Assert.True(Run(() => HostCommands.Active("UIPlayerItem").Count == 5));
        Click("Main", "OnClickHome");
        Click("UIHome", "OnClickFormation");
        Assert.True(Run(() => Active<UIFormation>() != null));
    }

    [Fact]
    public void StoryTriggeredAtTheLeagueOpensStepsAndGivesItsReward()
    {
        NewNamedClub();
        var lines = LocalDataManager.Instance.DataBank.GetDialogDataList(1);
        // Read before the story so the +2 reward can be checked against it.
        int power = AccountInfo.MyTribe.Power;
        Click("Main", "OnClickMatch");
        Assert.True(Run(() => Active<UIStoryBoard>() != null));
        // The story board shows dialog 1 one line per Next.
        Assert.Equal(lines[0].Words, Active<UIStoryBoard>().UILabelWords.text);
        Click("UIStoryBoard", "OnClickNext");
        Assert.Equal(lines[1].Words, Active<UIStoryBoard>().UILabelWords.text);
        Click("UIStoryBoard", "OnClickNext");
        // The second Next ends the lines and hands out the reward: two power, shown as +2.
        Assert.True(Run(() => AccountInfo.MyTribe.Power == power + 2 && HostCommands.Screen().Contains("UILabelCount: +2")));
        Click("UIStoryBoard", "OnClickNext");
        // A third Next closes the story board and leaves home in view.
        Assert.True(Run(() => Active<UIStoryBoard>() == null && Active<UIHome>() != null));
    }

    [Fact]
    public void ClubInfoOpensTheUpgradeAndTheFanRankList()
    {
        string name = NewNamedClub();
        Click("Main", "OnClickTribeInfo");
        // Two UITribeInfo components are active; "#2" below targets the second of them.
        Assert.True(Run(() => HostCommands.Active("UITribeInfo").Count == 2));
        Click("UITribeInfo#2", "OnClickUpgrade");
        Assert.True(Run(() => Active<UITribeUpgrade>() != null && Active<UIHome>() == null));
        Assert.Null(Active<UITribeGradeItem>()); // no fans: no grade is offered, nor done
        // Asked directly, the server does not raise the club to grade 2: it stays at grade 1.
        TribeInst tribe = GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitUpgradeTribe(AccountInfo.TribeInstID, 2, cb));
        Assert.Equal(1, tribe.Grade);

        Click("Main", "OnClickTribeInfo");
        Assert.True(Run(() => HostCommands.Active("UITribeInfo").Count == 2));
        Click("UITribeInfo#2", "OnClickRankList");
        // Waits until the list has built a row with the club's name; Single below then requires
        // exactly one such row.
        Assert.True(Run(() => HostCommands.Active("UITribeRankItem").Cast<UITribeRankItem>().Any(i => i.UILabelName.text == name)));
        UITribeRankItem mine = HostCommands.Active("UITribeRankItem").Cast<UITribeRankItem>().Single(i => i.UILabelName.text == name);
        Assert.True(int.Parse(mine.UILabelRank.text) > 0);
    }

    [Fact]
    public void DeletingTheClubGoesBackToLoginWithANewClub()
    {
        ToQuestion();
        Click("UIStoryOpenBoard", "OnClickAgree");
        Assert.True(Run(() => Active<UITribeChangeName>() != null));
        // Kept to show that the deleted club is replaced by one with another id.
        int old = AccountInfo.TribeInstID;
        Click("Main", "OnClickDeleteMe");
        Assert.True(Run(() => Engine.ActiveSceneName == "login" && Active<Login>() != null && Active<Login>().ClickToContinue.activeSelf));
        Assert.NotEqual(old, AccountInfo.TribeInstID);
        Click("Login", "OnClickContinue");
        // The replacement club is new, so Continue leads back to the opening story.
        Assert.True(Run(() => Active<UIStoryOpenBoard>() != null));
    }

    static void ToQuestion()
    {
        // The messages tell which stage stopped when a test fails here.
        Assert.True(Run(() => Active<Login>() != null && Active<Login>().ClickToContinue.activeSelf), "the login did not end");
        Click("Login", "OnClickContinue");
        // A visible RootBtn means the story has reached its agree or refuse question.
        Assert.True(Run(() => Active<UIStoryOpenBoard>() != null && Active<UIStoryOpenBoard>().RootBtn.activeSelf), "no question");
    }

    static string NewNamedClub()
    {
        ToQuestion();
        Click("UIStoryOpenBoard", "OnClickAgree");
        Assert.True(Run(() => Active<UITribeChangeName>() != null));
        string name = Name();
        // A filled rank label shows home has its league data, which the tests after this rely on.
        Assert.True(Run(() => Active<UIHome>() != null && Active<UIHome>().UILabelRank.text != ""));
        return name;
    }

    /// <summary>Types a new name on the naming screen and confirms it.</summary>
    static string Name()
    {
        // "C" and six hex digits, random because the server and its clubs last for the whole test
        // collection.
        string name = "C" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Click("UIInput", "set_value", name);
        Click("UITribeChangeName", "OnClickConfirm");
        return name;
    }

    /// <summary>Runs frames of 0.1 s of game time (with a pause for the replies) until done().</summary>
    static bool Run(Func<bool> done, double seconds = 60)
    {
        // Each frame moves game time 0.1 s, five times StepUntil's default, so game timers such as
        // the reward popup's countdown run out in fewer frames; the 60-second limit is real time.
        return StepUntil(done, seconds, 0.1f);
    }
}
