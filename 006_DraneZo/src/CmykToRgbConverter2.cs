/*
 * Derives four ink-style bytes from the first three bytes of each 4-byte pixel; the fourth source
 * byte is skipped. Each byte is inverted to a fraction, and the smallest of the three becomes the
 * black share. That share is then removed from the others by rescaling. Results are scaled to
 * 0–255 and clamped.
 */
using System;
sealed class CmykToRgbConverter2 : PixelConverterBase
{
    protected override void ConvertCmykRows(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex;
        for(int row=0;row<rows;row++)
        {
            int sourceIndex = sourceOffset + botf * row;
            targetIndex = row * targetStride + targetOffset;
            for (int x = 0; x < width; x++)
            {
                double cyan, magenta, yellow;
                cyan = 1 - (double)source[sourceIndex++] / 255;
                magenta = 1 - (double)source[sourceIndex++] / 255;
                yellow = 1 - (double)source[sourceIndex++] / 255;
                sourceIndex++;
                // The black share is the smallest of the three inverted channels, capped at 1.
                double black = Math.Min(Math.Min(Math.Min(1,cyan),magenta),yellow);
                double adjustedCyan, adjustedMagenta, adjustedYellow;
                // When black is within 0.001 of 1 the three colour shares become 0, which avoids
                // dividing by a near-zero 1 - black. For example, bytes (0, 0, 0, x) give output
                // (0, 0, 0, 255).
                if(Math.Abs(black-1)<0.001)
                {
                    adjustedCyan = adjustedMagenta = adjustedYellow = 0;
                }
                else
                {
                    // Removes the black share and stretches the remainder back to 0..1. Bytes
                    // (255, 255, 255, x) give black 0 and output (0, 0, 0, 0).
                    adjustedCyan = (cyan-black)/(1-black);
                    adjustedMagenta = (magenta - black) / (1 - black);
                    adjustedYellow = (yellow - black) / (1 - black);
                }
                double cyanValue, magentaValue, yellowValue, blackValue;
                cyanValue = 255*adjustedCyan;
                magentaValue = 255 * adjustedMagenta;
                yellowValue = 255 * adjustedYellow;
                blackValue = 255*black;
                target[targetIndex++] = (byte)Math.Max(0,Math.Min(255,cyanValue));
                target[targetIndex++] = (byte)Math.Max(0, Math.Min(255, magentaValue));
                target[targetIndex++] = (byte)Math.Max(0, Math.Min(255, yellowValue));
                target[targetIndex++] = (byte)Math.Max(0, Math.Min(255, blackValue));
            }
        }
    }
}
