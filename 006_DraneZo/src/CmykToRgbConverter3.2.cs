/// <summary>
/// Turns four-byte CMYK pixels into four-byte destination pixels, one row at a time. Each colour
/// byte is the product of one source channel byte and the fourth source byte, divided by 255, with
/// the channels written in reverse order. The fourth destination byte is an alpha value that either
/// comes from the source or is set to opaque. Rows are laid out with the same stride and offset
/// scheme as the other converters.
/// </summary>
internal sealed class CmykToRgbConverter3 : PixelConverter {
    protected override void ConvertCmykRows(byte[] source, int sourceOffset, int startBit, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        // A fifth component means each source pixel carries one extra byte, which is copied
        // through as alpha. Any other component count writes 255 instead.
        bool hasAlpha = DecoderTables.GetComponentCount() == 5;
        for (int row = 0; row < height; row++) {
            int src = sourceOffset + SourceStride * row;
            int dst = row * destinationStride + destinationOffset;
            for (int col = 0; col < width; col++) {
                // Because each value is stored as one minus the byte over 255, every later 1 - x
                // term gives back byte/255. Example: source bytes 255, 128, 0, 255 produce output
                // bytes 0, about 128 and 255.
                double c = 1d - source[src++] / 255d;
                double m = 1d - source[src++] / 255d;
                double y = 1d - source[src++] / 255d;
                double k = 1d - source[src++] / 255d;
                // The first output comes from source byte 2 and the last from source byte 0, so
                // the channel order is reversed. The clamp keeps the truncating byte cast inside 0
                // to 255.
                destination[dst++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - y) * (1d - k)));
                destination[dst++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - m) * (1d - k)));
                destination[dst++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - c) * (1d - k)));
                // Each destination pixel always gets four bytes, so destinationStride has to allow
                // for four bytes per pixel even when the source has no alpha.
                int alpha;
                if (!hasAlpha) {
                    alpha = 255;
                }
                else {
                    alpha = source[src++];
                }
                destination[dst++] = (byte)alpha;
            }
        }
    }
}
