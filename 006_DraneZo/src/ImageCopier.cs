/// <summary>
/// Copies a blockWidth by blockHeight block from source into buffer. Parts of the block that fall
/// outside a width by height image are filled by repeating the nearest edge row or column.
/// </summary>
internal static class ImageCopier
{
    public static void CopyRegion(byte[] buffer, int sourceOffset, IByteBuffer source, int bufferStride, int sourceStride, int blockWidth, int blockHeight, int sourceX, int sourceY, int width, int height)
    {
        int bufferOffset = 0;

        // A block lying wholly below or above the image is moved so one row still overlaps.
        // Example: height 10, sourceY 12 moves sourceOffset back 3 rows and sets sourceY to 9.
        if (sourceY >= height)
        {
            sourceOffset += (height - 1 - sourceY) * sourceStride;
            sourceY = height - 1;
        }
        else if (sourceY <= -blockHeight)
        {
            sourceOffset += (1 - blockHeight - sourceY) * sourceStride;
            sourceY = 1 - blockHeight;
        }

        // Does the same horizontally, keeping at least one column inside the image.
        if (sourceX >= width)
        {
            sourceOffset += width - 1 - sourceX;
            sourceX = width - 1;
        }
        else if (sourceX <= -blockWidth)
        {
            sourceOffset += 1 - blockWidth - sourceX;
            sourceX = 1 - blockWidth;
        }

        int startY = qnh.epzu(0, -sourceY);
        int startX = qnh.epzu(0, -sourceX);
        int endY = qnh.epzv(blockHeight, height - sourceY);
        int endX = qnh.epzv(blockWidth, width - sourceX);
        int copyWidth = endX - startX;

        // sourceOffset now points at the first in-range row and column.
        sourceOffset += startY * sourceStride + startX;
        bufferOffset += startX;

        int row = 0;
        // sourceOffset is not advanced here, so every row above startY repeats the first in-range
        // source row.
        for (; row < startY; row++)
        {
            nyd.eaef(source, (long)sourceOffset, buffer, (long)bufferOffset, (long)copyWidth);
            bufferOffset += bufferStride;
        }
        for (; row < endY; row++)
        {
            nyd.eaef(source, (long)sourceOffset, buffer, (long)bufferOffset, (long)copyWidth);
            sourceOffset += sourceStride;
            bufferOffset += bufferStride;
        }
        // Steps back to the last in-range row, which the remaining rows then repeat.
        sourceOffset -= sourceStride;
        for (; row < blockHeight; row++)
        {
            nyd.eaef(source, (long)sourceOffset, buffer, (long)bufferOffset, (long)copyWidth);
            bufferOffset += bufferStride;
        }

        // Rewinds to column 0 of the block's first row. The loop below uses up blockHeight.
        bufferOffset -= blockHeight * bufferStride + startX;
        while (blockHeight-- != 0)
        {
            byte[] line = buffer;
            for (int column = 0; column < startX; column++)
            {
                // Fills columns left of startX with the value in column startX, and columns from
                // endX on with the value in column endX - 1.
                line[bufferOffset + column] = line[bufferOffset + startX];
            }
            for (int column = endX; column < blockWidth; column++)
            {
                line[bufferOffset + column] = line[bufferOffset + endX - 1];
            }
            bufferOffset += bufferStride;
        }
    }

    public static void Reset(IByteBuffer source, int width, int height, int stride)
    {
    }
}
