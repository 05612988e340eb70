/// <summary>
/// Two void methods that each take two strings, tagged with the ElementName names
/// registerProtocolHandler and unregisterProtocolHandler.
/// </summary>
[global::ElementMarker]
[global::nic]
internal interface IProtocolHandlers
{
    [global::ElementName("registerProtocolHandler")]
    void RegisterProtocolHandler(
        string p0,
        string p1);

    [global::ElementName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(
        string p0,
        string p1);
}
