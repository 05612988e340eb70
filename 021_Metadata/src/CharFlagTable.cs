/// <summary>
/// Classifies 16-bit marker codes by their high byte and a lookup of the low byte.
/// </summary>
internal static class CharFlagTable
{
    private static System.Collections.Generic.Dictionary<byte, bool>
    markerTable = new System.Collections.Generic.Dictionary<byte, bool>()
    { { 192, false }, { 193, false }, { 194, false }, { 195, false }, { 197, false }, { 198, false }, { 199, false }, { 200, false }, { 201, false }, { 202, false }, { 203, false }, { 205, false }, { 206, false }, { 207, false }, { 196, false }, { 204, false }, { 208, true }, { 209, true }, { 210, true }, { 211, true }, { 212, true }, { 213, true }, { 214, true }, { 215, true }, { 216, true }, { 217, true }, { 218, false }, { 219, false }, { 220, false }, { 221, false }, { 222, false }, { 223, false }, { 224, false }, { 225, false }, { 226, false }, { 227, false }, { 228, false }, { 229, false }, { 230, false }, { 231, false }, { 232, false }, { 233, false }, { 234, false }, { 235, false }, { 236, false }, { 237, false }, { 238, false }, { 239, false }, { 247, false }, { 248, false }, { 249, false }, { 250, false }, { 251, false }, { 252, false }, { 253, false }, { 254, false }, { 1, true }, { 240, false }, { 241, false }, { 242, false }, { 243, false }, { 244, false }, { 245, false }, { 246, false } };
    /// <summary>
    /// A code counts only when its high byte is 255 and its low byte is listed. For example, 0xFFD8
    /// is true and 0x00D8 is false.
    /// </summary>
    internal static bool HasFlag(ushort value)
    {
        if (value >> 8 == 255)
            return markerTable.ContainsKey(GetLowByte(value));
        return false;
    }
    /// <summary>
    /// Looks up only the low byte and throws KeyNotFoundException for unlisted bytes, so check
    /// HasFlag first.
    /// </summary>
    internal static bool IsNotFlagged(ushort value)
    {
        return !markerTable[GetLowByte(value)];
    }
    internal static JpegMarker ToCharClass(ushort value)
    {
        // The cast keeps only the low byte.
        return (JpegMarker)GetLowByte(value);
    }
    private static byte GetLowByte(ushort value)
    {
        return (byte)value;
    }
}
