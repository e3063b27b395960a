namespace PriroNex.Model
{
    /// <summary>
    /// Game kind of teams, players and leagues; the Type column of the player and team tables.
    /// </summary>
    public enum GameTypeEnum
    {
        LOL = 1,
    }

    /// <summary>
    /// Line-up slot of a player: 0 is on the bench, 1 to 5 are the slots.
    /// </summary>
    public enum PositionTypeEnum
    {
        None = 0,
    }

    /// <summary>
    /// New players never set a state, so Normal must be 0.
    /// </summary>
    public enum PlayerStateEnum
    {
        Normal = 0,
        Listing = 1,
        Work = 2,
    }

    public enum PlayerSexEnum
    {
        Female = 0,
        Male = 1,
    }

    /// <summary>
    /// A match is created Ready, which the next-round lookup reads as Wait and the talk screen as
    /// Prepare: the slot machine and the first half run there, and StartMatch puts a match that is
    /// played on screen back to Prepare. The first half (or the whole match when skipped) stops it
    /// as State_Stop, read as Start by the talk game of the second half and by EndMatch. Complete
    /// is written at its end, where the client reads End; Init is never written.
    /// </summary>
    public enum MatchStateEnum
    {
        Ready = 0,
        Wait = Ready,
        Prepare = Ready,
        Start = 1,
        State_Stop = Start,
        Init = 2,
        Complete = 3,
        End = Complete,
    }

    /// <summary>
    /// Kinds of match events; each equals the MatchEventTypeEnum of the event rows it comes from.
    /// </summary>
    public enum MatchProgTypeEnum
    {
        None = 0,
        Eco = 1,
        Kill = 2,
        Tower = 3,
        Home = 4,
        MomentunWin = 5,
        Game = 6,
    }

    public enum ScoutStateEnum
    {
        Start = 0,
        Back = 1,
        Finish = 2,
    }

    /// <summary>
    /// Finished is written by the rules where the client reads Finish.
    /// </summary>
    public enum BussinessStateEnum
    {
        Start = 0,
        Back = 1,
        Finished = 2,
        Finish = Finished,
    }

    /// <summary>
    /// A round ends as Started, which the rules and the client read as AfterRound; the new-round
    /// reset writes 0, so Start is 0; while the round's other matches are played the league is
    /// WaitFinish, which GetCurLeagueInst waits out as LockBeforeAfter.
    /// </summary>
    public enum LeagueStateEnum
    {
        Start = 0,
        Started = 1,
        AfterRound = Started,
        WaitFinish = 2,
        LockBeforeAfter = WaitFinish,
        Finished = 3,
    }

    public enum WorkStateEnum
    {
        Start = 0,
        Back = 1,
        Finish = 2,
    }

    /// <summary>
    /// Bit flags in TribeInst.ShareMask, which ShareToPayDebt raises from 0 by one.
    /// </summary>
    [System.Flags]
    public enum ShareEventEnum
    {
        NoMoney = 1,
    }

    public enum RankTypeEnum
    {
        Fans = 1,
    }

    public enum PayTypeEnum
    {
        ApplePay = 1,
        ALiPay = 2,
    }
}
