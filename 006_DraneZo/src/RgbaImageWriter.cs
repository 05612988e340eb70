/*
 * Converts color values into one reused three-byte buffer and writes four-byte pixels into a 32bpp
 * ARGB row. Double input goes through colorModel unless fluc is set, in which case it is scaled
 * directly; ushort input always goes through colorModel. The alpha byte is the pixel's alpha
 * scaled by minValue, which the float setter sets.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;

internal sealed class RgbaImageWriter : BitmapRowDecoder, AlphaRenderer
{
    public RgbaImageWriter(ImageBase image, int width, int height, int bitsPerComponent, IReaderSource source,
        IMatrixSource2 matrix, IReaderWriter readerWriter, double horizontalScale, double verticalScale) : base(image,
        width, height, bitsPerComponent, PixelFormat.Format32bppArgb, source, matrix, readerWriter, horizontalScale,
        verticalScale)
    {
        pixelBuffer = new byte[3];
    }

    protected override byte[] ConvertToBytes(double[] values)
    {
        if (!fluc)
        {
            colorModel.__n5b4a42aac3d8244cbdb30f87(values, colorSamples);
            // The cast truncates, so a sample of 0.5 becomes 127.
            pixelBuffer[2] = (byte)(colorSamples[2] * 255.0);
            pixelBuffer[1] = (byte)(colorSamples[1] * 255.0);
            pixelBuffer[0] = (byte)(colorSamples[0] * 255.0);
        }
        else
        {
            pixelBuffer[2] = (byte)(values[2] * 255.0);
            pixelBuffer[1] = (byte)(values[1] * 255.0);
            pixelBuffer[0] = (byte)(values[0] * 255.0);
        }

        // The same array is returned by every call, so it must be read before the next conversion.
        return pixelBuffer;
    }

    protected override byte[] ConvertToBytes(ushort[] values)
    {
        colorModel.__n5b4a42aac3d8244cbdb30f87(values, pixelBuffer);
        return pixelBuffer;
    }

    protected override void WritePixel(int index, byte alpha, byte[] color, byte[] row)
    {
        int position = index * 4;
        byte red = color[2];
        byte green = color[1];
        byte blue = color[0];
        if (red != 255 || (green != 255 || blue != 255))
        {
            offset++;
        }

        row[position] = red;
        row[position + 1] = green;
        row[position + 2] = blue;
        // Integer math: alpha 200 with minValue 128 gives 200 × 128 / 255 = 100.
        row[position + 3] = (byte)((alpha * minValue) / 255);
    }

    [SpecialName]
    public void __na06e0b86cecea422c221be3a(float value)
    {
        isLocked = true;
        // minValue comes from value × 255 passed through dzgr, and isLocked is set at the same
        // time.
        minValue = (byte)CharTests.dzgr((int)(value * 255f));
    }
}
