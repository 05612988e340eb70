/// <summary>
/// Register and unregister calls, each taking two strings and each tagged with a camel-case
/// DomName.
/// </summary>
[Exposed]
[Scriptable]
internal interface IProtocolHandlers
{
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(string p0, string p1);

    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string p0, string p1);
}
