/// <summary>
/// Reads 4-byte pixels, using the first three bytes as red, green and blue. For each pixel it
/// writes three bytes, each a fixed-point mix of those channels taken from LookupTable.
/// </summary>
internal sealed class RgbLookupFilter : RgbFilterBase {
    protected override void ConvertRgbToGray16(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int row = 0; row < height; row++) {
            int rowStart = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int sourceIndex = rowStart;
            for (int column = 0; column < width; column++) {
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                // The fourth source byte is skipped.
                sourceIndex++;
                // Each output byte adds three table entries, one per channel, each from a
                // 256-entry segment selected by the offset. It then drops 16 fractional bits.
                target[targetIndex++] = (byte)(LookupTable[red] + LookupTable[green + 256] + LookupTable[blue + 512] >> 16);
                target[targetIndex++] = (byte)(LookupTable[red + 768] + LookupTable[green + 1024] + LookupTable[blue + 1280] >> 16);
                target[targetIndex++] = (byte)(LookupTable[red + 1280] + LookupTable[green + 1536] + LookupTable[blue + 1792] >> 16);
            }
        }
    }
}
