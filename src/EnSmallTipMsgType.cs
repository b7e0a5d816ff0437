/// <summary>
/// Kinds of small tip message. Callers pass them where UIPublicSmallTip.AddMsg takes its extra
/// length, so they are int constants.
/// </summary>
public class EnSmallTipMsgType
{
    public const int Gold = 0;
}
