/// <summary>
/// Конвертер изображения из CMYK в любое цветовое пространство специальная цветовая компонента.
/// </summary>
sealed class CmykToRgbConverter : CachedPixelConverter
{

    /// <summary>
    /// Each pixel's four bytes are inverted, scaled to 0..1, run through the cached transform, and
    /// written back as three bytes in RGB or BGR order.
    /// </summary>
    override protected void ConvertPixels( byte[] source, int sourceOffset, int startIndex, int width, int
                                  height, byte[] destination, int destinationOffset,
                                  int destinationStride )
    {
        // The buffers are fixed at four inputs and three outputs. inputCount and outputCount only
        // set how far the indices step per pixel.
        double[] input = new double[4]; // input
        double[] output = new double[3];

        int sourceRow, destinationRow, row, column;

        int inputCount = aylv.ecmt(); // Число входных компонент.
        int outputCount = ayln.ecmt(); // Число выходных компонент.

        sourceRow = sourceOffset; // Setting input.
        destinationRow = destinationOffset; // Setting dest.
        
        // When the output channel order is Bgr, the transform's components 0 and 2 are swapped on
        // write.
        bool flag = ayln.ecmr() == ChannelOrder.Bgr;

        for (row = 0; row < height; row++)
        {
            int sourceIndex;
            sourceIndex = sourceRow;
            int destinationIndex = destinationRow;

            for (column = 0; column < width; column++)
            {

                // Each byte is inverted before scaling, so 0 maps to 1.0, 255 maps to 0.0, and 51
                // maps to 204/255 = 0.8.
                input[0] = (255 - source[sourceIndex]) / 255d; // C
                input[1] = (255 - source[sourceIndex + 1]) / 255d; // M
                input[2] = (255 - source[sourceIndex + 2]) / 255d; // Y
                input[3] = (255 - source[sourceIndex + 3]) / 255d; // K

                TransformVector(input, output);
                if (flag)
                {
                    destination[destinationIndex] = (byte)(output[2] * 255);
                    destination[destinationIndex + 1] = (byte)(output[1] * 255);
                    destination[destinationIndex + 2] = (byte)(output[0] * 255);
                }
                else
                {
                    destination[destinationIndex] = (byte)(output[0] * 255);
                    destination[destinationIndex + 1] = (byte)(output[1] * 255);
                    destination[destinationIndex + 2] = (byte)(output[2] * 255);
                }
                // The indices move by the component counts, not by the four bytes read and three
                // written. The counts therefore decide where the next pixel starts.
                sourceIndex += inputCount;
                destinationIndex += outputCount;
            }
            // Source rows advance by aylt and destination rows by destinationStride, so row
            // padding on either side is skipped.
            sourceRow += aylt;
            destinationRow += destinationStride;
        }
    }

    // Конвертация планарного CMYK-изображения в родное
    // для обработки цветовое пространство.
    override protected void ConvertPixels( Bounds2 bounds, byte[][] planes, int planeOffset, int
                                  startIndex, int
                                  width, int height, byte[] destination, int destinationOffset, int destinationStride, int planeStride )
    {
        double[] input = new double[4];
        double[] output = new double[3];

        int destinationIndex;
        int planeIndex, column, planeRow, destinationRow, row;

        // The plane index starts at bounds row chyh. Each pixel reads column chyf..chyj-1 from
        // four separate planes, one per ink.
        planeRow = planeOffset + bounds.chyh()*planeStride;
        destinationRow = destinationOffset;
        bool flag = ayln.ecmr() == ChannelOrder.Bgr;

        for (row = 0; row < height; row++)
        {
            destinationIndex = destinationRow;
            for (column = bounds.chyf(); column < bounds.chyj(); column++)
            {
                planeIndex = planeRow + column;
                input[0] = (255 - planes[0][planeIndex]) / 255d; // C
                input[1] = (255 - planes[1][planeIndex]) / 255d; // M
                input[2] = (255 - planes[2][planeIndex]) / 255d; // Y
                input[3] = (255 - planes[3][planeIndex]) / 255d; // K

                TransformVector(input, output);

                if (flag)
                {
                    // Here the destination index advances inside each write, so it steps by
                    // exactly three bytes per pixel.
                    destination[destinationIndex++] = ((byte)(output[2] * 255)); //B
                    destination[destinationIndex++] = ((byte)(output[1] * 255)); //G
                    destination[destinationIndex++] = ((byte)(output[0] * 255)); //R
                }
                else
                {
                    destination[destinationIndex++] = ((byte)(output[0] * 255)); //R
                    destination[destinationIndex++] = ((byte)(output[1] * 255)); //G
                    destination[destinationIndex++] = ((byte)(output[2] * 255)); //B
                }
            }
            // Both row pointers move by their own strides. The destination keeps its padding and
            // the planes keep their row layout.
            planeRow += planeStride;
            destinationRow += destinationStride;
        }
    }
    /// <summary>
    /// Returns min below the range and max above it. For example, Clamp(1.2, 0, 1) gives 1 and
    /// Clamp(-0.1, 0, 1) gives 0.
    /// </summary>
    private static double Clamp(double value, double min, double max)
    {
        return value < min ? min : value > max ? max : value;
    }
}
