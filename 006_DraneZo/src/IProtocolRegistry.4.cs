/// <summary>
/// Script-exposed pair of methods that register and unregister a protocol handler, each taking two
/// strings, with DOM names matching the method names.
/// </summary>
[Exposed]
[Css]
internal interface IProtocolRegistry
{
    [DomName("registerProtocolHandler")]
    void registerProtocolHandler(string p0, string p1);

    [DomName("unregisterProtocolHandler")]
    void unregisterProtocolHandler(string p0, string p1);
}
