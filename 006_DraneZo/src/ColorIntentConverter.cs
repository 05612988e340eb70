using System.IO;
using System.Reflection;

/// <summary>
/// Maps rendering-intent names to ColorIntent and back, and loads the embedded profile for a given
/// intent.
/// </summary>
internal sealed class ColorIntentConverter
{
    public static ColorTransform5 LoadProfile(string intentName)
    {
        return LoadProfile(ParseIntent(intentName));
    }

    public static ColorTransform5 LoadProfile(ColorIntent intent)
    {
        // Every intent uses the same embedded profile; only the intent passed to the transform
        // differs.
        ColorTransform5 transform = new ColorTransform5(false, intent);
        Stream profile = EmbeddedResourceLoader.OpenEmbeddedResource(StringDecoder2.GetString(1581235792), StringDecoder2.GetString(1580209977), Assembly.GetExecutingAssembly());
        transform.LoadProfile(profile);
        return transform;
    }

    public static ColorIntent ParseIntent(string text)
    {
        // Matching is exact and case-sensitive; a null text throws.
        if (text.Equals(StringDecoder2.GetString(1580222255)))
        {
            return ColorIntent.Perceptual;
        }
        if (text.Equals(StringDecoder2.GetString(1580222403)))
        {
            return ColorIntent.RelativeColorimetric;
        }
        if (text.Equals(StringDecoder2.GetString(1580222339)))
        {
            return ColorIntent.Saturation;
        }
        if (text.Equals(StringDecoder2.GetString(1580222391)))
        {
            return ColorIntent.AbsoluteColorimetric;
        }
        // Unknown names give Undefined rather than an error.
        return ColorIntent.Undefined;
    }

    public static string FormatIntent(ColorIntent intent)
    {
        switch (intent)
        {
            case ColorIntent.Perceptual:
                return StringDecoder2.GetString(1580222255);
            case ColorIntent.RelativeColorimetric:
                return StringDecoder2.GetString(1580222403);
            case ColorIntent.Saturation:
                return StringDecoder2.GetString(1580222339);
            case ColorIntent.AbsoluteColorimetric:
                return StringDecoder2.GetString(1580222391);
            default:
                // Undefined and any other value share one fallback name, which ParseIntent does
                // not recognize.
                return StringDecoder2.GetString(1580222071);
        }
    }
}
