namespace PriroNex.Control
{
    /// <summary>
    /// Steps of the match simulation. The first half, which the client asks for, is the Start
    /// step the simulation reads: it begins the match and stops it for the talk game.
    /// </summary>
    public enum MatchProgStepEnum
    {
        Start,
        FirstHalf = Start,
        SecondHalf,
        LittleGame,
        Skip,
    }

    /// <summary>
    /// Kind of a money flow: the key of TribeInst.IncomeFlows, OutcomeFlows and LastMoneyType.
    /// </summary>
    public enum MoneyEventEnum
    {
        Scout = 1,
        FirePlayer = 2,
        UpgradeTribe = 3,
        PaySalary = 4,
        Bussiness = 5,
        BussinessGoBack = 6,
        Work = 7,
        WorkGoBack = 8,
        MatchWin = 9,
        LeagueReward = 10,
        SlotGame = 11,
        TalkGame = 12,
        Story = 13,
        BuyGoods = 14,
        Table = 15,
        PayRMB = 16,
    }

    /// <summary>
    /// Keys of a team's attribute sums: intel, reaction, growth and teamwork, in that order.
    /// </summary>
    public enum PositionEnum
    {
        Top = 0,
        Jungle = 1,
        Middle = 2,
        ADC = 3,
    }

    /// <summary>
    /// League grade, 1 to 10; a new club starts in the first.
    /// </summary>
    public enum LeagueEnum
    {
        Primary = 1,
    }

    public enum LeagueModeEnum
    {
        Mode1 = 1,
    }

    public enum MatchSideEnum
    {
        None = 0,
    }

    public enum MatchTypeEnum
    {
        LeagueMatch = 1,
    }

    /// <summary>
    /// Type column of the match event rows, equal to the MatchProgTypeEnum the event becomes.
    /// </summary>
    public enum MatchEventTypeEnum
    {
        EventType_Eco = 1,
        EventType_Kill = 2,
        EventType_Tower = 3,
        EventType_GameResult = 4,
        EventType_MomentunWin = 5,
    }

    /// <summary>
    /// Type column of the match talk rows; 0 is the plain talk.
    /// </summary>
    public enum TalkTypeEnum
    {
        HuoLi = 1,
        ShouBi = 2,
    }

    /// <summary>
    /// Reward keys, read back as LocalData.ProductTypeEnum.
    /// </summary>
    public enum ItemTypeEnum
    {
        Money = 4,
        Fans = 5,
    }

    public enum PlayerPropEnum
    {
        Money = 4,
        Fans = 5,
    }
}
