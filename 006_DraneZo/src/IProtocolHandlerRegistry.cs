/// <summary>
/// Exposes registerProtocolHandler and unregisterProtocolHandler to script. Each takes a URL scheme
/// and a handler URL.
/// </summary>
[Exposed]
[ComVisibleWrapper]
internal interface IProtocolHandlerRegistry
{
    [BindingName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);

    [BindingName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
