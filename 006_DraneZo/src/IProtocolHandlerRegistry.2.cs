/*
 * Script-facing registry for registering and unregistering protocol handlers, each call taking a
 * URL scheme and a handler URL.
 */
using System.Runtime.CompilerServices;

[InteropMarker]
[Restricted]
internal interface IProtocolHandlerRegistry
{
	[DomProperty("registerProtocolHandler")]
	void RegisterProtocolHandler(string scheme, string url);

	[DomProperty("unregisterProtocolHandler")]
	void UnregisterProtocolHandler(string scheme, string url);
}
