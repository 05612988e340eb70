/// <summary>
/// Scriptable browser API that registers and unregisters a URL handler for a scheme.
/// </summary>
[Scriptable]
[BrowserApi]
internal interface IProtocolRegistry
{
    [Tag("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);

    [Tag("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
