/*
 * Applies PNG row filters to raw sample bytes. Encode splits the input into rows sized from the
 * colour count, bit depth and column count, then picks a filter for each row: either the fixed
 * one, or the lowest-scoring one for PngOptimum. It writes the filter-type byte followed by the
 * filtered row. The per-byte filters read the left neighbour from currentRow and the row above
 * from previousRow, so these buffers, bytesPerPixel and rowLength are shared state that Encode
 * sets up before any filter runs.
 */
using System;
using System.IO;

internal sealed class PngPredictorEncoder
{
    private int rowLength;
    private int bytesPerPixel;

    private byte[] currentRow;

    private byte[] previousRow;

    private int colors;

    private int columns;

    private int bitsPerComponent;

    private FilterType filterType;

    private FilterType currentFilter;

    public PngPredictorEncoder(FilterType filter, int colorCount, int columnCount, int bits)
    {
        // Validation runs before any field is set, so bad colour or bit counts throw without
        // building a partly set up encoder.
        ValidateParameters(colorCount, bits);
        colors = colorCount;
        columns = columnCount;
        bitsPerComponent = bits;
        filterType = filter;
    }

    public MemoryStream Encode(MemoryStream input)
    {
        int col;
        int n;
        MemoryStream output;
        // Capacity adds about one byte per row for the filter bytes; for example, 300 input bytes
        // with 3 colours and 10 columns give 310.
        output = new MemoryStream((int)(input.Length + Math.Round((double)input.Length / (colors * columns))));
        input.Position = 0L;
        output.Position = 0L;
        // Bytes per pixel rounds colours*bits/8 up, at least 1, e.g. 3 colours at 8 bits give 3
        // bytes per pixel; the row length is rounded up to whole bytes.
        bytesPerPixel = Math.Max(1, (colors * bitsPerComponent + 7) / 8);
        // For example, 1 colour at 1 bit over 10 columns gives (10 + 7) / 8 = 2 bytes per row.
        rowLength = (colors * bitsPerComponent * columns + 7) / 8;
        currentRow = new byte[rowLength];
        previousRow = new byte[rowLength];
        for (int i = 0; i < bytesPerPixel; i++)
        {
            previousRow[i] = 0;
        }
        int j;
        byte[] array = new byte[rowLength];
        while (input.Position < input.Length)
        {
            for (j = 0; j < rowLength; j++)
            {
                int num = input.ReadByte();
                int num2 = num;
                // If the input ends mid-row, the rest of currentRow keeps bytes from the previous
                // row, and the whole rowLength is still filtered and written.
                if (num2 == -1)
                {
                    break;
                }
                currentRow[j] = (byte)num2;
            }
            currentFilter = ((filterType != FilterType.PngOptimum) ? filterType : ChooseBestFilter());
            for (col = 0; col < rowLength; col++)
            {
                array[col] = ApplyFilter(currentFilter, currentRow[col], col);
            }
            for (n = 0; n < rowLength; n++)
            {
                // previousRow is refreshed only after the whole row is filtered, because Up,
                // Average and Paeth must see the row above.
                previousRow[n] = currentRow[n];
            }
            // Each output row is one filter-type byte followed by rowLength filtered bytes.
            output.WriteByte(GetFilterByte(currentFilter));
            output.Write(array, 0, rowLength);
        }
        return output;
    }

    private static byte GetFilterByte(FilterType filter)
    {
        byte result;

        // Default shares code 3 with PngAverage, matching how ApplyFilter handles Default; any
        // other value, including PngOptimum, throws.
        switch (filter)
        {
        default:
            throw new ArgumentException(StringDecoder2.GetString(1580293480));
        case FilterType.PngNone:
            result = 0;
            break;
        case FilterType.PngSub:
            result = 1;
            break;
        case FilterType.PngUp:
            result = 2;
            break;
        case FilterType.Default:
        case FilterType.PngAverage:
            result = 3;
            break;
        case FilterType.PngPaeth:
            result = 4;
            break;
        }

        return result;
    }

