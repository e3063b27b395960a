/*
 * Drives an unattended client through a login and then a repeating loop of squad checks, scouting,
 * signing and league matches against the account and game servers, logging each step to a text
 * file for this run. Every step is a server request whose callback sends the next request, so
 * control passes from LoginWithDevice through OnLoginWithDevice, OnCallbackValidToken and
 * OnGetTribeInst into OnGetTeamInst, where each cycle begins. A cycle loads the squad, may run one
 * scout and sign stronger candidates, then plays the current match, advances a day and reads the
 * league rank before loading the team again. All state lives in one TestData instance, whose index
 * and count fields are reused as the arrival counter for whichever batch of parallel requests is
 * pending, so batches must not overlap. The loop stops at a grade-10 league with rank 1, or when a
 * callback gets null and only logs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

public class Test : MonoBehaviour 
{
    /// <summary>
    /// Log file path for this run, set by LoginWithDevice and passed to every TestPrint.Print call.
    /// </summary>
    string _path;

    /// <summary>
    /// JsonUtility fills these public fields by name from the login reply, so the field names,
    /// Vesion included, must match the JSON keys.
    /// </summary>
    [System.Serializable]
    public class LoginResult
    {
        public int StateCode;
        public string StateDescription;
        public string Vesion;
        public string Handler;
        public ResultData Data;

        [System.Serializable]
        public class ResultData
        {
            public string PassportId;
            public int UserID;
            public string Token;
            public bool IsGuest;
            public int UserType;
        }
    }

    [System.Serializable]
    public class LoginData
    {
        public int StateCode;
        public string StateDescription;
        public string Vesion;
        public string Handler;
        public ResultData Data;

        [System.Serializable]
        public class ResultData
        {
            public string PassportId;
            public string Password;
        }
    }

    /// <summary>
    /// Mutable state shared by all callbacks; each phase reads what earlier callbacks stored here.
    /// </summary>
    public class TestData
    {
        public string IMEI;
        public TribeInst tribeInst;
        public TeamInst teamInst;
        public LeagueInst leagueInst;
        public MatchInst matchInst;
		public ScoutInst scoutInst;
        /// <summary>
        /// Current squad, sorted by Star then ID after each full load or swap, so index 0 is the
        /// lowest-star player.
        /// </summary>
        public List<PlayerInst> myPlayers = new List<PlayerInst>();
		/// <summary>
		/// Scout candidates whose Star beats at least one squad player, filled by OnGetPlayerInst
		/// and walked by QianYue.
		/// </summary>
		public List<PlayerInst> QianYuePlayers = new List<PlayerInst>();
		/// <summary>
		/// Position of the squad player the current candidate replaces; -1 means no weaker player
		/// was found.
		/// </summary>
		public int QianYuePos = -1;

        /// <summary>
        /// Arrival counter and batch size for the pending batch; reused in turn by squad loading,
        /// candidate loading and signing.
        /// </summary>
        public int index;
        public int count;
        /// <summary>
        /// Stays -1 until the first rank list of the league arrives, so the game-over test cannot
        /// pass before then. The league's rewards set it back to -1 for the next league.
        /// </summary>
        public int Rank = -1;
		public int ZhaoMuCount = 0;
    }

    TestData testData = new TestData();

	// Use this for initialization
	void Start () 
    {
        Application.runInBackground = true;
        CommonManager.Instance.IsServer = false;        
        
        LoginWithDevice();  
    }
	
    public void LoginWithDevice()
    {
        // A fresh GUID on each run, so every start logs in as a new device and writes to its own
        // log file.
        string device = System.Guid.NewGuid().ToString();
        // StreamWriter does not make the Log folder under persistentDataPath, so it is made here.
        Directory.CreateDirectory(Application.persistentDataPath + "/Log");
        string path = Application.persistentDataPath + "/Log/" + device + ".txt";
        _path = path;
        testData.IMEI = device;
        ActionParam ap = new ActionParam();
        ap["IMEI"] = device;
        ActionCommon.RequestAccountServer(HandlerEnum.LoginIMEI, ap, OnLoginWithDevice);

        TestPrint.Print(_path, "开始登陆:" + device);
    }

    void OnLoginWithDevice(string result)
    {
        CommonLocal.DebugLog(LogLevel.Log,"Login.OnLoginWithDevice, result received");
        // On a reply with Data, the token and user id are stored and used for the game server
        // login below.
        LoginResult resultData = JsonUtility.FromJson<LoginResult>(result);
        if (resultData != null && resultData.Data != null)
        {
            AccountInfo.Token = resultData.Data.Token;
            AccountInfo.UserID = resultData.Data.UserID;

            ActionParam ap = new ActionParam();
            ap["Token"] = AccountInfo.Token;
            ap["IMEI"] = testData.IMEI;
            ap["RetailID"] = "99999";
            // The URL is set before Send so that request 1001 goes to the game server address.
            NetWriter.SetUrl(CommonLocal.Instance.GameURL);
            Net.Instance.Send(1001, OnCallbackValidToken, ap, true);

            TestPrint.Print(_path, "登陆成功:" + resultData.Data.UserID);
            TestPrint.Print(_path, "登陆游戏服务器:" + resultData.Data.UserID);
        }     
    }

    void OnCallbackValidToken(ActionResult result)
    {
        // A tribe id of 0 or less means the account has no club, and the chain stops after
        // logging.
        int tribeId = (int)result["TribeInstID"];
        AccountInfo.TribeInstID = tribeId;
        AccountInfo.SessionID =(string) result["SessionID"];
        if (tribeId > 0)
        {
            AccountInfo.TribeInstID = tribeId;
            AccountInfo.SessionID = (string)result["SessionID"];
            CommonLocal.DebugLog(LogLevel.Log, "OnCallbackValidToken, tribeid = " + tribeId);
            CommonLocal.DebugLog(LogLevel.Log, "OnCallbackValidToken, SessionID received");

            TestPrint.Print(_path, "获取俱乐部数据成功。俱乐部ID：" + tribeId);
            TribeInfoParser.SubmitGetInst(tribeId, OnGetTribeInst);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnCallbackValidToken, NO TRIBE!!!");
        }
    }

    void OnGetTribeInst(TribeInst tribeinst)
    {
        if (tribeinst != null)
        {           
            testData.tribeInst = tribeinst;
            TestPrint.Print(_path, "获取俱乐部队伍数据。队伍ID :" + testData.tribeInst.TeamInstID);
            // Loading the team starts the first cycle; later cycles come back to OnGetTeamInst
            // from the rewards and rank callbacks.
            TeamInfoParser.SubmitGetInst(testData.tribeInst.TeamInstID, OnGetTeamInst);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetTribeInst, NO TRIBE!!!");
        }
    }
	void ZhaoMu()
	{		
		// Scans the scout table from its last entry backward and starts the first scout the club
		// can afford in both Money and Grade; the return skips the match fallback below. Example:
		// Money 500 and Grade 3, with entries (100, 1) then (800, 2), picks the first entry,
		// because the second costs too much.
		List<ScoutData> scouts = LocalDataManager.Instance.DataBank.ScoutDB.DataList;
		for (int i = scouts.Count - 1; i >= 0; i--)
		{
			if(testData.tribeInst.Money >= scouts[i].Money &&
				testData.tribeInst.Grade >= scouts[i].Grade)
			{
				int ScoutID = scouts[i].ID;
				TestPrint.Print(_path, "已经招募次数" + testData.ZhaoMuCount);
				TestPrint.Print(_path, "发起一次新的招募： 消费了" + scouts[i].Money);

				ScoutInfoParser.SubmitCreateScoutInst(AccountInfo.TribeInstID, ScoutID, OnCreateScout); 
				return;				
			}
		}
		TestPrint.Print(_path, "无法招募直接开始比赛，剩余的钱：" + testData.tribeInst.Money);
		StartMatch();
	}

	void StartMatch()
	{
		TestPrint.Print(_path, "获取当前所在联赛数据");
		TribeInfoParser.SubmitGetCurLeagueInst(testData.teamInst.TribeInstID, OnGetLeagueInst);
	}

    void OnCreateScout(ScoutInst scoutInst)
    {
        if (scoutInst != null)
        {
			testData.ZhaoMuCount ++; 
			TestPrint.Print(_path, "使用钻石立即完成本次招募：" + scoutInst.ID);
			// Fetching the scout instance gives its candidate player list to OnGoBack.
			ScoutInfoParser.SubmitGetInst(AccountInfo.TribeInstID, scoutInst.ID, OnGoBack);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnCreateScout, NO TRIBE!!!");
        }
    }

    void OnGoBack(ScoutInst scoutInst)
    {
        if (scoutInst != null)
        {
			testData.scoutInst = scoutInst;

            // Resets the shared counter for the candidate batch; clearing QianYuePlayers keeps
            // candidates from an earlier scout from being signed again.
            testData.index = 0;
            testData.count= scoutInst.PlayerList.Count;
			testData.QianYuePlayers.Clear();

            foreach(int playerId in scoutInst.PlayerList)
            {
                // These requests run in parallel, and OnGetPlayerInst counts arrivals against
                // count to know when the batch is complete.
                PlayerInfoParser.SubmitGetInst(0, playerId, OnGetPlayerInst);
            }    
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGoBack, NO TRIBE!!!");
        }
    }

    void OnGetMyPlayerInst(PlayerInst playerInst)
    {
        if (playerInst != null)
        {
			testData.myPlayers.Add(playerInst);
			testData.index++;
            // Acts only after every squad player has arrived, since replies may come in any order.
            if (testData.count == testData.index)
            {
				// Ascending by Star, with ties broken by ID, so the order does not depend on
				// arrival order. Example: stars 3, 4 and 2 sort to 2, 3, 4, and myPlayers[0] has
				// Star 2, which is not 4, so a scout is tried.
				testData.myPlayers.Sort ((PlayerInst x, PlayerInst y) => {
					int result = x.Star.CompareTo(y.Star);
					if(result == 0)
					{
						result = x.ID.CompareTo(y.ID);
					}
					return result;
				});
				if(testData.myPlayers[0].Star != 4)
				{
					ZhaoMu();
				}
				else
				{
					TestPrint.Print(_path, "已经是全满星 队员");
					StartMatch();
				}
            }
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetPlayerInst, NO TRIBE!!!");
        }
    }

	void OnGetPlayerInst(PlayerInst playerInst)
	{
		if (playerInst != null)
		{
			testData.index++;
			// Keeps the candidate if any squad player has a lower Star; index counts every
			// arrival, kept or not.
			for(int i = testData.myPlayers.Count - 1; i >= 0; i--)
			{
				if(playerInst.Star > testData.myPlayers[i].Star)
				{
					testData.QianYuePlayers.Add(playerInst);
					break;
				}
			}
			if (testData.count == testData.index)
			{
				if(testData.QianYuePlayers.Count > 0)
				{
					TestPrint.Print(_path, "开始签约选手");
					// index and count now walk the kept candidates instead of counting arrivals.
					testData.index = 0;
					testData.count = testData.QianYuePlayers.Count;
					QianYue();
				}
				else
				{
					TestPrint.Print(_path, "没有值得签约的选手，开始比赛");
					StartMatch();
				}
			}
		}
		else
		{
			CommonLocal.DebugLog(LogLevel.Log, "OnGetPlayerInst, NO TRIBE!!!");
		}
	}

	/// <summary>
	/// Signs one kept candidate per call. The next call comes from OnChangePlayerPosition, or at
	/// once when no squad player is weaker than the candidate any more. When index reaches count,
	/// the scout is finished and a match starts.
	/// </summary>
	void QianYue()
	{
		// Once every candidate is handled, finishing the scout leads through OnFinish to a match.
		if(testData.count == testData.index)
		{
			TestPrint.Print(_path, "结束本次招募（删除招募数据）");
			ScoutInfoParser.SubmitFinishScount(AccountInfo.TribeInstID, testData.scoutInst.ID, OnFinish);
			return;
		}
		testData.QianYuePos = -1;
		PlayerInst playerInst = testData.QianYuePlayers[testData.index];
		// Scans the ascending squad from its strongest end, so the chosen slot belongs to the
		// strongest player still below the candidate. Example: with squad stars 2, 3 and 4, a
		// 5-star candidate takes the 4-star player's position, and a 3-star candidate takes the
		// 2-star player's position.
		for(int i = testData.myPlayers.Count - 1; i >= 0; i--)
		{
			if(playerInst.Star > testData.myPlayers[i].Star)
			{
				testData.QianYuePos = testData.myPlayers[i].Position;
				break;
			}
		}
        if (testData.QianYuePos != -1)
        {
            ScoutInfoParser.SubmitSignPlayer(AccountInfo.TribeInstID, testData.scoutInst.ID, playerInst.ID, OnSignPlayer);
        }
		// index moves forward before the sign reply returns, so the QianYue call in
		// OnChangePlayerPosition goes on to the next candidate.
		testData.index++;
		if (testData.QianYuePos == -1)
		{
			// With no slot, for example because earlier swaps raised the squad, the candidate is
			// skipped at once by a direct call.
			QianYue();
		}
	}

	void OnSignPlayer(PlayerInst playerInst)
	{
		// QianYuePos still holds the slot QianYue chose, because nothing changes it until the next
		// QianYue call.
		TribeInfoParser.SubmitChangePlayerPosition(testData.tribeInst.ID, playerInst.ID, testData.QianYuePos, OnChangePlayerPosition);
	}

	void OnChangePlayerPosition(PlayerInstData playerInstData)
	{
        if (playerInstData != null)
        {
            int sign = 0;
            int remove = 1;
            // The reply holds the two swapped players. The one with Position 0 is treated as
            // leaving and the other as joining, and the leaving player is replaced by ID in
            // myPlayers.
            if (playerInstData.DataList[0].Position == 0)
            {
                sign = 1;
                remove = 0;
            }
            for(int i = testData.myPlayers.Count - 1; i >= 0; i--)
			{
                if (testData.myPlayers[i].ID == playerInstData.DataList[remove].ID)
                {
                    testData.myPlayers[i] = playerInstData.DataList[sign];
                    break;
                }
			}
			// Sorting again keeps myPlayers ascending, which the backward scan in QianYue relies
			// on.
			testData.myPlayers.Sort ((PlayerInst x, PlayerInst y) => {
				int result = x.Star.CompareTo(y.Star);
				if(result == 0)
				{
					result = x.ID.CompareTo(y.ID);
				}
				return result;
			});
			QianYue();
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnChangePlayerPosition, NO TRIBE!!!");
        }

	}

	void OnFinish(bool result)
	{
		StartMatch();
	}

    void OnGetTeamInst(TeamInst teamInst)
    {
        if (teamInst != null)
        {
			// Clearing here lets each cycle rebuild the squad from the server.
			testData.myPlayers.Clear ();
			testData.teamInst = teamInst;

			testData.index = 0;
            testData.count= teamInst.PlayerList.Count;
            
            for (int i = 0; i < teamInst.PlayerList.Count; ++i )
            {
				PlayerInfoParser.SubmitGetInst(teamInst.ID, teamInst.PlayerList[i], OnGetMyPlayerInst);
            }    
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetTeamInst, NO TRIBE!!!");
        }
    }

    void OnGetLeagueInst(LeagueInst leagueInst)
    {
        if (leagueInst != null)
        {
			TestPrint.Print(_path, "当前联赛ID:" + leagueInst.ID);
			TestPrint.Print(_path, "当前联赛等级:" + leagueInst.Grade + "  我的排名:"+testData.Rank + "当前轮数"+leagueInst.CurRound);
            
			// After the round where CurRound equals Rounds - 1 (for Rounds 14, CurRound 13),
			// rewards are claimed and the cycle restarts without a match.
			if(leagueInst.MyState == LeagueStateEnum.AfterRound && leagueInst.CurRound == leagueInst.Rounds-1)
			{
				LeagueInfoParser.SubmitGetLeagueReward(testData.tribeInst.ID, leagueInst.ID, OnGetLeaugeRewards);
				return;
			}
			else if (leagueInst.Grade == 10 && testData.Rank == 1)
			{
				// End of the run: nothing further is requested.
				TestPrint.Print(_path, "GameOver:");
				return;
			}
			// Stored only when a match will be played; OnStartMatch and OnFinalResult read it
			// later.
			testData.leagueInst = leagueInst;

			TestPrint.Print(_path, "获取当前比赛数据。");
			LeagueInfoParser.SubmitGetCurMatchInst(testData.tribeInst.ID, leagueInst.ID, OnGetCurMatch);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetLeagueInst, NO TRIBE!!!");
        }
    }

	void OnGetLeaugeRewards(Dictionary<int, int> rewards)
	{
		TestPrint.Print(_path, "一轮比赛结束。领奖。。。。。。");
		TestPrint.Print(_path, "开始新的一轮比赛。");
		testData.Rank = -1;
		TeamInfoParser.SubmitGetInst(testData.tribeInst.TeamInstID, OnGetTeamInst);
	}

    void OnGetCurMatch(MatchInst matchInst)
    {
        if (matchInst != null)
        {
            testData.matchInst = matchInst;

            TestPrint.Print(_path, "开始比赛: MatchInstID" + matchInst.ID);
            // Team id 0 (no check of the club's day) and skip_prog true: the match is played
            // through at once.
            MatchInfoParser.SubmitStartMatch(matchInst.LeagueInstID, matchInst.ID, 0, true, OnStartMatch);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetCurMatch, NO TRIBE!!!");
        }
    }

    void OnStartMatch(MatchInst matchInst)
    {
        if (matchInst != null)
        {
            testData.matchInst = matchInst;

            TestPrint.Print(_path, "结束比赛:" + matchInst.ID);
            MatchInfoParser.SubmitEndMatch(testData.leagueInst.ID, matchInst.ID, OnEndMatch);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnStartMatch, NO TRIBE!!!");
        }
    }

    void OnEndMatch(MatchInst matchInst)
    {
        if (matchInst != null)
        {
            testData.matchInst = matchInst;
            TestPrint.Print(_path, "结束比赛:" + matchInst.ID);
            // Advancing the day returns the updated club, which replaces tribeInst so that the
            // next ZhaoMu checks current Money and Grade.
            TribeInfoParser.SubmitGoNextDay(testData.tribeInst.ID, OnFinalResult);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnEndMatch, NO TRIBE!!!");
        }
    }

    void OnFinalResult(TribeInst tribeInst)
    {
        if (tribeInst != null)
        {
            testData.tribeInst = tribeInst;

            TestPrint.Print(_path, "确认完成比赛，并前进一天.当前总天数：" + tribeInst.TotalDay);
            TestPrint.Print(_path, "当前周：" + tribeInst.Week + "天" + tribeInst.Day);

            // Uses the league stored in OnGetLeagueInst to read the standings after the day.
            LeagueRankInfoParser.SubmitGetLeagueRankList(testData.leagueInst.TribeInstID, testData.leagueInst.ID, OnGetLeagueRankList);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnFinalResult, NO TRIBE!!!");
        }
    }

    void OnGetLeagueRankList(LeagueRankInstData leagueRankInstData)
    {
        if (leagueRankInstData != null)
        {
            TestPrint.Print(_path, "获取当前联赛排行榜:" + leagueRankInstData.LeagueInstID);

            foreach (LeagueRankInst leagueRankInst in leagueRankInstData.DataList)
            {
                // If the team is not in the list, Rank keeps its previous value.
                if (leagueRankInst.TeamInstID == testData.teamInst.ID)
                {
                    testData.Rank = leagueRankInst.Rank;
                    break;
                }
            }

			TestPrint.Print(_path, "开始新的一轮比赛:");
			TestPrint.Print(_path, "获取俱乐部队伍数据:");

			// Goes back to OnGetTeamInst, which begins the next cycle.
			TeamInfoParser.SubmitGetInst(testData.tribeInst.TeamInstID, OnGetTeamInst);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnGetLeagueRankList, NO TRIBE!!!");
        }
    }
}

/// <summary>
/// Each Print opens the file in append mode, writes one timestamped line, echoes the text to the
/// Unity console and closes the file, so no handle stays open between calls.
/// </summary>
public class TestPrint
{
    static int line = 0;

    public static void Print(string path, string info)
    {      
        StreamWriter w = new StreamWriter(path, true);
        // DateTime.Now.ToString() gives local time in the current culture's format.
        string str = System.DateTime.Now.ToString() + ":   " + info;
        w.WriteLine(str);
        Debug.Log(info);
        w.Flush();
        w.Close();
    }
}
