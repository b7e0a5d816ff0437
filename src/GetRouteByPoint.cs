using System;

/// <summary>
/// One route of a scene (OneScenePath): a RE_getroute that StartRun starts under its own
/// fathername and addname, calling back when the route is written.
/// </summary>
public class GetRouteByPoint : RE_getroute
{
    public void StartRun(Action AcDoneCallBack)
    {
        SetBegin(fathername, addname, AcDoneCallBack);
    }
}
