// Stand-in for the DataEye analytics SDK: there is no analytics service here, so every call is
// accepted and the data dropped. DCAgent.getInstance returns one shared agent.

public enum DCAccountType
{
    DC_Registered = 1
}

public enum DCGender
{
}

public enum DCReportMode
{
    DC_AFTER_LOGIN = 2
}

public enum DCTaskType
{
}

public class DCAgent
{
    private static readonly DCAgent s_Instance = new DCAgent();

    public static DCAgent getInstance()
    {
        return s_Instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
    }

    public static void setReportMode(DCReportMode mode)
    {
    }

    public static void reportError(string title, string error)
    {
    }
}

public class DCAccount
{
    public static void login(string accountId, string gameServer)
    {
    }

    public static void setAccountType(DCAccountType type)
    {
    }

    public static void setLevel(int level)
    {
    }

    public static void setGameServer(string gameServer)
    {
    }
}

public class DCCoin
{
    public static void setCoinNum(long total, string coinType)
    {
    }
}

public class DCEvent
{
    public static void onEvent(string eventId, string label)
    {
    }
}

public class DCLevels
{
    public static void begin(string levelId)
    {
    }

    public static void complete(string levelId)
    {
    }
}

public class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
    }
}
