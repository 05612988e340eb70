/*
 * DOM-exposed slice with a size, content type, and a slice method taking start and end offsets and
 * a type.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface ISlice
{
	[DomName("size")]
	ulong Size { get; }

	[DomName("type")]
	string Type { get; }

	[DomName("slice")]
	ISlice Slice(ulong start, ulong end, string contentType);
}
