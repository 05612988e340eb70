/// <summary>
/// Expands 8-bit gray pixels to RGB by writing each gray byte three times. One overload walks whole
/// rows of a flat buffer; the other walks a region of the first plane.
/// </summary>
internal sealed class GrayToRgbExpander : ByteTransformBase {
    protected override void ExpandPixels(byte[] source, int sourceOffset, int sourceCount, int width, int height,
            byte[] destination, int destinationOffset, int destinationStride) {
        for (int i = 0; i < height; i++) {
            // Source rows advance by the inherited RowStride and destination rows by
            // destinationStride, so either side may carry row padding.
            int offset = sourceOffset + RowStride * i;
            int ydest = i * destinationStride + destinationOffset;

            for (int x = 0; x < width; x++) {
                int xoffset = x + offset;

                byte b = source[xoffset];

                // Loop thru the color channels
                for (int ch = 0; ch < 3; ch++) {
                    // A row [10, 200] with width 2 becomes [10,10,10,200,200,200], so each
                    // destination row needs width * 3 bytes.
                    destination[ydest + x * 3 + ch] = b;
                }
            }
        }
    }

    protected override void ExpandPixels(PixelRegion region, byte[][] planes, int sourceOffset, int sourceX, int sourceY, int rowCount, byte[] destination, int destinationOffset, int destinationStride, int sourceStride) {
        int sourceRow = sourceOffset;
        int destRow = destinationOffset;
        for (int row = 0; row < rowCount; row += 1) {
            int destIndex = destRow;

            // x starts at the region's left edge, so the source index includes that offset while
            // destination pixels are written packed from destRow.
            for (int x = region.GetLeft(); x < region.GetRight(); x += 1) {
                int sourceIndex = sourceRow + x;

                byte colorIndex = planes[0][sourceIndex];

                destination[destIndex++] = (byte)colorIndex;
                destination[destIndex++] = (byte)colorIndex;
                destination[destIndex++] = (byte)colorIndex;
            }
            sourceRow += sourceStride;
            destRow += destinationStride;
        }
    }
}
