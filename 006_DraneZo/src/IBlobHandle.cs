/*
 * Script-visible blob contract exposing size, MIME type and slicing under the tags "size", "type"
 * and "slice".
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Object)]
internal interface IBlobHandle
{
	[Tag("size")]
	ulong Size2 { get; }

	[Tag("type")]
	string MimeType { get; }

	[Tag("slice")]
	IBlobHandle Slice(ulong start, ulong end, string contentType);
}
