/*
 * Converts rows of 4-byte CMYK pixels into 2-byte gray-plus-alpha pixels. Source rows are stepped
 * by SourceStride and destination rows by destinationStride.
 */
using System;

internal sealed class CmykToGrayConverter2 : ChannelConverterBase {
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int j = 0; j < height; j++) {
            int index = sourceOffset + j * SourceStride;
            int target = j * destinationStride + destinationOffset;
            for (int k = 0; k < width; k++) {
                // Each byte is an inverted ink amount, so 255 means no ink and an all-255 pixel
                // yields red, green and blue of 255.
                double cyan = 1.0 - source[index++] / 255.0;
                double magenta = 1.0 - source[index++] / 255.0;
                double yellow = 1.0 - source[index++] / 255.0;
                double black = 1.0 - source[index++] / 255.0;
                double red = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
                double green = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
                double blue = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
                // The luma weights sum to 1.0, so white stays 255, and the alpha byte is always
                // opaque.
                destination[target++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                destination[target++] = byte.MaxValue;
            }
        }
    }
}
