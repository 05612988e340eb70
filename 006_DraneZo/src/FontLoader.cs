/*
 * Resolves a font for a name, size and style, caches its measure object in the registry, and
 * records which characters of the text will need glyphs. A registered font is reused, with style
 * reduced to the effects it lacks; otherwise a new font is created from the configured resolution
 * of the name.
 */
using System.Drawing;

internal sealed class FontLoader
{
    internal static TextFont LoadFont(FontRegistry2 registry, string fontName, float size, FontStyle style, string text)
    {
        FontSubsetInfo info = registry.FindFont(fontName, style);
        if (info != null)
        {
            FontStyle simulated = FontStyle.Regular;
            if ((info.GetStyle() & FontStyle.Bold) != (style & FontStyle.Bold))
            {
                if ((style & FontStyle.Bold) != 0)
                {
                    simulated |= FontStyle.Bold;
                }
            }
            if ((info.GetStyle() & FontStyle.Italic) != (style & FontStyle.Italic) && (style & FontStyle.Italic) != 0)
            {
                simulated |= FontStyle.Italic;
            }
            if ((info.GetStyle() & FontStyle.Underline) != (style & FontStyle.Underline) && (style & FontStyle.Underline) != 0)
            {
                simulated |= FontStyle.Underline;
            }
            if ((info.GetStyle() & FontStyle.Strikeout) != (style & FontStyle.Strikeout) && (style & FontStyle.Strikeout) != 0)
            {
                simulated |= FontStyle.Strikeout;
            }
            // Only requested styles the found font lacks remain, to be simulated: asking a bold
            // font for Bold|Italic leaves Italic.
            style = simulated;
        }
        else
        {
            info = registry.CreateFont(new TextFont(size, style, FontConfiguration.GetInstance().ResolveFont(fontName, FontStyle.Regular, StringDecoder2.GetString(1580728209))), fontName);
        }

        // Measures are cached per size, style and font-info size, so equal requests share one
        // object.
        FontRegistry2.FontKey key = new FontRegistry2.FontKey(size, style, info.GetSize());
        PdfFontMeasure measure;
        if (!registry.Measures.TryGetValue(key, out measure))
        {
            measure = new PdfFontMeasure(size, style, info.GetFont(), info);
            registry.Measures[key] = measure;
        }

        // text must not be null; characters below 128 are counted in the used-glyph array, others
        // are added to the glyph map with 0 if absent.
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c < 128)
            {
                info.GetUsedGlyphs()[c]++;
            }
            else if (!info.GetCharGlyphMap().ContainsKey(c))
            {
                info.GetCharGlyphMap()[c] = 0;
            }
        }
        return measure;
    }
}
