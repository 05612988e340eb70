/// <summary>
/// Registers and unregisters a URL for a scheme, exposed under the camelCase names given by
/// CssName.
/// </summary>
[ComVisible]
[Dom]
internal interface IProtocolHandlerRegistry
{
	[CssName("registerProtocolHandler")]
	void RegisterProtocolHandler(string scheme, string url);

	[CssName("unregisterProtocolHandler")]
	void UnregisterProtocolHandler(string scheme, string url);
}
