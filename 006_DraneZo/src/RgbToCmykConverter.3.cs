/// <summary>
/// Converts 4-byte source pixels to 4-byte destination pixels, computing three ink values and one
/// black value for each pixel. The fourth source byte is skipped.
/// </summary>
internal sealed class RgbToCmykConverter : ImageConverter {
    public RgbToCmykConverter() {
    }
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int sourceIndex = sourceOffset + SourceStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                sourceIndex++;
                // Each ink is the complement of its channel on a 0-1 scale: 255 gives 0 and 0
                // gives 1.
                double firstInk = 1d - first / 255d;
                double secondInk = 1d - second / 255d;
                double thirdInk = 1d - third / 255d;
                double black = System.Math.Min(System.Math.Min(System.Math.Min(1d, firstInk), secondInk), thirdInk);
                // Black near 1 happens only when all three source bytes are 0. The inks are zeroed
                // here because 1 - black would make the division below divide by zero.
                if (System.Math.Abs(black - 1d) < 0.001) {
                    firstInk = 0d;
                    secondInk = 0d;
                    thirdInk = 0d;
                } else {
                    // Removes the shared black part and rescales. For example, source 255,0,0
                    // gives inks 0,1,1 and black 0, which are written as 0,255,255,0.
                    firstInk = (firstInk - black) / (1d - black);
                    secondInk = (secondInk - black) / (1d - black);
                    thirdInk = (thirdInk - black) / (1d - black);
                }
                // Values are clamped to 0-255 and then truncated by the byte cast, not rounded.
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * firstInk));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * secondInk));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * thirdInk));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * black));
            }
        }
    }
}
