/*
 * Overlays two bytes on one UTF-16 char, so either view can be read or written.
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
    public char Character;
}
