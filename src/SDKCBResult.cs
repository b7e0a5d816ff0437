/// <summary>
/// Result of a native SDK call (pay, share): result is "success", "fail", "cancel" or "nosure".
/// </summary>
public class SDKCBResult
{
    public string result = string.Empty;
    public string msg = string.Empty;
}
