/// <summary>
/// A basic interface for PROTOCOL HANDLER methods.
/// </summary>
[Dom]
[Definition]
internal interface IProtocolRegistry
{
    /// <summary>
    /// ApiName binds these members to their script-facing lower-camel-case names.
    /// </summary>
    [ApiName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);

    [ApiName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
