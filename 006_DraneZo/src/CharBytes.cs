using System.Runtime.InteropServices;

/// <summary>
/// Overlays a char on two bytes: Low sits at offset 0 and High at offset 1. On little-endian, 'A'
/// (0x0041) gives Low 0x41 and High 0.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct CharBytes
{
    [FieldOffset(1)]
    public byte High;

    [FieldOffset(0)]
    public byte Low;

    [FieldOffset(0)]
    public char Value;
}
