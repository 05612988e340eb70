/*
 * Copies pixel rows byte for byte. Initialize records whether aylo equals aylt, and CopyRows uses
 * that flag to choose between one Buffer.BlockCopy for all rows and one copy per row.
 */
using System;

internal sealed partial class BlockCopyConverter : PixelConverter2
{
    protected override void Initialize()
    {
        canBlockCopy = aylo == aylt;
    }

    protected override void CopyRows(byte[] source, int sourceOffset, int bitOffset,
        int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int lastByte = (bitOffset + width * aylw - 1) / 8;
        int firstByte = bitOffset / 8;
        // The single copy needs more than one row, a span from byte 0 to byte aylu, and equal aylo
        // and aylt. It then moves destinationStride * height bytes.
        if (canBlockCopy && height > 1 && firstByte == 0 && lastByte == aylu)
        {
            Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, destinationStride * height);
            return;
        }

        int byteCount = lastByte - firstByte + 1;
        // Each row copies byteCount bytes from its start. For example, bitOffset 4, width 10 and
        // aylw 8 give lastByte 10 and 11 bytes.
        for (int i = 0, position = sourceOffset; i < height; i++, position += aylt)
        {
            Buffer.BlockCopy(source, position, destination, i * destinationStride + destinationOffset, byteCount);
        }
    }
}
