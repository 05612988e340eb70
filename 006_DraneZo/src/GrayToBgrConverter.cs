/// <summary>
/// Expands one-byte gray samples into three identical bytes per pixel, either row by row from a
/// strided buffer or from the first plane of a tiled source clipped to an area.
/// </summary>
internal sealed class GrayToBgrConverter : PixelConverterBase {
    protected override void ConvertGrayToBgr(byte[] source, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int y = 0; y < height; y++) {
            // Rows are located with the converter's stride field; startX is not applied, so each
            // row starts at its first byte.
            int rowStart = sourceOffset + stride * y;
            int t = y * targetStride + targetOffset;
            for (int x = 0; x < width; x++) {
                int index = x + rowStart;
                byte value = source[index];
                target[t++] = value;
                target[t++] = value;
                target[t++] = value;
            }
        }
    }

    protected override void ConvertGrayTiles(Bounds area, byte[][] planes, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride, int sourceStride) {
        // Starts at the area's top row; each row copies columns Left up to but not including
        // Right, for height rows, moving source and target by their strides.
        int rowStart = sourceOffset + area.GetTop() * sourceStride;
        int rowTarget = targetOffset;
        for (int y = 0; y < height; y++) {
            int t = rowTarget;
            for (int x = area.GetLeft(); x < area.GetRight(); x++) {
                int index = rowStart + x;
                byte value = planes[0][index];
                target[t++] = value;
                target[t++] = value;
                target[t++] = value;
            }

            rowStart += sourceStride;
            rowTarget += targetStride;
        }
    }
}
