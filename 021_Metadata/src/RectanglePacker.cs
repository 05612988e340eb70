/// <summary>
/// Packs a rectangle's left, top, right and bottom into a long as four 16-bit fields, from low to
/// high, and unpacks them as signed shorts; coordinates outside short range are truncated.
/// </summary>
internal static class RectanglePacker {
public static GalnoRas.Metadata.Common.Rectangle Unpack(long value) {
short left = (short)(ushort)value;
short top = (short)(ushort)(value >> 16);
short right = (short)(ushort)(value >> 32);
short bottom = (short)(ushort)(value >> 48);
return GalnoRas.Metadata.Common.Rectangle.FromLTRB(left, top, right, bottom);
}
public static long Pack(GalnoRas.Metadata.Common.Rectangle rectangle) {
return (ushort)(short)rectangle.Left | (long)(ushort)(short)rectangle.Top << 16 | (long)(ushort)(short)rectangle.Right << 32 | (long)(ushort)(short)rectangle.Bottom << 48;
}
}
