/*
 * Remaps packed pixel indices of cqqd bits each through a 256-entry table, so ExpandPackedIndices
 * can translate a whole source byte with one lookup. BuildLookupTable must fill lookupTable first.
 * In the Gray case it maps values through levels from cqqs, and otherwise through cqqg colors and
 * then cqqh indices.
 */
using System;

internal sealed class IndexPaletteConverter : PixelConverter
{
	private byte[] lookupTable;

	protected override void BuildLookupTable()
	{
		// Both palettes are checked even on the Gray path, which uses neither of them.
		if (cqqg == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75467358));
		}
		if (cqqh == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75467306));
		}
		lookupTable = new byte[256];
		// With cqqd = 2 this gives 4 levels, mask 3 and 4 values per byte, read with shifts 6, 4,
		// 2 and 0.
		int levelCount = (int)Math.Pow(2.0, cqqd);
		int mask = levelCount - 1;
		int valuesPerByte = 8 / cqqd;
		if (cqqi == hrn.Gray)
		{
			byte[] levels = cqqs(cqqj, cqqc, cqqc, levelCount, levelCount);
			for (int i = 0; i < 256; i++)
			{
				int shift = 8 - cqqd;
				byte packed = 0;
				for (int j = 0; j < valuesPerByte; j++)
				{
					int index = (i >> shift) & mask;
					int level = levels[index];
					packed |= (byte)(level << shift);
					shift -= cqqd;
				}
				lookupTable[i] = packed;
			}
		}
		else
		{
			int[] colors = PixelConverter.cqqr(cqqg, cqqd).bxqt();
			LookupTable paletteLookup = new LookupTable(cqqh);
			for (int k = 0; k < 256; k++)
			{
				int shift = 8 - cqqd;
				byte packed = 0;
				for (int l = 0; l < valuesPerByte; l++)
				{
					int index = (k >> shift) & mask;
					int color = colors[index];
					int paletteIndex = paletteLookup.bxqw(color);
					// An index that does not fit in cqqd bits is replaced by cqqk.
					if (paletteIndex > mask)
					{
						paletteIndex = cqqk;
					}
					packed |= (byte)(paletteIndex << shift);
					shift -= cqqd;
				}
				lookupTable[k] = packed;
			}
		}
	}

	protected override void ExpandPackedIndices(byte[] src, int off, int bytesPerLine, int width, int height, byte[] dest, int targetPos, int scaleLength)
	{
		// bytesPerLine acts as a bit offset: with 0, width 10 and cqqd 2, lastByte is 19 / 8 = 2
		// and firstByte is 0, so three bytes per row are translated.
		int lastByte = (bytesPerLine + width * cqqd - 1) / 8;
		int firstByte = bytesPerLine / 8;
		int byteCount = lastByte - firstByte + 1;
		for (int i = 0; i < height; i++)
		{
			int rowStart = off + cqqa * i;
			int targetStart = i * scaleLength + targetPos;
			for (int j = 0; j < byteCount; j++)
			{
				byte b = lookupTable[src[rowStart + j]];
				dest[targetStart + j] = b;
			}
		}
	}
}
