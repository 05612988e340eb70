/*
 * Overlays two bytes onto one char, letting code split or join them.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharOverlay {
    [FieldOffset( 1 ) ]
    public byte HighByte;
    [FieldOffset(0)]
    public byte LowByte;
    [FieldOffset(0)]
    public char Character;
}
