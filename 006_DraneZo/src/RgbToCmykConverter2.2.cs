/*
 * Fills a four-bytes-per-pixel buffer from single-byte source values, treating each byte as equal
 * red, green and blue. Rows are located by Stride in the source and by startY and startX in the
 * destination.
 */
using System;
using System.Linq;

internal sealed class RgbToCmykConverter2 : ImageConverter
{
    public RgbToCmykConverter2() { }

    protected override void ConvertRgbToCmyk(byte[] source, int x, int y, int width, int height, byte[] bitmap, int startX, int startY)
    {
        const int DoubleScale = 255;
        int row, sourceIndex, destOffset;
        for (row = 0; row < height; row++)
        {
            double k, c, m, y2;
            int column;

            sourceIndex = x + Stride * row;
            // The destination row start is row multiplied by startY plus startX, and each pixel
            // then advances destOffset by four.
            destOffset = (row * startY) + startX;
            for (column = 0; column < width; column++)
            {
                int sourcePosition = column + sourceIndex;

                byte Value = source[sourcePosition];
                k = 1 - (double)Value / DoubleScale;
                c = 1 - (double)Value / DoubleScale;
                m = 1 - (double)Value / DoubleScale;
                // All three channels hold the same value, so y2 equals one minus that value over 255.
                y2 = Math.Min(Math.Min(Math.Min(1, m), k), c);
                // A source byte of 0 gives y2 of 1, which would divide by zero below.
                if (Math.Abs(y2 - 1) < 0.001)
                {
                    const double Coef = 0;

                    c = k = Coef;
                    m = Coef;
                }
                else
                {
                    // Because m, k and c all equal y2 here, every quotient is 0. For example, a
                    // source byte of 51 gives y2 of about 0.8 and 0 for all three.
                    m = (m - y2) / (1 - y2);
                    k = (k - y2) / (1 - y2);
                    c = (c - y2) / (1 - y2);
                }

                // Cyan, magenta, yellow
                bitmap[destOffset++] = (byte)(Math.Max(0, Math.Min(255, DoubleScale * m)));
                bitmap[destOffset++] = (byte)(Math.Max(0, Math.Min(255, DoubleScale * k)));
                bitmap[destOffset++] = (byte)(Math.Max(0, Math.Min(255, DoubleScale * c)));

                // Black
                bitmap[destOffset++] = (byte)(Math.Max(0, Math.Min(DoubleScale, DoubleScale * y2)));
            }
        }
    }
}
