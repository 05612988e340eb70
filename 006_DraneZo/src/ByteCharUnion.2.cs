/*
 * Overlays a char on two bytes; on little-endian hosts Low is its low-order byte and High its
 * high-order byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharUnion
{
    [FieldOffset(1)]
    public byte High;
    [FieldOffset(0)]
    public byte Low;
    [FieldOffset(0)]
    public char Value;
}
