// Stand-in for the Tencent Bugly Unity plugin (BuglyAgent): records its settings, reports nothing.
public static class BuglyAgent
{
    public static string AppId, UserId, Channel, Version, User;
    public static long Delay;
    public static bool DebugMode, ExceptionHandlerEnabled;

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        Channel = channel;
        Version = version;
        User = user;
        Delay = delay;
    }

    public static void ConfigDebugMode(bool enable) { DebugMode = enable; }
    public static void InitWithAppId(string appId) { AppId = appId; }
    /// <summary>
    /// This stub only sets a flag, while Bugly registers handlers that report uncaught exceptions.
    /// </summary>
    public static void EnableExceptionHandler() { ExceptionHandlerEnabled = true; }
    public static void SetUserId(string userId) { UserId = userId; }
}
