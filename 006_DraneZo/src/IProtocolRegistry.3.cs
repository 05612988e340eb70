/// <summary>
/// Script-exposed registration and unregistration of protocol handlers, each taking a scheme and a
/// URL string.
/// </summary>
[Exposed]
[Scriptable]
internal interface IProtocolRegistry
{
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);
    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
