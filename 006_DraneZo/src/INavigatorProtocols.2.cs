/// <summary>
/// Register and unregister take the same scheme and url, so undoing a registration needs the
/// identical pair.
/// </summary>
[ElementMarker]
[bdb]
internal interface INavigatorProtocols
{
    /// <summary>registerProtocolHandler</summary>
    /// <param name="scheme">scheme</param>
    /// <param name="url">url</param>
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);
    /// <summary>unregisterProtocolHandler</summary>
    /// <param name="scheme">scheme</param>
    /// <param name="url">url</param>
    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
