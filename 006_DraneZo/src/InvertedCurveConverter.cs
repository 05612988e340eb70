/*
 * Converts four-channel pixels to three-channel color through the transform returned by bgyf().
 * Each of the four bytes is inverted and scaled to 0–1, the transform writes three values, and
 * those are scaled back to bytes. One overload reads interleaved pixels and the other reads four
 * separate planes over a region. Output order is reversed when ahel reports eet.Bgr.
 */
#pragma warning disable
internal sealed class InvertedCurveConverter : fau
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // Both arrays are allocated once per call and reused for every pixel, so each transform
        // call has to refill all three output slots.
        double[] input = new double[4];
        double[] output = new double[3];
        // Pixel sizes come from the source and destination formats, so bytes beyond the four read
        // or the three written are stepped over.
        int sourcePixelSize = ahet.bzrv();
        int destinationPixelSize = ahel.bzrv();
        int sourceRow = sourceOffset;
        int destinationRow = destinationOffset;
        bool bgr = ahel.bzrt() == eet.Bgr;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceRow;
            int destinationIndex = destinationRow;
            for (int x = 0; x < width; x++)
            {
                // A byte of 0 becomes 1.0 and a byte of 255 becomes 0.0.
                input[0] = (255 - source[sourceIndex]) / 255d;
                input[1] = (255 - source[sourceIndex + 1]) / 255d;
                input[2] = (255 - source[sourceIndex + 2]) / 255d;
                input[3] = (255 - source[sourceIndex + 3]) / 255d;
                bgyf().Invoke(input, output);
                if (bgr)
                {
                    // Values are multiplied by 255 and truncated, so 0.5 becomes 127.
                    destination[destinationIndex] = (byte)(output[2] * 255d);
                    destination[destinationIndex + 1] = (byte)(output[1] * 255d);
                    destination[destinationIndex + 2] = (byte)(output[0] * 255d);
                }
                else
                {
                    destination[destinationIndex] = (byte)(output[0] * 255d);
                    destination[destinationIndex + 1] = (byte)(output[1] * 255d);
                    destination[destinationIndex + 2] = (byte)(output[2] * 255d);
                }
                sourceIndex += sourcePixelSize;
                destinationIndex += destinationPixelSize;
            }
            sourceRow += aher;
            destinationRow += destinationStride;
        }
    }

    protected override void ConvertPixels(cpp region, byte[][] planes, int planeOffset, int width, int height, int rowCount, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
    {
        double[] input = new double[4];
        double[] output = new double[3];
        // All four planes share one row stride. Reading starts at row region.asqp(), and within
        // each row at column region.asqn(), stopping before region.asqr().
        int planeRow = planeOffset + region.asqp() * planeStride;
        int destinationRow = destinationOffset;
        bool bgr = ahel.bzrt() == eet.Bgr;
        for (int row = 0; row < rowCount; row++)
        {
            int destinationIndex = destinationRow;
            for (int x = region.asqn(); x < region.asqr(); x++)
            {
                int index = planeRow + x;
                input[0] = (255 - planes[0][index]) / 255d;
                input[1] = (255 - planes[1][index]) / 255d;
                input[2] = (255 - planes[2][index]) / 255d;
                input[3] = (255 - planes[3][index]) / 255d;
                bgyf().Invoke(input, output);
                if (bgr)
                {
                    // In this overload the destination always advances exactly three bytes per
                    // pixel.
                    destination[destinationIndex++] = (byte)(output[2] * 255d);
                    destination[destinationIndex++] = (byte)(output[1] * 255d);
                    destination[destinationIndex++] = (byte)(output[0] * 255d);
                }
                else
                {
                    destination[destinationIndex++] = (byte)(output[0] * 255d);
                    destination[destinationIndex++] = (byte)(output[1] * 255d);
                    destination[destinationIndex++] = (byte)(output[2] * 255d);
                }
            }
            planeRow += planeStride;
            destinationRow += destinationStride;
        }
    }
}
#pragma warning restore
