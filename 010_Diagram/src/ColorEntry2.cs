/*
 * Reads one color entry: two 32-bit integers, then four 16-bit channels in red, green, blue, alpha
 * order, each reduced to its high byte.
 */
using System.Drawing;

internal sealed class ColorEntry2
{
    internal readonly int left;

    internal readonly int top;

    internal readonly Color color;

    internal ColorEntry2(ExtendedBinaryReader2 reader)
    {
        left = reader.ReadInt32();
        top = reader.ReadInt32();
        // Shifting right by 8 keeps only the high byte, so 0xFF80 becomes 255.
        int red = (byte)(reader.ReadUInt16() >> 8);
        int green = (byte)(reader.ReadUInt16() >> 8);
        int blue = (byte)(reader.ReadUInt16() >> 8);
        int alpha = (byte)(reader.ReadUInt16() >> 8);
        color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
    }
}
