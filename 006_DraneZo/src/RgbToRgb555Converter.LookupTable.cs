internal sealed partial class RgbToRgb555Converter : ColorLookupBase
{
    /// <summary>
    /// Fills seven 256-entry slices with 16.16 fixed-point terms. Slices 0, 256 and 512 hold
    /// luma·65536 for red, green and blue. Slices 768 to 1535 and 1536 onward hold the
    /// red-difference and blue-difference terms centered on 128, with green's two terms stored
    /// negated. With the weights 0.299, 0.587 and 0.114, the factors are 1.402, about 0.34414,
    /// about 0.71414 and 1.772.
    /// </summary>
    private void BuildTable()
    {
        int index;
        double redFromCr = 2d - 2d * redWeight;
        double greenFromCb = blueWeight * (2d - 2d * blueWeight) / greenWeight;
        double greenFromCr = redWeight * (2d - 2d * redWeight) / greenWeight;
        double blueFromCb = 2d - 2d * blueWeight;
        channelTable = new int[1792];
        for (index = 0; index < 256; index++)
        {
            channelTable[index] = 65536 * index;
            channelTable[index + 256] = 65536 * index;
            channelTable[index + 512] = 65536 * index;
            channelTable[index + 768] = ToFixedPoint(redFromCr) * (index - 128);
            channelTable[index + 1024] = -ToFixedPoint(greenFromCb) * (index - 128);
            channelTable[index + 1280] = -ToFixedPoint(greenFromCr) * (index - 128);
            channelTable[index + 1536] = ToFixedPoint(blueFromCb) * (index - 128);
        }
    }

    /// <summary>
    /// The weights must be set before BuildTable runs, because it reads them.
    /// </summary>
    public RgbToRgb555Converter()
    {
        redWeight = 0.299;
        greenWeight = 0.587;
        blueWeight = 0.114;
        BuildTable();
    }

    private static int ToFixedPoint(double value)
    {
        // Rounds to 16.16 fixed point; for example, 1.402 becomes 91881.
        return (int)(value * 65536d + 0.5);
    }

    /// <summary>
    /// Reads each three-byte pixel as luma, blue difference and red difference. It sums the table
    /// terms, shifts back by 16 and clamps. It then packs 5-bit blue, green and red into bits 0–4,
    /// 5–9 and 10–14 of a two-byte little-endian value.
    /// </summary>
    protected override void akcz(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex, red, green, blue, destinationIndex, column;
            byte luma, blueDifference, redDifference;
            int packed;
            int rowStart = sourceOffset + aylt * row;
            destinationIndex = row * destinationStride + destinationOffset;
            for (column = 0; column < width; column++)
            {
                sourceIndex = column * 3 + rowStart;
                luma = source[sourceIndex++];
                blueDifference = source[sourceIndex++];
                redDifference = source[sourceIndex];
                // Example: luma 100 with a red difference of 200 gives (6553600 + 91881·72) >> 16
                // = 200.
                red = (channelTable[luma] + channelTable[redDifference + 768]) >> 16;
                green = (channelTable[luma + 256] + channelTable[blueDifference + 1024] + channelTable[redDifference + 1280]) >> 16;
                blue = (channelTable[luma + 512] + channelTable[blueDifference + 1536]) >> 16;
                if (red < 0) red = 0; else if (red > 255) red = 255;
                if (green < 0) green = 0; else if (green > 255) green = 255;
                if (blue < 0) blue = 0; else if (blue > 255) blue = 255;
                // Dividing by 255/31 and rounding maps 0–255 to 0–31; for example, 200 becomes
                // (int)(24.31 + 0.5) = 24. The & 31 keeps each field to five bits.
                packed = 31 & (int)(blue / 8.225806451612904 + 0.5) | (31 & (int)(green / 8.225806451612904 + 0.5)) << 5 | (31 & (int)(red / 8.225806451612904 + 0.5)) << 10;
                destination[destinationIndex++] = (byte)packed;
                destination[destinationIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
