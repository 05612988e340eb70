/*
 * Overlays two bytes on one UTF-16 char, so writing either view changes the other.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharUnion
{
    [FieldOffset(0)]
    public byte LowByte;
    [FieldOffset(1)]
    public byte HighByte;
    [FieldOffset(0)]
    public char Character;
}
