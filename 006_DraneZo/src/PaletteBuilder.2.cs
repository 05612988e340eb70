/*
 * Builds a 256-row lookup table that turns each byte of packed palette indices into the 15-bit
 * colours of its pixels, two bytes per pixel, low byte first.
 */
#pragma warning disable 1591, 0108

internal sealed class PaletteBuilder : PaletteBase
{
	protected override byte[][] BuildColorTable(int[] palette)
	{
		int index = 0;
		byte[][] table = new byte[256][];
		int rowLength = bzka * bzkc;
		for (index = 0; index < 256; index++)
		{
			table[index] = new byte[rowLength];
			int offset = 0;
			for (int pixel = 0; pixel < bzkc; pixel++)
			{
				// Index fields are read from the high bits of the byte downward.
				int colorIndex = (index >> (8 - (pixel + 1) * ewbg)) & bzkd;
				int rgb = palette[colorIndex];
				int red = (rgb >> 16) & 0xFF;
				int green = (rgb >> 8) & 0xFF;
				int blue = rgb & 0xFF;
				// Each channel is scaled from 0–255 to 0–31 with rounding; red 128 gives 16.06, so
				// 16. Blue fills bits 0–4, green bits 5–9 and red bits 10–14.
				int packed = (31 & (int)(blue / 8.225806451612904 + 0.5)) | ((31 & (int)(green / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)(red / 8.225806451612904 + 0.5)) << 10);
				table[index][offset++] = (byte)(packed & 0xFF);
				table[index][offset++] = (byte)((packed & 0xFF00) >> 8);
			}
		}
		return table;
	}
}
