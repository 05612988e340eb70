/*
 * Overlays a char with its two bytes using explicit field offsets.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct UnionValue
{
	[FieldOffset(1)]
	public byte HighByte;

	[FieldOffset(0)]
	public byte LowByte;

	/// <summary>
	/// On a little-endian machine, CharValue 'A' (0x0041) gives LowByte 0x41 and HighByte 0x00.
	/// </summary>
	[FieldOffset(0)]
	public char CharValue;
}
