/// <summary>
/// Registers and unregisters an href handler for a protocol string, each method tagged with its
/// lower camel case name.
/// </summary>
[osf]
[exh]
internal interface IProtocolHandlerRegistry
{
	[qua("registerProtocolHandler")]
	void RegisterProtocolHandler(string protocol, string href);

	[qua("unregisterProtocolHandler")]
	void UnregisterProtocolHandler(string protocol, string href);
}
