/// <summary>
/// Decodes CMYK bitmap data, with or without a fifth alpha byte per pixel, into four-byte CMYK. The
/// constructor takes the component count from the profile's color model, or 4 without a profile,
/// and converts the source background color to CMYK once. DecodeBuffer then either passes the data
/// through unchanged or blends each alpha pixel onto that background.
/// </summary>
internal sealed class CmykBitmapDecoder : ImageDecoderBase
{
    private readonly ColorProfileInfo profile;

    private readonly byte[] background;

    public CmykBitmapDecoder(ImageSource source, 
        int width, 
        int height, 
        int bitsPerComponent, 
        ColorProfileInfo profile, 
        DecodeOptions options) : 
        base(source, width, height, bitsPerComponent, profile != null ? profile.GetColorModel().GetComponentCount() : 4, options)
    {
        this.profile = profile;
        background = ConvertToCmyk(source.GetBackgroundColor());
    }

    protected override void DecodeBuffer(byte[] data, 
        int offset, 
        int length)
    {
        if (profile == null || profile.GetColorModel() == ColorModel.GetCmyk())
        {
            DecodedData = data;
        }
        else if (profile.GetColorModel() == ColorModel.GetCmykWithAlpha())
        {
            // The output is four fifths of the input, so 50 bytes (10 pixels) give 40, and integer
            // division drops a trailing partial pixel.
            DecodedData = new byte[data.Length / 5 * 4];
            BlendAlpha(data, DecodedData, background);
        }

        DecodedLength = DecodedData.Length;
    }

    private static void BlendAlpha(byte[] source, 
        byte[] target, 
        byte[] backgroundColor)
    {
        int position = 0;
        // The index + 4 bound requires all five bytes of a group, so a trailing partial group is
        // skipped.
        for (int index = 0; index + 4 < source.Length; index += 5)
        {
            byte alpha = source[index + 4];
            double weight, rest;
            byte cyan = source[index];
            byte magenta = source[index + 1];
            byte yellow = source[index + 2];
            byte black = source[index + 3];
            if (alpha == 0)
            {
                target[position++] = backgroundColor[0];
                target[position++] = backgroundColor[1];
                target[position++] = backgroundColor[2];
                target[position++] = backgroundColor[3];
                continue;
            }

            if (alpha == 255)
            {
                target[position++] = cyan;
                target[position++] = magenta;
                target[position++] = yellow;
                target[position++] = black;
                continue;
            }

            // Between the two shortcuts each channel is mixed linearly and truncated: cyan 200
            // over background 0 at alpha 128 gives 200 × 128/255 = 100.39, stored as 100.
            weight = alpha / 255d;
            rest = (255 - alpha) / 255d;
            target[position++] = (byte)(cyan * weight + backgroundColor[0] * rest);
            target[position++] = (byte)(magenta * weight + backgroundColor[1] * rest);
            target[position++] = (byte)(yellow * weight + backgroundColor[2] * rest);
            target[position++] = (byte)(black * weight + backgroundColor[3] * rest);
        }
    }

    private byte[] ConvertToCmyk(CmykColor color)
    {
        // b, c and d become cyan, magenta and yellow, each 1 minus the normalized RGB channel, and
        // e is black, their minimum.
        double b = 1d - color.GetRed() / 255d;
        double c = 1d - color.GetGreen() / 255d;
        double d = 1d - color.GetBlue() / 255d;
        double e = System.Math.Min(System.Math.Min(b, c), d);
        // When e is close to 1 the rescale below would divide by almost zero, so the colored parts
        // are zeroed. Otherwise each is rescaled by 1 − e: red (255,0,0) gives C 0, M 255, Y 255,
        // K 0.
        if (System.Math.Abs(e - 1d) < 0.001)
        {
            double f = 0d;
            d = f;
            c = f;
            b = f;
        }
        else
        {
            b = (b - e) / (1d - e);
            c = (c - e) / (1d - e);
            d = (d - e) / (1d - e);
        }

        return new byte[]
        { (byte)System.Math.Max(0d, 
        System.Math.Min(255d, 255d * b)), (byte)System.Math.Max(0d, 
        System.Math.Min(255d, 255d * c)), (byte)System.Math.Max(0d, 
        System.Math.Min(255d, 255d * d)), (byte
        )System.Math.Max(0d, System.Math.Min(255d, 255d * e)) };
    }
}
