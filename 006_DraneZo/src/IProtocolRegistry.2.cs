/// <summary>
/// Script-facing registry that registers and unregisters a handler URL for a scheme.
/// </summary>
[DomInterface]
[Bindable]
internal interface IProtocolRegistry
{
	[JsName("registerProtocolHandler")]
	void RegisterProtocolHandler(string scheme, string url);

	[JsName("unregisterProtocolHandler")]
	void UnregisterProtocolHandler(string scheme, string url);
}
