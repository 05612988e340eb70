/*
 * Converts rows of four-byte blue-green-red pixels, skipping each pixel's fourth byte, into
 * two-byte pixels. The first byte is a weighted gray level and the second is always 255.
 */
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed class GrayscaleFilter : PixelConverter
    {
        protected override void ConvertRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
        {
            int targetIndex;
            for (int row = 0; row < height; row++)
            {
                int rowStart = sourceOffset + (cqqa * row);
                int targetRow = (row * targetStride) + targetOffset;
                targetIndex = targetRow;
                int sourceIndex = rowStart;
                for (int column = 0; column < width; column++)
                {
                    byte blue = source[sourceIndex++], green = source[sourceIndex++], red = source[sourceIndex++];
                    sourceIndex++;
                    // The weighted sum is truncated by the byte cast: pure red 255 gives 54.213,
                    // which is stored as 54.
                    target[targetIndex++] = (byte)((0.2126 * red) + (0.7152 * green) + (0.0722 * blue));
                    target[targetIndex++] = byte.MaxValue;
                }
            }
        }
    }
}
