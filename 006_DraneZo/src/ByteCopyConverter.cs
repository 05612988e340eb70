using System;

internal sealed class ByteCopyConverter : PixelConverterBase
{
    /// <summary>
    /// Plainly copy image data to a destination with same pixel format.
    /// </summary>
    /// <param name="data">the source image data</param>
    /// <param name="dataOffset">Offset in bytes within data where the source image starts.</param>
    /// <param name="width">source image pixel column count</param>
    /// <param name="height">source image pixel row count</param>
    /// <param name="pixelArray">the destination image byte array</param>
    /// <param name="pixelArrayOffset">Offset in bytes where the pixel build should place the converted image to</param>
    /// <param name="pixelArrayLineWidth">Width of a pixel row of the destination image</param>
    protected override void __n4e99eb8155288dd4f9d2dae3(byte[] data, int dataOffset, int channelCount, int width, int height, byte[] pixelArray, int pixelArrayOffset, int pixelArrayLineWidth)
    {
        // Copies height times the destination row width as one block, which assumes the source
        // rows have the same stride and no padding between them.
        Array.Copy(data, dataOffset, pixelArray, pixelArrayOffset, pixelArrayLineWidth * height);
    }

    /// <summary>
    /// Interleaves the separate color planes of the source region
    /// into the destination array, starting at its beginning.
    /// </summary>
    /// <param name="sourceImage">source region</param>
    /// <param name="data">the source image planes</param>
    /// <param name="colorComponentsCount"></param>
    /// <param name="bitsPerComponent"></param>
    /// <param name="width">source image pixel column count</param>
    /// <param name="height">source image pixel row count</param>
    /// <param name="convertedData">the destination image byte array</param>
    /// <param name="offset"></param>
    /// <param name="offsetLineWidth">Length of a pixel row of the destination image</param>
    /// <param name="rowSize">length of a source image row</param>
    protected override void __n4e99eb8155288dd4f9d2dae3(PlaneSource sourceImage, byte[][] data, int colorComponentsCount, int bitsPerComponent, int width, int height, byte[] convertedData, int offset, int offsetLineWidth, int rowSize)
    {
        int tagedArrayOffset = 0;
        // The plane count comes from both.bivo(), not from colorComponentsCount. Each destination
        // pixel holds one byte from every plane in order.
        int count = both.bivo();

        for (int row = sourceImage.bosc(); row < sourceImage.bosg(); row++)
        {
            // Rows and columns are region coordinates in the full plane. The destination always
            // starts at index 0, and the offset parameter is not applied.
            int rowOffset = row * rowSize;
            for (int col = sourceImage.bosa(); col < sourceImage.bose(); col++)
            {
                for (int i = 0; i < count; i++)
                {
                    // This procedure works only with scattered images,
                    // that means each color plane is assembled in a single array
                    convertedData[tagedArrayOffset++] = data[i][rowOffset + col];
                }
            }
        }
    }
}
