internal sealed partial class YCbCrToRgbConverter2 : ColorLookupBase
{
    public YCbCrToRgbConverter2()
    {
        // These are the BT.601 luma weights. BuildLookupTable reads them, so it must run after
        // they are set.
        redWeight = 0.299;
        greenWeight = 0.587;
        blueWeight = 0.114;
        BuildLookupTable();
    }

    private void BuildLookupTable()
    {
        int index = 0;
        // The weights give the factors 2−2·0.299 = 1.402, 0.114·1.772/0.587 ≈ 0.34414,
        // 0.299·1.402/0.587 ≈ 0.71414 and 2−2·0.114 = 1.772.
        double redFactor = 2.0 - 2.0 * redWeight;
        double blueGreenFactor = blueWeight * (2.0 - 2.0 * blueWeight) / greenWeight;
        double redGreenFactor = redWeight * (2.0 - 2.0 * redWeight) / greenWeight;
        double blueFactor = 2.0 - 2.0 * blueWeight;
        // The table has seven 256-entry sections in 16.16 fixed point. The first three are copies
        // of luma·65536, followed by Cr→red, Cb→green, Cr→green and Cb→blue terms centred on 128.
        lookupTable = new int[1792];
        while (index < 256)
        {
            lookupTable[index] = index * 65536;
            lookupTable[index + 256] = index * 65536;
            lookupTable[index + 512] = index * 65536;
            lookupTable[index + 768] = ToFixedPoint(redFactor) * (index - 128);
            lookupTable[index + 1024] = -ToFixedPoint(blueGreenFactor) * (index - 128);
            lookupTable[index + 1280] = -ToFixedPoint(redGreenFactor) * (index - 128);
            lookupTable[index + 1536] = ToFixedPoint(blueFactor) * (index - 128);
            index++;
        }
    }

    private static int ToFixedPoint(double value)
    {
        // Positive input is rounded half up, so 1.402·65536 = 91881.47 becomes 91881.
        return (int)(value * 65536.0 + 0.5);
    }

    protected override void ConvertRows(byte[] source, int sourceOffset, int bitOffset,
        int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            // Each pixel takes 3 source bytes. Rows advance by aylt in the source and by
            // destinationStride in the destination.
            int position = sourceOffset + aylt * i;
            int target = destinationOffset + destinationStride * i;
            for (int j = 0; j < width; j++)
            {
                byte luma = source[position++];
                byte blueDifference = source[position++];
                byte redDifference = source[position++];
                // The sum is shifted because + binds tighter than >>. For example, Y=100 and
                // Cr=200 give 6553600 + 91881·72 = 13169032, which >>16 is 200 (the exact 200.94
                // floors). Negative sums stay negative and clamp to 0.
                int red = lookupTable[luma] + lookupTable[redDifference + 768] >> 16;
                if (red < 0)
                {
                    red = 0;
                }
                else if (red > 255)
                {
                    red = 255;
                }

                int green = lookupTable[luma + 256] + lookupTable[blueDifference + 1024] + lookupTable[redDifference + 1280] >> 16;
                if (green < 0)
                {
                    green = 0;
                }
                else if (green > 255)
                {
                    green = 255;
                }

                int blue = lookupTable[luma + 512] + lookupTable[blueDifference + 1536] >> 16;
                if (blue < 0)
                {
                    blue = 0;
                }
                else if (blue > 255)
                {
                    blue = 255;
                }

                destination[target++] = (byte)red;
                destination[target++] = (byte)green;
                destination[target++] = (byte)blue;
            }
        }
    }
}
