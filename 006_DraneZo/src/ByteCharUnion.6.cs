/*
 * Explicit layout overlays LowByte at offset 0 and HighByte at offset 1 on one char. On
 * little-endian hardware, char 0x1234 reads as LowByte 0x34 and HighByte 0x12.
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
