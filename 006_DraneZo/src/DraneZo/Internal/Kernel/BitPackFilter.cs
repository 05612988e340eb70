/*
 * Packs rows of three-byte blue-green-red pixels into palette indices, several to a byte. Each
 * pixel becomes an opaque ARGB color, PaletteLookup.bxqw maps it to an index, and the indices are
 * ORed into the accumulator dcvv at a falling shift until a byte is full or the row ends.
 */
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed class BitPackFilter : BitPackFilterBase
    {
        protected override void PackRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride, int startShift)
        {
            int shift, targetIndex;
            for (int row = 0; row < height; row++)
            {
                int rowStart = sourceOffset + (cqqa * row);
                int targetRow = (row * targetStride) + targetOffset;
                targetIndex = targetRow;
                int initialShift = startShift;
                shift = initialShift;
                int sourceIndex, column;
                int pixelStart = rowStart;
                for (column = 0; column < width; column++)
                {
                    sourceIndex = pixelStart;
                    int paletteIndex;
                    byte blue = source[sourceIndex++], green = source[sourceIndex++], red = source[sourceIndex];
                    int color = ((-16777216 | (red << 16)) | (green << 8)) | blue;
                    paletteIndex = PaletteLookup.bxqw(color);
                    if (paletteIndex > cqrh)
                    {
                        paletteIndex = cqqk;
                    }
                    byte bits = (byte)(paletteIndex << shift);
                    dcvv |= bits;
                    shift -= cqpw;
                    // A byte is written when the shift goes negative or at the last column, so
                    // every row ends on a byte boundary and dcvv is empty when the next row
                    // begins. For example, starting at shift 6 with a cqpw step of 2, indices land
                    // at shifts 6, 4, 2 and 0, and the byte is written after the fourth.
                    if ((shift < 0) || ((column + 1) == width))
                    {
                        shift = cqrj;
                        target[targetIndex++] = dcvv;
                        dcvv = 0;
                    }
                    pixelStart += cqrl;
                }
            }
        }
    }
}
