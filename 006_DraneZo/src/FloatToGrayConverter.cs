/*
 * Converts rows of four-byte float samples into four-byte pixels, with the same gray value in the
 * first three bytes and an alpha derived from coverage in the fourth.
 */
using System;

internal sealed class FloatToGrayConverter : PixelConverterBase
{
    protected override void ConvertFloatRows(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int outputIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++)
            {
                var position = (column * 4) + rowStart;
                var sample = BitConverter.ToSingle(source, position);
                double level = sample / 255.0;

                var coverage = Math.Min(1, level);
                // The tolerance sends coverage near 1 to gray 0 instead of dividing by a near-zero
                // 1 - coverage.
                if (Math.Abs(coverage - 1) < 0.001)
                {
                    level = 0;
                }
                else
                {
                    level = (level - coverage) / (1 - coverage);
                }

                // Trace: sample 127.5 gives level 0.5 and coverage 0.5, so gray is (0.5 - 0.5) /
                // 0.5 = 0 and alpha is 127 after truncation.
                var gray = (byte)Math.Max(0, Math.Min(255, 255 * level));
                destination[outputIndex++] = gray;
                destination[outputIndex++] = gray;
                destination[outputIndex++] = gray;
                destination[outputIndex++] = (byte)Math.Max(0, Math.Min(255, 255 * coverage));
            }
        }
    }
}
