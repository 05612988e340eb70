/*
 * Converts RGB triples to one gray value. It weights the components at indexes 0, 1 and 2 by 0.3,
 * 0.59 and 0.11, then clamps the result to 0..1 for doubles or 0..255 for bytes. The Decode
 * overloads return the input array as it is. Transform passes both arrays to a MetricsSource that
 * the constructor builds from the given streams. The other overrides report fixed color-space
 * values, and IsValidInput adds a 0..1 range check after the base check.
 */
using System.IO;

internal sealed class GrayscaleConverter : ColorConverterBase
{
    private readonly MetricsSource _decoderStream;

    public GrayscaleConverter(Stream input, Stream output)
    {
        _decoderStream = new MetricsSource(input, output);
    }
    
    /// <summary>
    /// Every Decode overload returns the same input array reference and never writes output or
    /// reads size.
    /// </summary>
    public override double[] Decode(double[] input, double[] output)
    {
        var res = input;
        return res;
    }

    public override byte[] Decode(byte[] input, byte[] output)
    {
        var res = input;
        return res;
    }

    public override double[] Decode(double[] input, double[] output, int size)
    {
        var res = input;
        return res;
    }

    public override byte[] Decode(byte[] input, byte[] output, int size)
    {
        var res = input;
        return res;
    }

    public static void ToGray(double[] input, double[] output)
    {
        // For input {1.0, 0.5, 0.0}, Y = 0.3 + 0.295 + 0 = 0.595, which is already inside 0..1.
        var Y = (0.11 * input[2] + 0.3 * input[0] + 0.59 * input[1]);
        if (Y < 0.0)
            Y = 0.0;
        else if (Y > 1.0)
            Y = 1.0;
        output[0] = Y;
    }

    public static void ToGrayRange(double[] input, double[] output, int size)
    {
        for (var i = 0; i < size; i++)
        {
            // Pixels are packed as consecutive triples, so input needs 3 * size entries and output
            // needs size.
            var j = i * 3;
            var Y = (0.11 * input[j + 2] + 0.3 * input[j] + 0.59 * input[j + 1]);
            if (Y < 0.0)
                Y = 0.0;
            else if (Y > 1.0)
                Y = 1.0;
            output[i] = Y;
        }
    }

    public static void ToGray(byte[] input, byte[] output)
    {
        var Y = (0.11 * input[2] + 0.3 * input[0] + 0.59 * input[1]);
        if (Y < 0.0)
            Y = 0.0;
        if (Y > 255)
            Y = 255;
        // The cast drops any fractional part rather than rounding it.
        output[0] = (byte)Y;
    }

    public void Transform(double[] input, double[] output)
    {
        _decoderStream.AddPoints(input, output);
    }

    public override ColorSpaceKind2 GetHeader()
    {
        return ColorSpaceKind2.Rgb;
    }

    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.DeviceRGB;
    }

    public override int GetBitsPerComponent()
    {
        return 3;
    }

    public override IDataSource2 GetDecodeParms()
    {
        return new RgbColor3();
    }

    public override IStreamObject GetResources()
    {
        INamedValue res = GetColorSpace();
        return res;
    }

    protected override bool IsValidInput(double[] x)
    {
        // The base check runs first, so a rejection there skips the range scan; an empty array
        // passes the scan.
        if (!base.IsValidInput(x))
        {
            return false;
        }

        foreach (var t in x)
        {
            if (t is < 0.0 or > 1.0)
            {
                return false;
            }
        }

        return true;
    }
}
