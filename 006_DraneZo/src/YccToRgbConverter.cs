/// <summary>
/// Converts rows of three-byte pixels into 15-bit RGB, written as two bytes per pixel. Each input
/// pixel is one unscaled byte followed by two bytes centred on 128. The constructor sets the
/// weights and builds a fixed-point lookup table once. ConvertPixels then needs only table reads,
/// additions and a 16-bit shift per channel before clamping and packing.
/// </summary>
internal sealed class YccToRgbConverter : ColorConverterBase
{
    public YccToRgbConverter()
        : base()
    {
        base.redWeight = 0.299;
        base.greenWeight = 0.587;
        base.blueWeight = 0.114;
        this.BuildLookupTable();
    }

    private void BuildLookupTable()
    {
        var num = 2.0 - 2.0 * base.redWeight;
        var num2 = base.blueWeight * (2.0 - 2.0 * base.blueWeight) / base.greenWeight;
        var num3 = base.redWeight * (2.0 - 2.0 * base.redWeight) / base.greenWeight;
        var num4 = 2.0 - 2.0 * base.blueWeight;
        // The table holds seven 256-entry slices. The first three are copies of the first byte ×
        // 65536. The other four hold 1.402, about −0.344, about −0.714 and 1.772 (derived from the
        // weights) times (value − 128) in fixed point; ToFixedPoint(1.402) is 91881.
        lookupTable = new int[1792];
        for (int i = 0; i < 256; i++)
        {
            lookupTable[i] = 65536 * i;
            lookupTable[i + 256] = 65536 * i;
            lookupTable[i + 512] = 65536 * i;
            lookupTable[i + 768] = YccToRgbConverter.ToFixedPoint(num) * (i - 128);
            lookupTable[i + 1024] = -YccToRgbConverter.ToFixedPoint(num2) * (i - 128);
            lookupTable[i + 1280] = -YccToRgbConverter.ToFixedPoint(num3) * (i - 128);
            lookupTable[i + 1536] = YccToRgbConverter.ToFixedPoint(num4) * (i - 128);
        }
    }

    private static int ToFixedPoint(double a)
    {
        return (int)(a * 65536.0 + 0.5);
    }

    protected override void ConvertPixels(byte[] array, int off, int length, int w, int h, byte[] data, int index, int scanlineStride)
    {
        var num = 0;
        while (num < h)
        {
            int inputOffset = off + this.esqg * num;
            int dataOffset = num * scanlineStride + index;
            for (int j = 0; j < w; j++)
            {
                int position = j * 3 + inputOffset;

                byte b = array[position++];
                byte b2 = array[position++];
                byte b3 = array[position++];

                // The shift applies to the whole sum because + binds tighter than >>. With a first
                // byte of 128 and a third byte of 255, red is (8388608 + 91881 × 127) >> 16 = 306,
                // which is clamped to 255 below.
                int num4 = lookupTable[b] + lookupTable[b3 + 768] >> 16;
                int num5 = lookupTable[b + 256] + lookupTable[b2 + 1024] + lookupTable[b3 + 1280] >> 16;
                int num6 = lookupTable[b + 512] + lookupTable[b2 + 1536] >> 16;
                if (num4 < 0)
                {
                    num4 = 0;
                }
                else if (num4 > 255)
                {
                    num4 = 255;
                }
                if (num5 < 0)
                {
                    num5 = 0;
                }
                else if (num5 > 255)
                {
                    num5 = 255;
                }
                if (num6 < 0)
                {
                    num6 = 0;
                }
                else if (num6 > 255)
                {
                    num6 = 255;
                }
                // Divides each 0–255 channel by 255/31 and rounds, so 255 becomes 31 and 128
                // becomes 16. Blue goes in bits 0–4, green in bits 5–9 and red in bits 10–14.
                int num7 = 31 & (int)(num6 / 8.225806451612904 + 0.5) | ((31 & (int)(num5 / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)(num4 / 8.225806451612904 + 0.5)) << 10);

                // Low byte first: pure red packs to 0x7C00 and is written as 0x00, then 0x7C.
                data[dataOffset++] = (byte)(num7 & 255);
                data[dataOffset++] = (byte)((num7 & 65280) >> 8);
            }
            num++;
        }
    }
}
