/*
 * Converts grey pixels to 15-bit colour by scaling each grey byte to five bits and repeating it in
 * all three colour fields.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class GrayToRgb555Converter : ByteTransformBase
    {
        protected override void ConvertGrayToRgb555(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
        {
            for (int row = 0; row < height; row++)
            {
                int destinationIndex, column;
                Byte gray;
                int packed;
                int sourceRow = sourceOffset + RowStride * row;
                destinationIndex = row * destinationStride + destinationOffset;
                for (column = 0; column < width; column++)
                {
                    // Source pixels are two bytes apart, and only the first byte of each is read.
                    int sourceIndex = column * 2 + sourceRow;
                    gray = source[sourceIndex];
                    // Scaling with rounding maps 0..255 onto 0..31. Grey 128 gives 15.56 + 0.5,
                    // truncated to 16, and grey 255 gives 31, so the packed value is at most
                    // 0x7FFF.
                    packed = (31 & (int)(gray / 8.225806451612904 + 0.5)) | ((31 & (int)(gray / 8.225806451612904 + 0.5)) << 5)
                        | ((31 & (int)(gray / 8.225806451612904 + 0.5)) << 10);
                    // The low byte is written first, so 0x7FFF is stored as 0xFF and then 0x7F.
                    destination[destinationIndex++] = (Byte)(packed & 0xFF);
                    destination[destinationIndex++] = (Byte)((packed & 0xFF00) >> 8);
                }
            }
        }
    }
}
