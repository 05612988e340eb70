/// <summary>
/// Registers and unregisters protocol handlers, each taking two strings, under camel-case serial
/// names.
/// </summary>
[Exclude]
[yov]
internal interface IProtocolRegistrar
{
    [SerialName("registerProtocolHandler")]
    void RegisterProtocolHandler(string p0, string p1);

    [SerialName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string p0, string p1);
}
