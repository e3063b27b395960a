using System;
using System.Collections.Generic;
using System.Linq;
using PriroNex.Model;
using UnityEngine;
using Xunit;
using static GameServerFixture;

/// <summary>
/// The league's screens in the main scene the host builds, against the stand-in servers: the
/// board, a match from the talk screen to its result, the players it needs, the league list, the
/// reward at the league's end and the next league.
/// </summary>
[Collection("GameServer")]
public class LeagueTests : IDisposable
{
    public LeagueTests(GameServerFixture server)
    {
        server.Client();
        GameServerFixture.LoginNewDevice();
        int id = AccountInfo.TribeInstID;
        GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitChangeTribeName(id, "联赛测试", cb));
        HostScenes.Register();
        Engine.LoadScene("main");
        Assert.True(Run(() => Has("UIHome") && AccountInfo.MyTeam != null));
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    static bool Has(string screen)
    {
        return HostCommands.Active(screen).Count > 0;
    }

    /// <summary>Runs frames of a third of a second of game time until done().</summary>
    static bool Run(Func<bool> done)
    {
        return GameServerFixture.StepUntil(() => { Engine.Step(0.3f); return done(); }, 60);
    }

    static T Reply<T>(Action<Action<T>> submit)
    {
        return GameServerFixture.Reply(submit);
    }

    /// <summary>The stories due now are taken, as the board would show them first.</summary>
    static void NoStory()
    {
        while (Reply<int>(cb => TribeInfoParser.SubmitTriggerStory(AccountInfo.TribeInstID, cb)) > 0) { }
    }

    static void OpenBoard()
    {
        NoStory();
        Click("Main", "OnClickMatch");
        Assert.True(Run(() => HostCommands.Active("UILeagueBoardItem").Count == 8 && Has("UILeagueBoard")), HostCommands.Screen());
    }

    /// <summary>The enter button shows once both teams and their players are there.</summary>
    static void Enter(string screen)
    {
        UILeagueBoard board = (UILeagueBoard)HostCommands.Active("UILeagueBoard")[0];
        Assert.True(Run(() => board.UIButtonEnterGame.gameObject.activeSelf));
        Click("UILeagueBoard", "OnClickEnterMatch");
        Assert.True(Run(() => Has(screen)));
    }

    [Fact]
    public void BoardEntersTheTalkAndTheMatchEndsWithAResult()
    {
        OpenBoard();
        Assert.Contains("青铜联赛第1轮", HostCommands.Screen());
        Assert.Contains("UILabelTeam: 联赛测试", HostCommands.Screen());
        Enter("UIMatchTalk");
        Click("UIConfirmDlg", "OnClickConfirm"); // the slot machine's first-time notice

        // One spin of the slot machine is paid as the league row says.
        int money = AccountInfo.MyTribe.Money;
        UIOneArmBandit bandit = (UIOneArmBandit)HostCommands.Active("UIOneArmBandit")[0];
        Click("UIOneArmBandit", "OnClickStartAll");
        Assert.True(Run(() => bandit.ScrollingStatusList.All(s => s)));
        foreach (UIButton reel in bandit.ScrollBtnList) reel.OnClick();
        Assert.True(Run(() => AccountInfo.MyTribe.Money == money - 200));

        Click("UIMatchTalk", "OnClickSkipTalk");
        bool tip = false;
        int frames = 0;
        bool ended = false;
        Assert.True(Run(() =>
        {
            tip |= Has("UIMatchProgTip");
            if (ended || ++frames % 5 != 0) return ended; // a tap waits for the screen to open
            if (Has("UIConfirmMatchGameDlg")) Click("UIConfirmMatchGameDlg", "OnClickButtonOne"); // the talk game
            else if (Has("UILittleGameTalk") && Has("UIConfirmDlg")) Click("UIConfirmDlg", "OnClickConfirm");
            else if (Has("UILittleGameTalkItem")) Click("UILittleGameTalk", "OnClickFinishTalk");
            return ended = HostCommands.Active("UIConfirmDlg").Any(d => ((UIConfirmDlg)d).UILabelTitle.text.Length > 0);
        }), HostCommands.Screen());
        Assert.True(tip);
        Click("UIConfirmDlg", "OnClickConfirm");

        MatchInst match = Reply<MatchInst>(cb => LeagueInfoParser.SubmitGetCurMatchInst(AccountInfo.TribeInstID, AccountInfo.MyTribe.LeagueInstID, cb));
        Assert.Equal(MatchStateEnum.End, match.MyState);
        Assert.Contains(match.Winner, match.TeamList);
    }

