/*
 * Describes itself as three-component DeviceRGB with an sRGB profile. Its overrides copy three
 * components unchanged. The static ConvertPixel methods reduce a pixel to one gray value,
 * weighting components 0, 1 and 2 by 0.3, 0.59 and 0.11. ApplyTransform hands values to the
 * PixelTransform built from the two streams.
 */
using System.IO;

internal sealed class GrayscaleConverter : PixelConverterBase
{
    private readonly PixelTransform transform;

    public GrayscaleConverter(Stream source, Stream profile)
    {
        transform = new PixelTransform(source, profile);
    }

    public override void __nc84bf4ad8eed0d2ed1d00add(double[] input, double[] output)
    {
        output[2] = input[2];
        output[1] = input[1];
        output[0] = input[0];
    }

    public override void __nc84bf4ad8eed0d2ed1d00add(ushort[] input, byte[] output)
    {
        // Each ushort is narrowed to a byte; in the default unchecked context only its low 8 bits
        // survive, so 300 becomes 44.
        output[2] = (byte)input[2];
        output[1] = (byte)input[1];
        output[0] = (byte)input[0];
    }

    public static void ConvertPixel(double[] input, double[] output)
    {
        // Results outside [0, 1] are clamped, so (2, 0, 0) gives 0.6 and (4, 4, 4) gives 1.0.
        double gray = 0.11 * input[2] + 0.3 * input[0] + 0.59 * input[1];
        if (gray < 0.0)
        {
            gray = 0.0;
        }
        else if (gray > 1.0)
        {
            gray = 1.0;
        }
        output[0] = gray;
    }

    public static void ConvertPixel(ushort[] input, byte[] output)
    {
        // Inputs are not scaled before clamping; for example, (200, 100, 50) gives 60 + 59 + 5.5 =
        // 124.5, stored as 124 after truncation.
        double gray = 0.11 * input[2] + 0.3 * input[0] + 0.59 * input[1];
        if (gray < 0.0)
        {
            gray = 0.0;
        }
        if (gray > 255.0)
        {
            gray = 255.0;
        }
        output[0] = (byte)gray;
    }

    public void ApplyTransform(double[] input, double[] output)
    {
        transform.embr(input, output);
    }

    [System.Runtime.CompilerServices.SpecialName]
   public override IChildContainer CreateColorProfile()
    {
        return new SrgbProfile();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ImageFormat2 GetImageFormat()
    {
        return ImageFormat2.Rgb;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind GetColorSpace()
    {
        return ColorSpaceKind.DeviceRGB;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetComponentCount()
    {
        return 3;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PdfObject GetColorLookup()
    {
        return __n084e06e13bd680811d27873c();
    }

    /// <summary>
    /// Base validation must pass first; then every value must lie in [0, 1], and an empty array
    /// passes whenever the base check does.
    /// </summary>
    protected override bool IsValidRange(double[] values)
    {
        if (!base.IsValidRange(values))
        {
            return false;
        }
        foreach (double value in values)
        {
            if (value < 0.0 || value > 1.0)
            {
                return false;
            }
        }
        return true;
    }
}
