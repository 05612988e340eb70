/*
 * Overlays a char with two bytes, at offsets 0 and 1, each readable separately.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharUnion
{
[FieldOffset(1)]
public byte HighByte;
[FieldOffset(0)]
public byte LowByte;
[FieldOffset(0)]
public char AsChar;
}
