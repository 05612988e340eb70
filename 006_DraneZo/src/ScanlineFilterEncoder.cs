/// <summary>
/// Applies per-row PNG-style filters to raw image bytes. Each row of the output is one filter-type
/// byte followed by the filtered row. Encode derives the row length and bytes per pixel from the
/// color count, bits per component and columns, then filters each row using the current row for
/// left neighbours and the previous unfiltered row for upper neighbours. The filter is either the
/// fixed predictor or, for PngOptimum, the one ChooseBestPredictor picks for that row. Instances
/// keep row buffers in fields between calls, so one instance should not encode two streams at once.
/// </summary>
internal sealed class ScanlineFilterEncoder {
    private int rowLength;
    private int bytesPerPixel;
    private byte[] currentRow;
    private byte[] previousRow;
    private int colors;
    private int columns;
    private int bitsPerComponent;
    private CompressionLevel predictor;
    private CompressionLevel currentPredictor;

    public ScanlineFilterEncoder(CompressionLevel predictor, int colors, int columns, int bitsPerComponent)
    {
        ValidateParameters(colors, bitsPerComponent);
        this.colors = colors;
        this.columns = columns;
        this.bitsPerComponent = bitsPerComponent;
        this.predictor = predictor;
    }

    public System.IO.MemoryStream Encode(System.IO.MemoryStream source)
    {
        int index;
        int rowIndex;
        // The initial capacity adds about one byte per row, assuming one byte per component. For
        // example, 300 bytes with 3 colors and 10 columns gives 310. The stream still grows if
        // this is too small.
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream((int)(source.Length + System.Math.Round((double)source.Length / (double)(colors * columns))));
        source.Position = 0L;
        memoryStream.Position = 0L;
        // Filters look back one whole pixel, rounded up to at least one byte. 3 colors at 8 bits
        // gives 3 bytes. 1 color at 1 bit gives 1 byte.
        bytesPerPixel = System.Math.Max(1, (colors * bitsPerComponent + 7) / 8);
        // Row bytes are rounded up from bits. 1 color at 1 bit over 10 columns is (10+7)/8 = 2
        // bytes.
        rowLength = (colors * bitsPerComponent * columns + 7) / 8;
        currentRow = new byte[rowLength];
        previousRow = new byte[rowLength];
        // The first row is filtered against an all-zero previous row.
        for (index = 0; index < bytesPerPixel; index++)
        {
            previousRow[index] = 0;
        }

        byte[] filtered = new byte[rowLength];
        while (source.Position < source.Length)
        {
            for (rowIndex = 0; rowIndex < rowLength; rowIndex++)
            {
                int read = source.ReadByte();
                if (read == -1)
                {
                    // A short last row stops early, so its tail still holds bytes from the row
                    // before it.
                    break;
                }

                currentRow[rowIndex] = (byte)read;
            }

            // When PngOptimum is selected, the choice is made again for every row, so rows in one
            // stream can use different filters.
            currentPredictor = ((predictor != CompressionLevel.PngOptimum) ? predictor : ChooseBestPredictor());
            for (index = 0; index < rowLength; index++)
            {
                filtered[index] = ApplyFilter(currentPredictor, currentRow[index], index);
            }

            // The unfiltered row becomes the upper neighbour for the next row, so filters never
            // see filtered bytes.
            for (rowIndex = 0; rowIndex < rowLength; rowIndex++)
            {
                previousRow[rowIndex] = currentRow[rowIndex];
            }

            memoryStream.WriteByte(GetFilterTypeByte(currentPredictor));
            memoryStream.Write(filtered, 0, rowLength);
        }

        return memoryStream;
    }

    private static byte GetFilterTypeByte(CompressionLevel predictor)
    {
        switch (predictor)
        {
            case CompressionLevel.PngNone:
                return 0;
            case CompressionLevel.PngSub:
                return 1;
            case CompressionLevel.PngUp:
                return 2;
            case CompressionLevel.PngAverage:
            // NoPrediction is encoded as Average type 3 and is filtered with FilterAverage as
            // well.
            case CompressionLevel.NoPrediction:
                return 3;
            case CompressionLevel.PngPaeth:
                return 4;
            default:
                throw new System.ArgumentException(StringTable5.Lookup(-845088958));
        }
    }

