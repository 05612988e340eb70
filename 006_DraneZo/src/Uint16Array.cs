/*
 * Exposes a buffer as unsigned 16-bit elements, each read or written through ArrayBuffer at
 * ByteOffset plus twice the index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Uint16Array")]
[Scope(ElementKind.Class)]
internal sealed class Uint16Array : TypedBuffer<ushort>
{
	[Tag("BYTES_PER_ELEMENT")]
	public static readonly byte BYTES_PER_ELEMENT = 2;

	public override ushort this[int index]
	{
		get
		{
			// With ByteOffset 8, index 3 covers the two bytes starting at 14.
			return ArrayBuffer.ReadUInt16(Buffer, ByteOffset + index * BYTES_PER_ELEMENT);
		}
		set
		{
			ArrayBuffer.WriteUInt16(Buffer, ByteOffset + index * BYTES_PER_ELEMENT, value);
		}
	}
}
