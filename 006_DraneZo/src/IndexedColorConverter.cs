/*
 * Converts three-channel pixels into packed palette indices. Each pixel's channels are combined
 * through lookup tables into an opaque ARGB color and matched to the nearest palette entry. Its
 * index is then shifted into a byte that is written once full or at the row's end.
 * InitializePalette must run first, since only it builds PaletteMap, IndexMask and ResetShift.
 */
using System;

internal sealed class IndexedColorConverter : ColorConverterBase2
{
	private byte BitAccumulator;

	private Palette PaletteMap;

	private int IndexMask;

	private int ResetShift;

	protected override void ConvertPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		// Bit position of the first index in its byte: with two pixels per byte, 4 bits per index
		// and startX 0 it is (2 - 0 - 1) × 4 = 4, the high nibble.
		int startShift = (PixelsPerByte - startX / BitsPerPixel % PixelsPerByte - 1) * OutputBitsPerPixel;
		DecodeIndexedPixels(source, sourceOffset, startX, width, height, destination, destinationOffset, destinationStride, startShift);
	}

	protected override void InitializePalette()
	{
		base.InitializePalette();
		// A palette is required whenever indices are 8 bits or fewer.
		if (OutputBitsPerPixel <= 8 && ColorTable == null)
		{
			throw new ArgumentNullException(StringTable.GetString(243916447));
		}
		PaletteMap = new Palette(ColorTable);
		// For 4 bits: 16 colors, mask 15, and each new byte restarts at shift 4.
		int colorCount = (int)Math.Pow(2.0, OutputBitsPerPixel);
		IndexMask = colorCount - 1;
		ResetShift = 8 - OutputBitsPerPixel;
	}

	protected void DecodeIndexedPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
	{
		int sourceIndex;
		int row = 0;
		while (row < height)
		{
			int rowStart = sourceOffset + SourceStride * row;
			int position = row * destinationStride + destinationOffset;
			int shift = startShift;
			int clampOffset = LookupTables.GetClampOffset();
			byte[] clampTable = LookupTables.GetClampTable();
			sourceIndex = rowStart;
			int column = 0;
			while (column < width)
			{
				byte luma = source[sourceIndex++];
				byte cb = source[sourceIndex++];
				byte cr = source[sourceIndex++];
				// Each channel adds table terms to the first component, and that sum, offset by
				// clampOffset, indexes clampTable to give the channel byte.
				int red = clampTable[clampOffset + luma + CrRedTable[cr]];
				int green = clampTable[clampOffset + luma + BitMath.ShiftRight(CbGreenTable[cb] + CrGreenTable[cr], 16)];
				int blue = clampTable[clampOffset + luma + CbBlueTable[cb]];
				// -16777216 is 0xFF000000, so the packed color is always fully opaque.
				int color = -16777216 | (red << 16) | (green << 8) | blue;
				int index = PaletteMap.FindNearestIndex(color);
				// An index above the mask would overlap the neighbouring bit field, so it is
				// replaced by DefaultIndex.
				if (index > IndexMask)
				{
					index = DefaultIndex;
				}
				byte bits = (byte)(index << shift);
				BitAccumulator |= bits;
				shift -= OutputBitsPerPixel;
				// Flushing at the last column as well means every row ends with its partial byte,
				// and the next row starts a fresh byte at the start shift.
				if (shift < 0 || column + 1 == width)
				{
					shift = ResetShift;
					destination[position++] = BitAccumulator;
					BitAccumulator = 0;
				}
				column++;
			}
			row++;
		}
	}

	protected override void ConvertPlanarPixels(PlaneSource region, byte[][] planes, int planeOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
	{
		int planeIndex, shift;
		byte accumulator;
		int column, row, tableIndex, position;
		byte cb, cr;
		int startShift = (PixelsPerByte - startX / BitsPerPixel % PixelsPerByte - 1) * OutputBitsPerPixel;
		// Skip between rows of the region: a plane stride of 640 and a region width of 100 leave
		// 540.
		int rowPadding = planeStride - region.GetWidth();
		planeIndex = planeOffset + region.GetLeft() + region.GetTop() * planeStride;
		int clampOffset = LookupTables.GetClampOffset();
		byte[] clampTable = LookupTables.GetClampTable();
		byte[] lumaPlane = planes[0];
		byte[] cbPlane = planes[1];
		byte[] crPlane = planes[2];
		position = 0;
		int indexMask = IndexMask;
		int defaultIndex = DefaultIndex;
		int bitsPerIndex = OutputBitsPerPixel;
		// The accumulator starts from whatever bits the field holds.
		accumulator = BitAccumulator;
		int resetShift = ResetShift;
		// This loop uses the region's own height and columns, not the height and width arguments.
		for (row = 0; row < region.GetHeight(); row++)
		{
			position = row * destinationStride + destinationOffset;
			shift = startShift;
			for (column = region.GetLeft(); column < region.GetRight(); column++)
			{
				byte luma = lumaPlane[planeIndex];
				cb = cbPlane[planeIndex];
				cr = crPlane[planeIndex];
				tableIndex = clampOffset + luma;
				byte red = clampTable[tableIndex + CrRedTable[cr]];
				byte green = clampTable[tableIndex + ((CbGreenTable[cb] + CrGreenTable[cr]) >> 16)];
				byte blue = clampTable[tableIndex + CbBlueTable[cb]];
				int color = -16777216 | (red << 16) | (green << 8) | blue;
				int index = PaletteMap.FindNearestIndex(color);
				if (index > indexMask)
				{
					index = defaultIndex;
				}
				byte bits = (byte)(index << shift);
				accumulator |= bits;
				shift -= bitsPerIndex;
				if (shift < 0 || column + 1 == region.GetRight())
				{
					shift = resetShift;
					destination[position++] = accumulator;
					accumulator = 0;
				}
				planeIndex++;
			}
			planeIndex += rowPadding;
		}
	}
}
