/*
 * Overlays a two-byte char with its bytes. On little-endian hardware, Character 0x0141 reads as
 * LowByte 0x41 and HighByte 0x01.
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
    public char Character;
}
