/*
 * Returns a GlyphReplacer only when the font host is a PdfFontWrapper whose text layout is a
 * TextFontHandler, and returns null in every other case.
 */
using System;

internal static class DecoratorFactory
{
    public static IPipelineStep CreateDecorator(IFontHost fontHost, OpenTypeFont font)
    {
        try
        {
            if (fontHost is PdfFontWrapper)
            {
                if (!(fontHost.GetTextLayout() is TextFontHandler))
                {
                    return null;
                }
                return new GlyphReplacer(fontHost as PdfFontWrapper, font);
            }
        }
        catch (Exception)
        {
            // An exception from the layout lookup or the GlyphReplacer constructor also yields
            // null rather than propagating.
            return null;
        }

        return null;
    }
}
