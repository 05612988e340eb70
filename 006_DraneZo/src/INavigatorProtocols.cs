/// <summary>
/// Provides methods to handle protocols (http, https..).
/// </summary>
[Scriptable]
[BrowserWindow]
internal interface INavigatorProtocols
{
    /// <summary>
    /// Used to indicate that the given protocol requires special handling by the user agent.
    /// </summary>
    /// <param name="scheme">The URI scheme of the protocol. This must be an ASCII lower case string.</param>
    /// <param name="uri">The URI template (which, in addition to %s may contain %id %name etc).</param>
    [ScriptName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string uri);

    /// <summary>
    /// Used to indicate that the user is no longer interested in the user agent handling the given protocol.
    /// </summary>
    /// <param name="scheme">The URI scheme of the protocol. This must be an ASCII lower case string.</param>
    /// <param name="uri">The URI template (which, in addition to %s may contain %id %name etc).</param>
    [ScriptName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string uri);
}
