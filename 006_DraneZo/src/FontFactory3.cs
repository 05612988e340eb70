/*
 * Static entry points for fonts, each forwarding unchanged to a FontCache4 method except
 * MeasureCharacter, which measures one character itself.
 */
using System.Drawing;

[System.Security.SecuritySafeCritical]
internal sealed class FontFactory3
{
    public static PdfElement CreateFontFace(string facename, int size, FontStyle style)
    {
        return FontCache4.GetCachedFont(facename, size, style);
    }

    public static string GetFontPath(string facename, int size)
    {
        return FontCache4.ResolveFamilyName(facename, size);
    }

    internal static BoundsRect CreateFontFamily(string facename, FontSpec spec)
    {
        return FontCache4.MeasureString(facename, spec);
    }

    /// <summary>
    /// Finds the code range for ch and loads the glyph keyed by the range's start. It returns the
    /// range end, the glyph's maximum Y and its negated minimum Y. Each is multiplied by
    /// spec.avsj().foah() and divided by the glyph's GetZOrder(). With an end of 500, a factor of
    /// 12 and a divisor of 1000, the first component is 6. A minimum Y of -200 becomes a positive
    /// 200 before scaling.
    /// </summary>
    internal static Vector32 MeasureCharacter(char ch, FontSpec spec)
    {
        CodeRange range = spec.avsj().foaa().GetGlyphs().fqqq(ch);
        ShapeContainer glyph = spec.avsi().__nd04cf4932fefe935aafe3d7d(new SymbolKey((uint)range.GetStart()));
        BoundingBox2 box = glyph.GetBounds();
        return new Vector32(range.GetEnd() * spec.avsj().foah() / glyph.GetZOrder(),
            (float)box.GetMaxY() * spec.avsj().foah() / glyph.GetZOrder(),
            -(float)box.GetMinY() * spec.avsj().foah() / glyph.GetZOrder());
    }

    public static PdfElement LoadFont(string facename)
    {
        return FontCache4.LoadFontFromResource(facename);
    }

    public static PdfElement CreateFontInstance(string facename, int size, FontStyle style)
    {
        return FontCache4.GetFont(facename, size, style);
    }

    public static string ResolveFontName(string facename, int size, FontStyle style)
    {
        return FontCache4.FindFontFile(facename, size, style);
    }

    public static string ResolveFontVariant(string facename, FontStyle style, float size)
    {
        return FontCache4.GetFontFileName(facename, style, size);
    }

    public static ItemSettings LoadFontFile(string facename)
    {
        return FontCache4.LoadFontData(facename);
    }
}
