using System;

internal sealed class GrayscaleConverter2 : PixelConverterBase
{
    /// <summary>
    /// Converts 32 bit pixels (blue, green, red, alpha) to single precision gray values, the alpha value is ignored.
    /// </summary>
    /// <param name="data">the source image data.</param>
    /// <param name="dataOffset">Offset in bytes (to first channel of first pixel in first row) within data where the source image starts.</param>
    /// <param name="width">source image pixel column count</param>
    /// <param name="height">source image pixel row count</param>
    /// <param name="pixelArray">the destination image byte array</param>
    /// <param name="pixelArrayOffset">Offset in bytes where the pixel build should place the converted image to</param>
    /// <param name="pixelArrayLineWidth">Width of a pixel row of the destination image</param>
    ///
    protected override void __n4e99eb8155288dd4f9d2dae3(byte[] data, int dataOffset, int channelCount, int width, int height, byte[] pixelArray, int pixelArrayOffset, int pixelArrayLineWidth)
    {
        int pixelArrayOffsetTemp;  // will be modified always in the first loop
        for (int y = 0; y < height; y++)
        {
            // Source rows are botf bytes apart, so padding at the end of a row is skipped. Each
            // pixel takes 4 bytes in the order B, G, R, A.
            int dataTempOffset = dataOffset + botf * y;
            int pixelArrayLineOffset = y * pixelArrayLineWidth + pixelArrayOffset;
            pixelArrayOffsetTemp = pixelArrayLineOffset;
            int dataPixel = dataTempOffset;

            for (int x = 0; x < width; x++)
            {
                // Get color samples
                byte blue = data[dataPixel++];
                byte green = data[dataPixel++];
                byte red = data[dataPixel++];
                dataPixel++; // ignore alpha value

                // Compute gray value, no gamma-correction
                const float constR = (float)0.212600;
                const float constG = (float)0.715200;
                const float constB = (float)0.072200;
                // These are Rec. 709 luma weights, with no gamma correction. White 255,255,255
                // gives 255.0f. Each pixel writes 4 float bytes in machine byte order, so the
                // destination needs 4*width bytes per row.
                byte[] newValue = BitConverter.GetBytes((constR * red) + (constG * green) + (constB * blue));
                Buffer.BlockCopy(newValue, 0, pixelArray, pixelArrayOffsetTemp, newValue.Length);
                pixelArrayOffsetTemp += newValue.Length;
            }
        }
    }
}
