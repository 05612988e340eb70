/// <summary>
/// Script-visible registerProtocolHandler and unregisterProtocolHandler, each taking a scheme and a
/// URL string as in the browser API.
/// </summary>
[AccessHint]
[Stable]
interface INavigatorContentUtils
{
    [ScriptName("registerProtocolHandler")]
    void RegisterProtocolHandler(string p0, string p1);
    [ScriptName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string p0, string p1);
}
