/*
 * Reads one positioned color entry: two 32-bit coordinates, then four 16-bit channels of which
 * only the high byte is kept.
 */
using System.Drawing;
namespace Aspose.Cells;
internal sealed class ColorEntry
{
	internal readonly int x;

	internal readonly int y;

	internal readonly Color color;

	internal ColorEntry(ExtendedBinaryInput reader)
	{
		x = reader.ReadInt32();
		y = reader.ReadInt32();
		// A channel of 0x80FF becomes 0x80. Alpha is read last but passed first to FromArgb.
		int num = (byte)(reader.ReadUInt16() >> 8);
		int num2 = (byte)(reader.ReadUInt16() >> 8);
		int num3 = (byte)(reader.ReadUInt16() >> 8);
		int num4 = (byte)(reader.ReadUInt16() >> 8);
		color = Color.FromArgb(num4, num, num2, num3);
	}
}
