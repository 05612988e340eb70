/// <summary>
/// Converts packed or planar four-channel CMYK pixels to three-channel RGB bytes. Each source byte
/// is inverted and scaled to a fraction, so 0 becomes 1.0 and 255 becomes 0.0. TransformWithCache
/// then fills the RGB array, and its values are scaled back by 255 and written in RGB or BGR order,
/// as the target format says. Each call allocates one pair of scratch arrays and reuses it for
/// every pixel.
/// </summary>
internal sealed class CmykConverter : ColorProfileTransform {
    public CmykConverter() {
    }
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        // These are overwritten for every pixel; TransformWithCache reads cmyk and writes its
        // result into rgb.
        double[] cmyk = new double[4];
        double[] rgb = new double[3];
        int sourceStep = SourceFormat.GetBytesPerPixel();
        int targetStep = TargetFormat.GetBytesPerPixel();
        int sourceRow = sourceOffset;
        int targetRow = destinationOffset;
        bool bgr = TargetFormat.GetChannelOrder() == ChannelOrder.Bgr;
        for (int row = 0; row < height; row++) {
            int sourceIndex = sourceRow;
            int targetIndex = targetRow;
            for (int column = 0; column < width; column++) {
                // Example: a source byte of 64 gives (255 - 64) / 255, which is about 0.749.
                cmyk[0] = (255 - source[sourceIndex]) / 255d;
                cmyk[1] = (255 - source[sourceIndex + 1]) / 255d;
                cmyk[2] = (255 - source[sourceIndex + 2]) / 255d;
                cmyk[3] = (255 - source[sourceIndex + 3]) / 255d;
                TransformWithCache(cmyk, rgb);
                if (bgr) {
                    // The cast truncates, so an rgb component of 0.999 gives 254.745 and is stored
                    // as 254, not 255.
                    destination[targetIndex] = (byte)(rgb[2] * 255d);
                    destination[targetIndex + 1] = (byte)(rgb[1] * 255d);
                    destination[targetIndex + 2] = (byte)(rgb[0] * 255d);
                } else {
                    destination[targetIndex] = (byte)(rgb[0] * 255d);
                    destination[targetIndex + 1] = (byte)(rgb[1] * 255d);
                    destination[targetIndex + 2] = (byte)(rgb[2] * 255d);
                }
                // Steps use each format's bytes per pixel, so source bytes after the fourth and
                // target bytes after the third are skipped rather than read or written.
                sourceIndex += sourceStep;
                targetIndex += targetStep;
            }
            // Rows advance by stride rather than by width times step, so any padding at the end of
            // a row is respected.
            sourceRow += SourceStride;
            targetRow += destinationStride;
        }
    }
    /// <summary>
    /// Planar variant: each channel comes from its own array in planes at the same index. Only
    /// columns from the region's left edge up to, but not including, its right edge are converted.
    /// </summary>
    protected override void ConvertPixels(ImageRegion region, byte[][] planes, int planeOffset, int width, int y, int height, byte[] destination, int destinationOffset, int destinationStride, int planeStride) {
        double[] cmyk = new double[4];
        double[] rgb = new double[3];
        int planeRow = planeOffset;
        int targetRow = destinationOffset;
        bool bgr = TargetFormat.GetChannelOrder() == ChannelOrder.Bgr;
        for (int row = 0; row < height; row++) {
            int targetIndex = targetRow;
            for (int column = region.GetLeft(); column < region.GetRight(); column++) {
                int planeIndex = planeRow + column;
                cmyk[0] = (255 - planes[0][planeIndex]) / 255d;
                cmyk[1] = (255 - planes[1][planeIndex]) / 255d;
                cmyk[2] = (255 - planes[2][planeIndex]) / 255d;
                cmyk[3] = (255 - planes[3][planeIndex]) / 255d;
                TransformWithCache(cmyk, rgb);
                if (bgr) {
                    // Output here is written contiguously at three bytes per pixel. The packed
                    // overload instead advances by the target format's step.
                    destination[targetIndex++] = (byte)(rgb[2] * 255d);
                    destination[targetIndex++] = (byte)(rgb[1] * 255d);
                    destination[targetIndex++] = (byte)(rgb[0] * 255d);
                } else {
                    destination[targetIndex++] = (byte)(rgb[0] * 255d);
                    destination[targetIndex++] = (byte)(rgb[1] * 255d);
                    destination[targetIndex++] = (byte)(rgb[2] * 255d);
                }
            }
            planeRow += planeStride;
            targetRow += destinationStride;
        }
    }
}
