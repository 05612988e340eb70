/// <summary>
/// Converts inverted YCCK image planes to RGB through the color profile.
/// </summary>
internal sealed class YcckToRgbConverter : ColorProfileTransform
{
    public YcckToRgbConverter()
    {
    }

    /// <summary>
    /// Walks rowCount rows of the region's columns and writes three bytes per pixel into output. It
    /// advances through the planes by stride per row.
    /// </summary>
    protected override void ConvertPixels(ImageRegion region, byte[][] planes, int offset, int x, int y, int rowCount, byte[] output, int outputOffset, int outputStride, int stride)
    {
        // The pixel order is read once per call, so every pixel in the call uses the same order.
        bool bgr = Settings.GetPixelOrder() == PixelOrder.Bgr;
        int outputIndex = outputOffset;
        double[] cmyk = new double[4];
        double[] rgb = new double[3];
        for (int row = 0; row < rowCount; row++)
        {
            for (int column = region.GetLeft(); column < region.GetRight(); column++)
            {
                int index = offset + column;
                // The four planes hold inverted samples, so each value is flipped back with 255
                // minus the sample before use.
                byte luma = (byte)(255 - planes[0][index]);
                byte cb = (byte)(255 - planes[1][index]);
                byte cr = (byte)(255 - planes[2][index]);
                byte black = (byte)(255 - planes[3][index]);
                // The constants are the chroma offsets of 128 folded in: 1.402 times 128 is
                // 179.456, 1.772 times 128 is 226.816, and (0.34414 + 0.71414) times 128 is
                // 135.45984.
                double red = luma + 1.402 * cr - 179.456;
                double green = luma - 0.34414 * cb - 0.71414 * cr + 135.45984;
                double blue = luma + 1.772 * cb - 226.816;
                // RGB is complemented into CMY fractions in 0 to 1, and Clamp keeps out-of-range
                // results from going negative. For example, red 300 gives 255 - 300 = -45, which
                // is clamped to 0.
                cmyk[0] = Clamp(255d - red, 0d, 255d) / 255d;
                cmyk[1] = Clamp(255d - green, 0d, 255d) / 255d;
                cmyk[2] = Clamp(255d - blue, 0d, 255d) / 255d;
                cmyk[3] = black / 255d;
                // The cmyk and rgb buffers are reused for every pixel; rgb is read back right
                // after this call.
                TransformWithCache(cmyk, rgb);
                if (bgr)
                {
                    output[outputIndex++] = (byte)(rgb[2] * 255d);
                    output[outputIndex++] = (byte)(rgb[1] * 255d);
                    output[outputIndex++] = (byte)(rgb[0] * 255d);
                }
                else
                {
                    output[outputIndex++] = (byte)(rgb[0] * 255d);
                    output[outputIndex++] = (byte)(rgb[1] * 255d);
                    output[outputIndex++] = (byte)(rgb[2] * 255d);
                }
            }
            // Only the source offset moves per row, while outputIndex keeps counting on from the
            // previous row.
            offset += stride;
        }
    }

    private static double Clamp(double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }
}

/// <summary>
/// Converts YCbCr pixels to RGB using fixed-point lookup tables.
/// </summary>
internal sealed class YcbcrLookupConverter : ColorConverterBase
{
    /// <summary>
    /// These are the luma weights used to derive the chroma coefficients in BuildTables.
    /// </summary>
    private double redWeight;
    private double greenWeight;
    private double blueWeight;
    private int[] table;

    public YcbcrLookupConverter()
    {
        redWeight = 0.299;
        greenWeight = 0.587;
        blueWeight = 0.114;
        BuildTables();
    }

    private void BuildTables()
    {
        // With the weights set in the constructor, these give about 1.402, 0.34414, 0.71414 and
        // 1.772.
        double crToRed = 2d - 2d * redWeight;
        double cbToGreen = blueWeight * (2d - 2d * blueWeight) / greenWeight;
        double crToGreen = redWeight * (2d - 2d * redWeight) / greenWeight;
        double cbToBlue = 2d - 2d * blueWeight;
        // The table has seven blocks of 256 entries in 16.16 fixed point: three luma blocks, then
        // Cr-to-red, Cb-to-green, Cr-to-green and Cb-to-blue, each centered on 128.
        table = new int[1792];
        for (int i = 0; i < 256; i++)
        {
            table[i] = 65536 * i;
            table[i + 256] = 65536 * i;
            table[i + 512] = 65536 * i;
            table[i + 768] = ToFixed(crToRed) * (i - 128);
            table[i + 1024] = -ToFixed(cbToGreen) * (i - 128);
            table[i + 1280] = -ToFixed(crToGreen) * (i - 128);
            table[i + 1536] = ToFixed(cbToBlue) * (i - 128);
        }
    }

    private static int ToFixed(double value)
    {
        // Adding 0.5 before the cast rounds positive values to the nearest step; for example,
        // 1.402 times 65536 is 91881.47, which becomes 91881.
        return (int)(value * 65536d + 0.5);
    }

    protected override void ConvertPixels(byte[] source, int sourceOffset, int reserved, int width, int height, byte[] output, int outputOffset, int outputStride)
    {
        for (int row = 0; row < height; row++)
        {
            // Source rows are InputStride apart, and each pixel takes three bytes in Y, Cb, Cr
            // order.
            int sourceIndex = sourceOffset + InputStride * row;
            int outputIndex = outputOffset + outputStride * row;
            for (int column = 0; column < width; column++)
            {
                byte luma = source[sourceIndex++];
                byte cb = source[sourceIndex++];
                byte cr = source[sourceIndex++];
                // Shifting right by 16 drops the fraction. For luma 128 and Cr 255, (8388608 +
                // 91881 × 127) >> 16 gives 306, which is clamped to 255.
                int red = (table[luma] + table[cr + 768]) >> 16;
                int green = (table[luma + 256] + table[cb + 1024] + table[cr + 1280]) >> 16;
                int blue = (table[luma + 512] + table[cb + 1536]) >> 16;
                // The sum can fall outside 0 to 255, so each channel is clamped before the byte
                // cast to stop it wrapping.
                if (red < 0)
                {
                    red = 0;
                }
                else if (red > 255)
                {
                    red = 255;
                }
                if (green < 0)
                {
                    green = 0;
                }
                else if (green > 255)
                {
                    green = 255;
                }
                if (blue < 0)
                {
                    blue = 0;
                }
                else if (blue > 255)
                {
                    blue = 255;
                }
                output[outputIndex++] = (byte)red;
                output[outputIndex++] = (byte)green;
                output[outputIndex++] = (byte)blue;
            }
        }
    }
}
