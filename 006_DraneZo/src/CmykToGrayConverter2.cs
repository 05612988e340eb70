/*
 * Turns rows of 4-byte pixels into one gray byte per pixel. Each byte is inverted into an ink
 * fraction, and red, green and blue are formed as channel times black. The three are then weighted
 * with the Rec. 709 luma coefficients 0.2126, 0.7152 and 0.0722. Source rows start botf bytes
 * apart, and target rows start targetStride bytes apart.
 */
using System;
sealed class CmykToGrayConverter2 : PixelConverterBase
{
    protected override void ConvertCmykToGray(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride)
    {int targetIndex = default;

        int sourceIndex;
        for(int row=0;row<rows;row++)
        {
            int rowStart = sourceOffset + botf * row;
            int targetRowStart = row * targetStride + targetOffset;
            targetIndex = targetRowStart;
            sourceIndex = rowStart;
            for(int x=0;x<width;x++)
            {
                double cyan, magenta, yellow, black, red, green;
                double blue;
                // A stored byte of 255 means no ink, so cyan is 1 - b/255.
                cyan = 1 - (double)source[sourceIndex++] / 255;
                magenta = 1 - (double)source[sourceIndex++] / 255;
                yellow = 1 - (double)source[sourceIndex++] / 255;
                black = 1 - (double)source[sourceIndex++] / 255;
                // red = 255 * (b_c/255) * (b_k/255). For example, a fourth byte of 0 makes every
                // channel 0 and the gray result 0.
                red = Math.Max(0, Math.Min(255, 255 * (1 - cyan) * (1 - black)));
                green = Math.Max(0, Math.Min(255, 255 * (1 - magenta) * (1 - black)));
                blue = Math.Max(0, Math.Min(255, 255 * (1 - yellow) * (1 - black)));
                target[targetIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}