    private CompressionLevel ChooseBestPredictor()
    {
        int index;
        double average;
        CompressionLevel result = CompressionLevel.NoPrediction;
        double bestAverage = double.PositiveInfinity;
        byte[] trial = new byte[rowLength];
        int copyIndex;
        // Tries every enum value from PngNone up to but not including PngOptimum, so the enum
        // order decides the candidates. Any value in that range that ApplyFilter does not handle
        // throws.
        for (CompressionLevel level = CompressionLevel.PngNone; level != CompressionLevel.PngOptimum; level++)
        {
            for (copyIndex = 0; copyIndex < rowLength; copyIndex++)
            {
                trial[copyIndex] = currentRow[copyIndex];
            }

            for (index = 0; index < rowLength; index++)
            {
                // Filtering in place is fine here because ApplyFilter reads neighbours from
                // currentRow and previousRow, not from trial.
                trial[index] = ApplyFilter(level, trial[index], index);
            }

            average = 0.0;
            for (copyIndex = 0; copyIndex < rowLength; copyIndex++)
            {
                average += trial[copyIndex];
            }

            average /= (double)rowLength;
            // The lowest mean of the filtered byte values wins, and the strict < keeps the earlier
            // level on ties.
            if (average < bestAverage)
            {
                result = level;
                bestAverage = average;
            }
        }

        return result;
    }

    private byte ApplyFilter(CompressionLevel predictor, int value, int index)
    {
        switch (predictor)
        {
            case CompressionLevel.PngSub:
                return FilterSub(value, index);
            case CompressionLevel.PngUp:
                return FilterUp(value, index);
            default:
                switch (predictor)
                {
                    case CompressionLevel.PngAverage:
                    case CompressionLevel.NoPrediction:
                        return FilterAverage(value, index);
                    case CompressionLevel.PngNone:
                        return (byte)value;
                    case CompressionLevel.PngPaeth:
                        return FilterPaeth(value, index);
                    default:
                        throw new System.InvalidOperationException(StringTable5.Lookup(-844710103));
                }
        }
    }

    private byte FilterSub(int value, int index)
    {
        int leftValue;
        // Bytes in the first pixel have no left neighbour and use 0.
        if (index - bytesPerPixel < 0)
        {
            leftValue = 0;
        }
        else
        {
            leftValue = currentRow[index - bytesPerPixel];
        }

        int left = leftValue;
        // In an unchecked context the cast wraps the difference modulo 256. For example, 10 - 200
        // = -190 becomes 66.
        return (byte)((value - left) % 256);
    }

    private byte FilterUp(int value, int index)
    {
        int up = previousRow[index];
        return (byte)((value - up) % 256);
    }

    private byte FilterAverage(int value, int index)
    {
        int leftValue;
        if (index - bytesPerPixel < 0)
        {
            leftValue = 0;
        }
        else
        {
            leftValue = currentRow[index - bytesPerPixel];
        }

        int average = leftValue;
        // Integer division floors the mean. For example, left 5 and up 10 predict 7.
        average = (average + previousRow[index]) / 2;
        return (byte)((value - average) % 256);
    }

    private byte FilterPaeth(int value, int index)
    {
        int leftValue;
        if (index - bytesPerPixel < 0)
        {
            leftValue = 0;
        }
        else
        {
            leftValue = currentRow[index - bytesPerPixel];
        }

        int left = leftValue;
        int upperLeftValue;
        if (index - bytesPerPixel < 0)
        {
            upperLeftValue = 0;
        }
        else
        {
            upperLeftValue = previousRow[index - bytesPerPixel];
        }

        int upperLeft = upperLeftValue;
        int up = previousRow[index];
        return (byte)((value - PaethPredictor(left, up, upperLeft)) % 256);
    }

    private static int PaethPredictor(int left, int up, int upperLeft)
    {
        // Predicts with whichever neighbour lies closest to left + up - upperLeft, preferring left
        // and then up on ties. For example, with left 50, up 60 and upperLeft 40, the estimate is
        // 70, the distances are 20, 10 and 30, and up (60) is chosen.
        int estimate = left + up - upperLeft;
        int result = left;
        int distanceLeft = System.Math.Abs(estimate - left);
        int distanceUp = System.Math.Abs(estimate - up);
        int distanceUpperLeft = System.Math.Abs(estimate - upperLeft);
        if (distanceLeft > distanceUp || distanceLeft > distanceUpperLeft)
        {
            result = ((distanceUp <= distanceUpperLeft) ? up : upperLeft);
        }

        return result;
    }

    private static void ValidateParameters(int colors, int bitsPerComponent)
    {
        // Colors must be 1 to 4 and bits per component 1, 2, 4 or 8. Colors are checked first.
        // Columns are not validated.
        switch (colors)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                switch (bitsPerComponent)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 8:
                        return;
                    default:
                        throw new System.ArgumentException(StringTable5.Lookup(-845088900));
                }
            default:
                throw new System.ArgumentException(StringTable5.Lookup(-845088927));
        }
    }
}
