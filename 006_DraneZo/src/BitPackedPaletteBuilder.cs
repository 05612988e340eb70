internal sealed partial class BitPackedPaletteBuilder : PixelConverterBase {
    protected override void BuildLookupTable() {
        // Both palettes must be set before the table is built; each missing one throws with its
        // own parameter name.
        if (sourcePalette == null) {
            throw new System.ArgumentNullException(MapKeyResolver.GetString(1271326592));
        }

        if (targetPalette == null) {
            throw new System.ArgumentNullException(MapKeyResolver.GetString(1271326620));
        }

        // The table maps every possible source byte, which holds several packed pixels, straight
        // to its packed target byte, so unpacking needs one lookup per byte.
        lookupTable = new byte[256];
        // For 2 bits per pixel: levels 4, four pixels per byte, mask 3, so byte 228 (11 10 01 00)
        // is read as indices 3, 2, 1, 0 from the high bits down.
        int levels = (int)System.Math.Pow(2d, (double)bitsPerPixel);
        int pixelsPerByte = 8 / bitsPerPixel;
        int mask = levels - 1;
        int maxIndex = mask;
        if (colorMode == ColorMode.Grayscale) {
            // Grayscale input skips palette matching and remaps each sample level through
            // CreateSampleMap.
            byte[] map = CreateSampleMap(sourceColorType, sampleMaxValue, sampleMaxValue, levels, levels);
            for (int value = 0; value < 256; value++) {
                int shift = 8 - bitsPerPixel;
                byte packed = 0;
                for (int p = 0; p < pixelsPerByte; p++) {
                    int index = value >> shift & mask;
                    int mapped = map[index];
                    packed |= (byte)(mapped << shift);
                    shift -= bitsPerPixel;
                }

                lookupTable[value] = packed;
            }

            return;
        }

        int[] colors = PixelConverterBase.CreateColorSet(sourcePalette, bitsPerPixel).ToArgbArray();
        PaletteLookup lookup = new PaletteLookup(targetPalette);
        for (int value = 0; value < 256; value++) {
            int shift = 8 - bitsPerPixel;
            byte packed = 0;
            for (int p = 0; p < pixelsPerByte; p++) {
                int index = value >> shift & mask;
                int color = colors[index];
                int mapped = lookup.FindNearest(color);
                // A nearest index too large for bitsPerPixel bits is replaced by fallbackIndex so
                // it cannot spill into the neighbouring pixel's bits.
                if (mapped > maxIndex) {
                    mapped = fallbackIndex;
                }

                packed |= (byte)(mapped << shift);
                shift -= bitsPerPixel;
            }

            lookupTable[value] = packed;
        }
    }

    protected override void UnpackPixels(byte[] source, int sourceOffset, int startBit, int width, int height, byte[] target, int targetOffset, int targetStride) {
        // Bytes spanned by a row: startBit 3, width 10, 2 bits per pixel gives lastByte (3+20-1)/8
        // = 2 and firstByte 0, so 3 bytes are translated per row.
        int lastByte = (startBit + width * bitsPerPixel - 1) / 8;
        int firstByte = startBit / 8;
        int byteCount = lastByte - firstByte + 1;
        for (int y = 0; y < height; y++) {
            int rowStart = sourceOffset + stride * y;
            int rowTarget = y * targetStride + targetOffset;
            for (int x = 0; x < byteCount; x++) {
                byte packed = lookupTable[source[rowStart + x]];
                target[rowTarget + x] = packed;
            }
        }
    }
}
