// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount, DCEvent, DCReportMode,
// DCVirtualCurrency): every call is accepted and nothing is recorded or sent.
public enum DCReportMode
{
    DC_AFTER_LOGIN = 1,
}

public class DCAgent
{
    private static readonly DCAgent s_Instance = new DCAgent();
    public static DCAgent getInstance() { return s_Instance; }
    public void initWithAppIdAndChannelId(string appId, string channelId) { }
    public static void setReportMode(DCReportMode mode) { }
    public static void setVersion(string version) { }
    public static void setDebugMode(bool debug) { }
    public static void onKillProcessOrExit() { }
}

public class DCAccount
{
    public static void login(string accountId) { }
    public static void logout() { }
}

public class DCEvent
{
    public static void onEvent(string eventId) { }
}

public class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType) { }
}
