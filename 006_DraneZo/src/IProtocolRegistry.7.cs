/// <summary>
/// Script-visible registration and removal of a URL handler for a scheme.
/// </summary>
[Scriptable]
[Dom]
internal interface IProtocolRegistry
{
    [SvgElement("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);
    [SvgElement("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
