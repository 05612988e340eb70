/*
 * COM-visible, script-exposed interface with a single read-only href property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ILinkElement {
	[DomName("href")]
	aapn Href2 { get; }
}
