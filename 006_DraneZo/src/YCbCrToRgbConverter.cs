internal sealed partial class YCbCrToRgbConverter : ColorConverterBase2
{
    public YCbCrToRgbConverter()
    {
        // These are the BT.601 luma weights. BuildTable derives every factor from them, so it must
        // run after they are set.
        this.redWeight = 0.299;
        this.greenWeight = 0.587;
        this.blueWeight = 0.114;
        this.BuildTable();
    }

    private void BuildTable()
    {
        double redFactor = 2.0 - 2.0 * this.redWeight;
        double greenFromBlue = this.blueWeight * (2.0 - 2.0 * this.blueWeight) / this.greenWeight;
        double greenFromRed = this.redWeight * (2.0 - 2.0 * this.redWeight) / this.greenWeight;
        double blueFactor = 2.0 - 2.0 * this.blueWeight;
        // The table holds seven blocks of 256 entries in 16.16 fixed point, indexed by byte value.
        // First come three identical luma blocks (i × 65536), then Cr to red, Cb to green, Cr to
        // green and Cb to blue, each offset by 128 so byte 128 contributes zero. With these
        // weights the factors are 1.402, -0.344, -0.714 and 1.772; for example, Cr to red stores
        // 91881 × (i - 128).
        this.conversionTable = new int[1792];
        for (int i = 0; i < 256; i++)
        {
            this.conversionTable[i] = 65536 * i;
            this.conversionTable[i + 256] = 65536 * i;
            this.conversionTable[i + 512] = 65536 * i;
            this.conversionTable[i + 768] = YCbCrToRgbConverter.ToFixed(redFactor) * (i - 128);
            this.conversionTable[i + 1024] = -YCbCrToRgbConverter.ToFixed(greenFromBlue) * (i - 128);
            this.conversionTable[i + 1280] = -YCbCrToRgbConverter.ToFixed(greenFromRed) * (i - 128);
            this.conversionTable[i + 1536] = YCbCrToRgbConverter.ToFixed(blueFactor) * (i - 128);
        }
    }

    private static int ToFixed(double value)
    {
        // Rounds a non-negative value to the nearest 1/65536; for example, 1.402 gives 91881.
        return (int)(value * 65536.0 + 0.5);
    }

    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int row = 0;
        while (row < height)
        {
            int sourceIndex = sourceOffset + this.sourceStride * row;
            int targetIndex = targetOffset + targetStride * row;
            int i = 0;
            while (i < width)
            {
                byte luma = source[sourceIndex++];
                byte cb = source[sourceIndex++];
                byte cr = source[sourceIndex++];
                // Each sum is shifted right by 16 to drop the fraction and can fall outside 0 to
                // 255, so every channel is clamped. For example, Y 128, Cb 128 and Cr 255 give red
                // 20057495 >> 16 = 306, clamped to 255. When Cb and Cr are both 128, all three
                // channels equal Y.
                int red = (this.conversionTable[luma] + this.conversionTable[cr + 768]) >> 16;
                int green = (this.conversionTable[luma + 256] + this.conversionTable[cb + 1024] + this.conversionTable[cr + 1280]) >> 16;
                int blue = (this.conversionTable[luma + 512] + this.conversionTable[cb + 1536]) >> 16;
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

                // Three bytes per pixel come in and three go out, written red, green, blue.
                target[targetIndex++] = (byte)red;
                target[targetIndex++] = (byte)green;
                target[targetIndex++] = (byte)blue;
                i++;
            }
            row++;
        }
    }
}
