/// <summary>
/// Converts YCbCr pixels to RGB and looks up each one's palette index. It packs the indices
/// BitsPerPixel bits at a time, high bits first, into target bytes. DitherRows reads interleaved
/// 3-byte pixels, while DitherTiles reads three separate planes over a tile. Initialize must run
/// first, because it builds the palette lookup and the shift limits both paths use.
/// </summary>
internal sealed class PatternDitherFilter : DitherBase {
    /// <summary>
    /// Collects packed indices until a byte is written, and is reset to 0 after each write.
    /// </summary>
    private byte pendingByte;
    private PaletteLookup lookup;
    private int maxIndex;
    private int startShift;

    protected override void DitherBytes(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        // Example with 4 pixels per byte and 2 bits per pixel: if x / SourceBitsPerPixel % 4 is 0,
        // the shift is (4 - 0 - 1) * 2 = 6, so the first pixel fills bits 7..6.
        int initialShift = (PixelsPerByte - x / SourceBitsPerPixel % PixelsPerByte - 1) * BitsPerPixel;
        DitherRows(source, sourceOffset, x, width, height, target, targetOffset, targetStride, initialShift);
    }
    protected override void Initialize() {
        base.Initialize();
        if (BitsPerPixel <= 8) {
            // A palette is required only at 8 bits per pixel or fewer, but the lookup below is
            // built from Palette in every case.
            if (Palette == null) {
                throw new System.ArgumentNullException(ResourceStrings.GetString(1901157889));
            }
        }
        lookup = new PaletteLookup(Palette);
        // Example at 4 bits per pixel: 2^4 = 16 levels, so maxIndex is 15 and startShift is 4.
        int levels = (int)System.Math.Pow(2d, (double)BitsPerPixel);
        maxIndex = levels - 1;
        startShift = 8 - BitsPerPixel;
    }
    protected void DitherRows(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride, int initialShift) {
        int shift, clampOffset;
        byte[] clampTable;
        int targetIndex;
        {
            int sourceIndex;
            int row = 0;
            for (; row < height; row++) {
                int rowStart = sourceOffset + SourceStride * row;
                targetIndex = row * targetStride + targetOffset;
                shift = initialShift;
                clampOffset = PaletteSource.GetClampOffset();
                clampTable = PaletteSource.GetClampTable();
                sourceIndex = rowStart;
                for (int column = 0; column < width; column++) {
                    byte luma = source[sourceIndex++];
                    int index;
                    byte cb = source[sourceIndex++];
                    byte cr = source[sourceIndex++];
                    // Each channel adds luma and the table terms for Cb and Cr, offsets the sum by
                    // clampOffset, and takes the byte from clampTable. For green, the Cb and Cr
                    // terms are summed and then shifted right by 16 bits.
                    int red = clampTable[clampOffset + luma + DitherBase.CrToRed[cr]];
                    int green = clampTable[clampOffset + luma + BitMath.ShiftRight(DitherBase.CbToGreen[cb] + DitherBase.CrToGreen[cr], 16)];
                    int blue = clampTable[clampOffset + luma + DitherBase.CbToBlue[cb]];
                    // 0xFF000000 sets the alpha byte to 255 above the RGB bytes.
                    int color = -16777216 | red << 16 | green << 8 | blue;
                    index = lookup.FindIndex(color);
                    // A lookup result above maxIndex would not fit in BitsPerPixel bits, so
                    // FallbackIndex is used instead.
                    if (index > maxIndex) {
                        index = FallbackIndex;
                    }
                    // Example at 2 bits per pixel: index 3 at shift 6 gives 0xC0.
                    byte bits = (byte)(index << shift);
                    pendingByte |= bits;
                    shift -= BitsPerPixel;
                    // A byte is written once its slots are used up or at a row's last pixel, so
                    // each row starts on a new byte. A short last byte keeps zeros in its unused
                    // low bits.
                    if (shift < 0 || column + 1 == width) {
                        shift = startShift;
                        target[targetIndex++] = pendingByte;
                        pendingByte = 0;
                    }
                }
            }
        }
    }
    protected override void DitherTiles(TileSource tile, byte[][] planes, int offset, int x, int width, int height, byte[] target, int targetOffset, int targetStride, int planeStride) {
        int sourceIndex, shift;
        byte current;
        int column;
        byte[] clampTable;
        int row, baseIndex, index, targetIndex;
        byte cb, cr;
        int initialShift = (PixelsPerByte - x / SourceBitsPerPixel % PixelsPerByte - 1) * BitsPerPixel;
        // The row gap skips the rest of a plane row after the tile. For example, a plane stride of
        // 100 with a tile width of 16 gives a gap of 84.
        int rowGap = planeStride - tile.GetWidth();
        // Starts at the tile's top-left sample in all three planes, which share one index.
        sourceIndex = offset + tile.GetLeft() + tile.GetTop() * planeStride;
        int clampOffset = PaletteSource.GetClampOffset();
        clampTable = PaletteSource.GetClampTable();
        byte[] lumaPlane = planes[0];
        byte[] cbPlane = planes[1];
        byte[] crPlane = planes[2];
        // Each row starts at targetOffset plus row * targetStride, and carries on from the pending byte left
        // by an earlier call.
        targetIndex = targetOffset;
        // The fields are copied to locals once for the inner loop.
        int limit = maxIndex;
        int fallback = FallbackIndex;
        int bitsPerPixel = BitsPerPixel;
        // The bit collector starts from the field's pending byte.
        current = pendingByte;
        int resetShift = startShift;
        for (row = 0; row < tile.GetHeight(); row++) {
            shift = initialShift;
            targetIndex = row * targetStride + targetOffset;
            for (column = tile.GetLeft(); column < tile.GetRight(); column++) {
                byte luma = lumaPlane[sourceIndex];
                cb = cbPlane[sourceIndex];
                cr = crPlane[sourceIndex];
                baseIndex = clampOffset + luma;
                byte red = clampTable[baseIndex + DitherBase.CrToRed[cr]];
                byte green = clampTable[baseIndex + (DitherBase.CbToGreen[cb] + DitherBase.CrToGreen[cr] >> 16)];
                byte blue = clampTable[baseIndex + DitherBase.CbToBlue[cb]];
                int color = -16777216 | red << 16 | green << 8 | blue;
                index = lookup.FindIndex(color);
                if (index > limit) {
                    index = fallback;
                }
                byte bits = (byte)(index << shift);
                current |= bits;
                shift -= bitsPerPixel;
                // The row-end check compares against the tile's right edge, as the columns run over
                // the tile's own left-to-right range.
                if (shift < 0 || column + 1 == tile.GetRight()) {
                    shift = resetShift;
                    target[targetIndex++] = current;
                    current = 0;
                }
                sourceIndex++;
            }
            sourceIndex += rowGap;
        }
    }
}