    private FilterType ChooseBestFilter()
    {
        FilterType best;

        best = FilterType.Default;
        double num = double.PositiveInfinity;
        byte[] array2 = new byte[rowLength];
        // Walks the enum values from PngNone up to but not including PngOptimum, so the candidates
        // depend on their declared order.
        for (FilterType filter = FilterType.PngNone; filter != FilterType.PngOptimum; filter++)
        {
            for (int j = 0; j < rowLength; j++)
            {
                array2[j] = currentRow[j];
            }
            for (int k = 0; k < rowLength; k++)
            {
                array2[k] = ApplyFilter(filter, array2[k], k);
            }
            double num2 = 0.0;
            // The score is the mean of the filtered bytes read as 0 to 255; the strict less-than
            // keeps the earlier filter when two scores tie.
            for (int l = 0; l < rowLength; l++)
            {
                num2 += array2[l];
            }
            num2 /= rowLength;
            bool flag = num2 < num;
            if (flag)
            {
                best = filter;
                num = num2;
            }
        }
        return best;
    }

    private byte ApplyFilter(FilterType filter, int value, int index)
    {
        FilterType selected = filter;
        bool flag = selected == FilterType.Default;
        byte result;
        if (flag)
        {
            result = FilterAverage(value, index);
        }
        else
        {
            switch (filter)
            {
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
            case FilterType.PngNone:
                result = (byte)value;
                break;
            case FilterType.PngSub:
                result = FilterSub(value, index);
                break;
            case FilterType.PngUp:
                result = FilterUp(value, index);
                break;
            case FilterType.PngAverage:
                result = FilterAverage(value, index);
                break;
            case FilterType.PngPaeth:
                result = FilterPaeth(value, index);
                break;
            }
        }

        return result;
    }

    private byte FilterSub(int value, int index)
    {
        int num;

        // The left neighbour is the same channel one pixel back, or 0 for the first pixel. The
        // difference wraps, so value 10 and left 20 give -10, which casts to 246.
        num = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
        byte result = (byte)((value - num) % 256);
        return result;
    }

    private byte FilterUp(int value, int index)
    {
        int num = previousRow[index];
        return (byte)((value - num) % 256);
    }

    private byte FilterAverage(int value, int index)
    {
        int num;

        num = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
        // The prediction is the floored mean of left and up; for example, left 100 and up 51
        // predict 75, so value 80 encodes as 5.
        num = (num + previousRow[index]) / 2;
        byte result = (byte)((value - num) % 256);
        return result;
    }

    private byte FilterPaeth(int value, int index)
    {
        int num;
        int upperLeft;
        int up;

        num = ((index - bytesPerPixel >= 0) ? currentRow[index - bytesPerPixel] : 0);
        upperLeft = ((index - bytesPerPixel >= 0) ? previousRow[index - bytesPerPixel] : 0);
        up = previousRow[index];
        byte result = (byte)((value - PaethPredictor(num, up, upperLeft)) % 256);
        return result;
    }

    private static int PaethPredictor(int left, int above, int upperLeft)
    {
        int num;
        int num2;

        int num3 = left + above - upperLeft;
        int num4 = Math.Abs(num3 - left);
        int num5 = Math.Abs(num3 - above);
        int num6 = Math.Abs(num3 - upperLeft);
        num = num4;
        num2 = num5;
        int num7 = num6;
        // Picks whichever of left, above and upperLeft lies nearest to p = left + above -
        // upperLeft, preferring left and then above on ties. For example, left 50, above 60 and
        // upperLeft 55 give p = 55 and choose upperLeft.
        int num8 = ((num > num2 || num > num7) ? ((num2 <= num7) ? above : upperLeft) : left);
        return num8;
    }

    private static void ValidateParameters(int colorCount, int bits)
    {
        // The colour count must be 1 to 4.
        bool flag = colorCount <= 4;
        if (flag)
        {
            flag = colorCount < 1;
            if (flag)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580293387));
            }
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1580293387));
        }
        // Casting bits - 1 to uint lets one comparison accept 1 and 2, while 0 or negative values
        // wrap to large numbers; beyond those, only 4 and 8 pass.
        uint num = (uint)(bits - 1);
        if (num > 1U)
        {
            switch (bits)
            {
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580293398));
            case 4:
            case 8:
                break;
            }
        }
    }
}
