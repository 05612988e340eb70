/*
 * Converts between Aspose.Slides SlideOrientation values and their resolved text names, falling
 * back to Landscape in both directions for anything it does not recognise.
 */
using Aspose.Slides;

internal static class SlideOrientationConverter
{
    internal static string ToText(SlideOrientation orientation)
    {
        switch (orientation)
        {
            case SlideOrientation.Landscape:
                return StringResolver.Resolve(-1069182431);
            case SlideOrientation.Portrait:
                return StringResolver.Resolve(-1069182415);
            default:
                // Any orientation other than Portrait yields the Landscape text.
                return StringResolver.Resolve(-1069182431);
        }
    }

    internal static SlideOrientation Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return SlideOrientation.Landscape;
        }

        // Both sides are lowercased with the invariant culture, so case does not matter; null,
        // empty or unmatched text gives Landscape.
        if (string.Equals(text.ToLowerInvariant(), StringResolver.Resolve(-1069182431).ToLowerInvariant()))
        {
            return SlideOrientation.Landscape;
        }

        if (string.Equals(text.ToLowerInvariant(), StringResolver.Resolve(-1069182415).ToLowerInvariant()))
        {
            return SlideOrientation.Portrait;
        }

        return SlideOrientation.Landscape;
    }
}
