/*
 * Overlays two bytes on one 16-bit char, so a character can be read or built byte by byte. On a
 * little-endian machine, a Value of 0x0041 gives LowByte 0x41 and HighByte 0.
 */
using System.Runtime.InteropServices;

[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct ByteCharUnion
{
	[FieldOffset(1)]
	public byte HighByte;

	[FieldOffset(0)]
	public byte LowByte;

	[FieldOffset(0)]
	public char Value;
}