    /// <summary>
    /// The match screen of a club left with that much money, at the half-time talk with one of its
    /// three prices picked (first league: 100, 300, 600). Whether the first half stops for the talk
    /// is drawn, so it is asked for here as that stop does.
    /// </summary>
    static void TalkAtHalfTime(int money, string price)
    {
        int tribe = AccountInfo.TribeInstID;
        LeagueInst league = Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(tribe, cb));
        MatchInst match = Reply<MatchInst>(cb => LeagueInfoParser.SubmitGetCurMatchInst(tribe, league.ID, cb));
        Func<int> left = () => Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(tribe, cb)).Money;
        while (left() >= money + 2000)
        {
            Reply<Dictionary<int, int>>(cb => TribeInfoParser.SubmitBuyGoods(tribe, 2, cb));
        }
        while (left() > money) // a spin that wins nothing, 200
        {
            Reply<MatchInst>(cb => MatchInfoParser.SubmitDoMatchGame(league.ID, match.ID, AccountInfo.MyTeam.ID, 0, cb));
        }
        Assert.Equal(money, AccountInfo.MyTribe.Money);

        OpenBoard();
        Enter("UIMatchTalk");
        Click("UIConfirmDlg", "OnClickConfirm"); // the slot machine's first-time notice
        Click("UIMatchTalk", "OnClickSkipTalk");
        Assert.True(Run(() => Has("UIMatchMain") && ((UIMatchMain)HostCommands.Active("UIMatchMain")[0]).UILabelTeamNameList[0].text.Length > 0));
        if (!Has("UIConfirmMatchGameDlg"))
        {
            Click("UIMatchMain", "ShowMatchGameTalk");
        }
        Engine.Step(0.02f); // the dialog opens
        Click("UIConfirmMatchGameDlg", price);
    }

    [Fact]
    public void HalfTimeTalkIsPlayedWithJustItsPrice()
    {
        TalkAtHalfTime(600, "OnClickButtonThree");
        Assert.True(Run(() => Has("UILittleGameTalk")), HostCommands.Screen());
    }

    /// <summary>A club that cannot pay even the cheapest talk plays the match on to its end without one.</summary>
    [Fact]
    public void HalfTimeTalkNotPaidForIsLeftOut()
    {
        TalkAtHalfTime(0, "OnClickButtonOne");
        int frames = 0;
        bool ended = false;
        Assert.True(Run(() =>
        {
            if (ended || ++frames % 5 != 0) return ended; // a tap waits for the screen to open
            UIConfirmDlg dlg = (UIConfirmDlg)HostCommands.Active("UIConfirmDlg").FirstOrDefault();
            if (Has("UIConfirmMatchGameDlg")) Click("UIConfirmMatchGameDlg", "OnClickButtonOne"); // the first half's own stop
            else if (dlg != null && dlg.UILabelTitle.text == "资金不足") Click("UIConfirmDlg", "OnClickConfirm");
            else ended = dlg != null && dlg.UILabelTitle.text.Length > 0; // the match's end
            return ended;
        }), HostCommands.Screen());
        Assert.False(Has("UILittleGameTalk"));
    }

    /// <summary>The talk screen's prefab with no grid under its first reel: the other reels are
    /// still filled.</summary>
    [Fact]
    public void SlotMachineFillsTheReelsThatHaveAGrid()
    {
        UIOneArmBandit prefab = UIManger.Instance.PrefabUIMatchTalk.GetComponent<UIMatchTalk>().MyOneArmBandit;
        UnityEngine.Object.Destroy(prefab.ScrollList[0].GetComponentsInChildren<UIGrid>(true)[0]);
        OpenBoard();
        Enter("UIMatchTalk");
        UIOneArmBandit bandit = (UIOneArmBandit)HostCommands.Active("UIOneArmBandit")[0];
        Assert.NotEmpty(bandit.ScrollList[1].GetComponentsInChildren<UIOneArmBanditItem>(true));
        Assert.NotEmpty(bandit.ScrollList[2].GetComponentsInChildren<UIOneArmBanditItem>(true));
    }

    [Fact]
    public void TooFewPlayersLeadToScoutingThenToTheFormation()
    {
        TeamInst team = AccountInfo.MyTeam;
        Reply<TeamInst>(cb => PlayerInfoParser.SubmitFirePlayer(team.ID, team.PlayerList[4], true, cb));
        OpenBoard();
        Enter("UIConfirmDlg");
        Assert.Contains("先去招募新选手", HostCommands.Screen());
        Click("UIConfirmDlg", "OnClickConfirm");
        Assert.True(Run(() => Has("UIScoutBoard")));

        // A signed player starts on the bench: five players, four in the line-up.
        ScoutInst scout = Reply<ScoutInst>(cb => ScoutInfoParser.SubmitCreateScoutInst(AccountInfo.TribeInstID, 1, cb));
        Reply<PlayerInst>(cb => ScoutInfoParser.SubmitSignPlayer(AccountInfo.TribeInstID, scout.ID, scout.PlayerList[0], cb));
        Reply<TeamInst>(cb => TeamInfoParser.SubmitGetInst(team.ID, cb));
        OpenBoard();
        Enter("UIConfirmDlg");
        Assert.Contains("先去安排阵容", HostCommands.Screen());
        Click("UIConfirmDlg", "OnClickConfirm");
        Assert.True(Run(() => Has("UIHome")));
    }

    [Fact]
    public void LeagueEndsWithTheRewardByPlaceAndTheNextLeague()
    {
        int tribe = AccountInfo.TribeInstID;
        LeagueInst league = Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(tribe, cb));
        for (int round = 0; round < league.Rounds; round++)
        {
            MatchInst match = Reply<MatchInst>(cb => LeagueInfoParser.SubmitGetCurMatchInst(tribe, league.ID, cb));
            Reply<MatchInst>(cb => MatchInfoParser.SubmitStartMatch(league.ID, match.ID, AccountInfo.MyTeam.ID, true, cb));
            Assert.Equal(MatchStateEnum.End, Reply<MatchInst>(cb => MatchInfoParser.SubmitEndMatch(league.ID, match.ID, cb)).MyState);
            Assert.True(GameServerFixture.StepUntil(() =>
            {
                LeagueInst l = Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(tribe, cb));
                return l.CurRound == round + 1 || l.MyState == LeagueStateEnum.AfterRound;
            }));
            Reply<TribeInst>(cb => TribeInfoParser.SubmitGoNextDay(tribe, cb));
        }

        // The reward screen reads the table last fetched, here as a look at the board would.
        LeagueRankInst rank = Reply<LeagueRankInstData>(cb => LeagueRankInfoParser.SubmitGetLeagueRankList(tribe, league.ID, cb))
            .DataList.First(r => r.TeamInstID == AccountInfo.MyTeam.ID);
        NoStory();
        Click("Main", "OnClickMatch");
        Assert.True(Run(() => Has("UILeagueReward")), HostCommands.Screen());
        int money = AccountInfo.MyTribe.Money;
        int prize = PriroNex.Common.LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(1).TopMoneyList[rank.Rank - 1];
        Assert.True(HostCommands.Screen().Contains("UILabelRank: " + rank.Rank), HostCommands.Screen());
        Click("UILeagueReward", "OnClickGetReward");
        Assert.True(Run(() => !Has("UILeagueReward") && AccountInfo.MyTribe.Money == money + prize));

        Click("Main", "OnClickMatch");
        Assert.True(Run(() => AccountInfo.MyTribe.LeagueInstID != league.ID));
        LeagueInst next = Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(tribe, cb));
        Assert.Equal(rank.Rank == 1 ? 2 : 1, next.Grade);
        Assert.Equal(0, next.CurRound);

        Click("Main", "OnClickLeagueList");
        Assert.True(Run(() => HostCommands.Active("UILeagueListItem").Count == 10));
        Assert.Single(HostCommands.Active("UILeagueListItem"), i => ((UILeagueListItem)i).UILabelCurrent.gameObject.activeSelf);
    }
}
