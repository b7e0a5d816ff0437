/// <summary>
/// Offers profiling hooks that do nothing: each Begin and End call returns at once, and neither
/// static flag is read here.
/// </summary>
public class ProfilerSample
{
    public static bool EnableProfilerSample = true;
    public static bool EnableFormatStringOutput = true;

    public static void BeginSample(string name)
    {
    }

    public static void BeginSample(string formatName, params object[] args)
    {
    }

    public static void EndSample()
    {
    }
}
