/// <summary>
/// DOM methods that register and unregister a protocol handler, each taking two string arguments.
/// </summary>
[DomInterface]
[DomMethod]
internal interface INavigatorHandlers
{
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(string p0, string p1);
    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string p0, string p1);
}
