/*
 * Converts a buffer of three-byte source pixels, each possibly followed by padding, into four-byte
 * destination pixels, row by row. Each pixel's bytes are inverted into fractions, a black part
 * equal to their smallest fraction is taken out, and the rest is recombined into bytes. Worked
 * through, the first three output bytes equal the three input bytes in reverse order, and the
 * fourth equals the largest input byte.
 */
using System;
using System.Drawing.Imaging;

internal sealed class CmykToRgbConverter5 : PixelConverter
{
    protected override void ConvertCmykBuffer(byte[] pdata, int offset, int stride, int width, int height, byte[] destData, int destOffset, int destStride)
    {
        {
            int row;
            row = 0;
            while (row < height)
            {
                int sourceIndex;
                int destIndex;
                // Source rows advance by cqqa bytes and destination rows by destStride, so any
                // padding at the end of a row in either buffer is stepped over.
                sourceIndex = offset + cqqa * row;
                destIndex = row * destStride + destOffset;
                int column;
                column = 0;
                while (column < width)
                {
                    double first;
                    double second;
                    double third;
                    byte firstByte = pdata[sourceIndex++];
                    byte secondByte = pdata[sourceIndex++];
                    byte thirdByte = pdata[sourceIndex++];
                    // cqqd acts as bits per source pixel: with 32, one extra byte after the three
                    // read is skipped; with 24, none is.
                    int padding = (cqqd - 24) / 8;
                    sourceIndex += padding;
                    // All-zero input would make black 1 and divide by zero below, so this branch
                    // writes four zeros directly.
                    if (firstByte == 0 && secondByte == 0 && thirdByte == 0)
                    {
                        destData[destIndex++] = 0;
                        destData[destIndex++] = 0;
                        destData[destIndex++] = 0;
                        destData[destIndex++] = 0;
                    }
                    else if (firstByte == 255 && secondByte == 255 && thirdByte == 255)
                    {
                        destData[destIndex++] = 255;
                        destData[destIndex++] = 255;
                        destData[destIndex++] = 255;
                        destData[destIndex++] = 255;
                    }
                    else
                    {
                        first = 1.0d - firstByte / 255.0d;
                        second = 1.0d - secondByte / 255.0d;
                        third = 1.0d - thirdByte / 255.0d;
                        double black;
                        // Example: bytes 51, 102 and 204 give fractions 0.8, 0.6 and 0.2, and
                        // black becomes 0.2.
                        black = Math.Min(Math.Min(Math.Min(1.0d, third), second), first);
                        // Taking black out rescales the fractions: here third becomes 0, second
                        // 0.5 and first 0.75.
                        third = (third - black) / (1.0d - black);
                        second = (second - black) / (1.0d - black);
                        first = (first - black) / (1.0d - black);
                        byte outFirst;
                        // Putting black back gives 255 × 1 × 0.8 = 204, then 102 and 51, so the
                        // inputs come out reversed; values are clamped to 0..255 and then
                        // truncated.
                        outFirst = (byte)Math.Max(0.0d, Math.Min(255.0d, 255.0d * (1.0d - third) * (1.0d - black)));
                        byte outSecond;
                        outSecond = (byte)Math.Max(0.0d, Math.Min(255.0d, 255.0d * (1.0d - second) * (1.0d - black)));
                        byte outThird;
                        outThird = (byte)Math.Max(0.0d, Math.Min(255.0d, 255.0d * (1.0d - first) * (1.0d - black)));
                        byte outFourth;
                        // The fourth byte is 255 × (1 − black), here 204, which is the largest
                        // input byte.
                        outFourth = (byte)Math.Max(0.0d, Math.Min(255.0d, 255.0d * (1.0d - black)));
                        destData[destIndex++] = outFirst;
                        destData[destIndex++] = outSecond;
                        destData[destIndex++] = outThird;
                        destData[destIndex++] = outFourth;
                    }
                    column++;
                }
                row++;
            }
        }
    }
}
