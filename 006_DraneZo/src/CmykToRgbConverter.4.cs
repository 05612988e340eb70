/*
 * Converts CMYK pixels to 3-byte color pixels in two stages. The ink bytes first become plain RGB
 * as in the gray converter, then TransformTable applies a fixed-point mix of those channels.
 */
using System;

internal sealed class CmykToRgbConverter : PixelConverterBase {
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        int target;
        for (int i = 0; i < height; i++) {
            int rowStart = sourceOffset + SourceStride * i;
            target = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++) {
                // The pixel start is recomputed from the column and SourceFormat's byte width.
                // Extra bytes in wider source pixels are therefore skipped, and the black read
                // below need not advance index.
                int index = j * SourceFormat.GetBytesPerPixel() + rowStart;
                double cyan = 1.0 - source[index++] / 255.0;
                double magenta = 1.0 - source[index++] / 255.0;
                double yellow = 1.0 - source[index++] / 255.0;
                double black = 1.0 - source[index] / 255.0;
                byte red = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
                byte green = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
                byte blue = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
                // Addition binds tighter than >>, so the three lookups from 256-entry table slices
                // are summed first and then shifted right 16 bits, dropping the fractional part.
                destination[target++] = (byte)(TransformTable[red] + TransformTable[green + 256] + TransformTable[blue + 512] >> 16);
                destination[target++] = (byte)(TransformTable[red + 768] + TransformTable[green + 1024] + TransformTable[blue + 1280] >> 16);
                destination[target++] = (byte)(TransformTable[red + 1280] + TransformTable[green + 1536] + TransformTable[blue + 1792] >> 16);
            }
        }
    }
}
