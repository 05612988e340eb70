/// <summary>
/// Overlays a char with its two bytes at offsets 0 and 1.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct PixelUnion
{
    [System.Runtime.InteropServices.FieldOffset(1)]
    public byte High;

    [System.Runtime.InteropServices.FieldOffset(0)]
    public byte Low;

    /// <summary>
    /// On little-endian hosts, 'A' (0x0041) sets Low to 0x41 and High to 0.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    public char Character;
}
