/*
 * Converts rows of 4-byte pixels into 3-byte pixels with floating-point arithmetic. It writes the
 * third, second and first source bytes in that order, each scaled by the fourth byte. Source rows
 * start exzd bytes apart and destination rows start destPixelStep bytes apart.
 */
using System;

internal sealed class CmykToRgbConverter4 : PixelConverterBase
{
    protected override void ConvertCmykRows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        int sourcePixelToSkip = srcOffset;
        for (int i = 0; i < rows; i++) {
            int destPixelToSkip = i * destPixelStep + destOffset;
            int barrierOffset = sourcePixelToSkip;

            for (int j = 0; j < columns; j++) {
                // Each ratio is 1 minus the byte over 255, so (1 - ratio) below is just byte/255
                // again.
                double cyanRatio = 1.0 - data[barrierOffset++] / 255.0;
                double magentaRatio = 1.0 - data[barrierOffset++] / 255.0;
                double yellowRatio = 1.0 - data[barrierOffset++] / 255.0;
                double kRatio = 1.0 - data[barrierOffset++] / 255.0;
                // Results are clamped to 0–255 and then truncated. If both bytes are 255 the
                // output is 255, and if the fourth byte is 0 the output is 0 whatever the channel.
                result[destPixelToSkip++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellowRatio) * (1.0 - kRatio)));
                result[destPixelToSkip++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magentaRatio) * (1.0 - kRatio)));
                result[destPixelToSkip++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyanRatio) * (1.0 - kRatio)));
            }

            sourcePixelToSkip += exzd;
        }
    }
}
