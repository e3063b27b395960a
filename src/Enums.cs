using PriroNex.Control;

/// <summary>
/// DebugLog prints a line whose level is at most the current one, so Log, the default, prints all.
/// </summary>
public enum LogLevel
{
    Error = 0,
    Warning = 1,
    Log = 2,
}

/// <summary>
/// Account server handlers, sent by name as "Handler=".
/// </summary>
public enum HandlerEnum
{
    LoginIMEI,
}

/// <summary>
/// The names build the background resource paths, e.g. "BG/home3", so they stay lower case.
/// </summary>
public enum BGTextureEnum
{
    home,
    match,
    scout,
}

public enum ShareReasonEnum
{
    ShareFirePlayer,
    ShareBroke,
}

public enum MapType
{
}

/// <summary>
/// The background track numbers of CommonLocal.PlayBgMusic.
/// </summary>
public enum BgMusicEnum
{
    DuringMatch = 2,
}

/// <summary>
/// Money flow kinds as the day's report groups them: the MoneyEventEnum keys of the club's flows,
/// and Remain, which no flow uses.
/// </summary>
public enum EMoneyLogTypeEnum
{
    Remain = 0,
    Scout = (int)MoneyEventEnum.Scout,
    UpgradeTribe = (int)MoneyEventEnum.UpgradeTribe,
    Busniess = (int)MoneyEventEnum.Bussiness,
    MatchWin = (int)MoneyEventEnum.MatchWin,
    MatchOther = (int)MoneyEventEnum.LeagueReward,
}

/// <summary>
/// Message ids of the requests sent by name.
/// </summary>
public enum ActionTypeEnum
{
    GetCurMatchInst = 13002,
    GetLeagueReward = 13003,
    FinishAndStartNextLeague = 13004,
    GetLeagueRankList = 15001,
    CreateBussinessInst = 18001,
    GetCurBussiness = 18002,
    GoBack = 18003,
    FinishBussiness = 18004,
    CreateListInst = 20001,
    RemoveListingInst = 20002,
    GetListingPlayers = 20003,
    TransferPlayerOnListing = 20004,
}

public enum MobileTypeEnum
{
}

public enum LoginErrorEnum
{
}

public enum Language
{
}
