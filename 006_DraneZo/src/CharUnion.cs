/*
 * Overlays a char on its two bytes so each half can be read or set directly.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct CharUnion
{
	/// <summary>
	/// Offset 1 is the high half only on little-endian hardware; there 'A' (0x0041) gives 0x00 here
	/// and 0x41 at offset 0.
	/// </summary>
	[FieldOffset(1)]
	public byte HighByte;

	[FieldOffset(0)]
	public byte LowByte;

	[FieldOffset(0)]
	public char Character;
}
