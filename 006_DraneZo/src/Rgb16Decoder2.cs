internal sealed class Rgb16Decoder2 : Rgb16ConverterBase
{
    /// <summary>
    /// Converts image data of 16 bits per pixel (5 bits per
    /// color component) to 24 bit RGB image data. The
    /// result can be used to create a BMP image.
    /// </summary>
    /// <param name="data">source image data</param>
    /// <param name="dataOffset">Offset in bytes within data where the source image starts.</param>
    /// <param name="width">source image pixel column count</param>
    /// <param name="height">source image pixel row count</param>
    /// <param name="pixelArray">the destination image byte array</param>
    /// <param name="pixelArrayOffset">Offset in bytes where the pixel build should place the converted image to</param>
    /// <param name="pixelArrayLineWidth">width in bytes of each scan line in the destination image</param>
    protected override void __nb5287844c18644f17244978d(byte[] data, int dataOffset, int channelCount, int width, int height, byte[] pixelArray, int pixelArrayOffset, int pixelArrayLineWidth)
    {
        int tagedArrayOffset;

        // Scales 5-bit values 0 to 31 up to 0 to 255, with rounding. For example, 31 becomes 255
        // and 16 becomes (byte)(131.6+.5)=132.
        double factor = (255.0 / 31.0);
        int rowOffset;
        int colOffset;
        int rgbPixel;
        byte red;
        byte green;         // The three color components
        byte blue;
        for (int row = 0; row < height; row++)
        {
            rowOffset = dataOffset + botf * row;
            tagedArrayOffset = row * pixelArrayLineWidth + pixelArrayOffset;
            colOffset = 0;
            for (int col = 0; col < width; col++)
            {
                // The pixel is read low byte first. Bit 15 is ignored and bits 10 to 14 hold red,
                // so the value 0x7FFF gives white.
                rgbPixel = (data[rowOffset + colOffset] | (data[rowOffset + colOffset + 1] << 8));   // << is same as * 256
                red = (byte)(factor * ((rgbPixel & 0x7C00) >> 10) + 0.5);
                green = (byte)(factor * ((rgbPixel & 0x03E0) >> 5) + 0.5);
                blue = (byte)(factor * (rgbPixel & 0x001F) + 0.5);
                // The output order is R, G, B, 3 bytes for each pixel.
                pixelArray[tagedArrayOffset++] = red;
                pixelArray[tagedArrayOffset++] = green;
                pixelArray[tagedArrayOffset++] = blue;
                colOffset += 2;
            }
        }
    }

    /// <summary>
    /// Converts image data of 16 bits per pixel (5 bits red,
    /// 6 bits green, 5 bits blue) to 24 bit RGB image data. The
    /// result can be used to create a BMP image.
    /// </summary>
    /// <param name="data">source image data</param>
    /// <param name="dataOffset">Offset in bytes within data where the source image starts.</param>
    /// <param name="width">source image pixel column count</param>
    /// <param name="height">source image pixel row count</param>
    /// <param name="pixelArray">the destination image byte array</param>
    /// <param name="pixelArrayOffset">Offset in bytes where the pixel build should place the converted image to</param>
    /// <param name="pixelArrayLineWidth">width in bytes of each scan line in the destination image</param>
    protected override void __nc87c050da222266c078113f5(byte[] data, int dataOffset, int channelCount, int width, int height, byte[] pixelArray, int pixelArrayOffset, int pixelArrayLineWidth)
    {
        int tagedArrayOffset;

        double factorR = (255.0 / 31.0);
        // Green has 6 bits, 0 to 63, so its factor differs. For example, green 32 gives
        // (byte)(129.5+.5)=130.
        double factorG = (255.0 / 63.0);
        int rowOffset;
        int colOffset;
        int rgbPixel;
        byte red;
        byte green;         // The three color components
        byte blue;

        for (int row = 0; row < height; row++)
        {
            rowOffset = dataOffset + botf * row;
            tagedArrayOffset = row * pixelArrayLineWidth + pixelArrayOffset;
            colOffset = 0;
            for (int col = 0; col < width; col++)
            {
                rgbPixel = (data[rowOffset + colOffset] | (data[rowOffset + colOffset + 1] << 8));   // << is same as * 256
                // The 565 layout puts red in the top 5 bits, green in the middle 6 and blue in the
                // low 5.
                red = (byte)(factorR * ((rgbPixel & 0xF800) >> 11) + 0.5);
                green = (byte)(factorG * ((rgbPixel & 0x07E0) >> 5) + 0.5);
                blue = (byte)(factorR * (rgbPixel & 0x001F) + 0.5);
                pixelArray[tagedArrayOffset++] = red;
                pixelArray[tagedArrayOffset++] = green;
                pixelArray[tagedArrayOffset++] = blue;
                colOffset += 2;
            }
        }
    }
}
