/// <summary>
/// Expands 16-bit little-endian pixels into 32-bit BGRA bytes with alpha fixed at 255, in either a
/// 5-5-5 or a 5-6-5 layout. Each channel is scaled to the range 0 to 255 and rounded by adding 0.5
/// before truncation.
/// </summary>
internal sealed class Rgb555Decoder2 : Rgb16ConverterBase {
    public Rgb555Decoder2() {
    }
    protected override void Convert555(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int sourceRow = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                int index = sourceRow + column * 2;
                // The low byte comes first: bytes 0x1F then 0x7C give the pixel 0x7C1F.
                int pixel = source[index] | source[index + 1] << 8;
                // The mask keeps bits 10 to 14. Multiplying by about 8.2258 and adding 0.5 maps 31
                // to 255.5, which truncates to 255, and maps 0 to 0.
                byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                // Output order is blue, green, red, then opaque alpha: four bytes per pixel,
                // packed with no gaps inside a row.
                destination[target++] = blue;
                destination[target++] = green;
                destination[target++] = red;
                destination[target++] = 255;
            }
        }
    }
    protected override void Convert565(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int sourceRow = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                int index = sourceRow + column * 2;
                int pixel = source[index] | source[index + 1] << 8;
                // In this layout red sits in the top five bits and green keeps six bits (bits 5 to
                // 10), so green's factor maps 63 to 255.
                byte red = (byte)(8.225806451612904 * ((pixel & 63488) >> 11) + 0.5);
                byte green = (byte)(4.0476190476190474 * ((pixel & 2016) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                destination[target++] = blue;
                destination[target++] = green;
                destination[target++] = red;
                destination[target++] = 255;
            }
        }
    }
}
