using System;
using System.Runtime.InteropServices;

/// <summary>
/// A structure to convert between System.Char and bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct PackedChar
{
    /// <summary>
    /// Low at offset 0 and High at offset 1 overlay Character. On little-endian hardware 'A'
    /// (0x0041) gives Low 0x41 and High 0x00.
    /// </summary>
    [FieldOffset(1)] public byte High;
    [FieldOffset(0)] public byte Low;

    [FieldOffset(0)] public Char Character;
}
