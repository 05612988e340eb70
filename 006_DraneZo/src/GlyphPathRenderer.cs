/*
 * Base for writers that turn a font's glyphs into paths and a 256-entry width table. Setup stores
 * the font and clears cached widths. It hands the widths to the subclass unless the extra data's
 * clqb() is true. Then, for most subclasses, it calls BeginGlyphs, AddGlyph for each named code
 * plus a fallback glyph, EndGlyphs, and finally FinishGlyphs. Any exception thrown during that
 * sequence is swallowed, so later steps may be left unrun.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

internal abstract class GlyphPathRenderer : TextLayoutBase
{
    protected double[] Widths;

    protected FontInstance Metrics;

    /// <summary>
    /// The culture name comes from the string table; its number format is what FormatNumber uses.
    /// </summary>
    private static readonly NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).NumberFormat;

    protected internal abstract void AddGlyph(string name, GraphicsPath path, GlyphInfo info);

    protected internal abstract void SetWidths(double[] widths);

    protected internal abstract void FinishGlyphs();

    protected internal virtual void BeginGlyphs()
    {
    }

    protected internal virtual void EndGlyphs()
    {
    }

    protected internal virtual double[] GetWidths()
    {
        // Widths are built once and cached. Setup sets them back to null so that a new font gets a
        // fresh table.
        if (Widths == null)
        {
            Widths = new double[256];
            // Glyph widths are multiplied by biio()/crxp(). For a TextProcessor whose crxp()
            // exceeds 2048, the factor is forced to 1 and raw widths are kept.
            double num = Metrics.__nfdba9b1932336ea9e0d8addd().biio() / Metrics.__nfdba9b1932336ea9e0d8addd().biih().crxp();
            if (Metrics.__nfdba9b1932336ea9e0d8addd().biih().crxp() > 2048 && this is TextProcessor)
            {
                num = 1.0;
            }

            for (int i = 0; i < Widths.Length; i++)
            {
                GlyphInfo glyphInfo = Metrics.__nfdba9b1932336ea9e0d8addd().biih().crxl()[GetChar(i)];
                // Codes with no glyph info or no name get the default width from
                // __n32e1acde16e7523fb500661b().
                if (glyphInfo == null || __ncbd17ed701ccf766fdfe4da7(i) == null)
                {
                    Widths[i] = __n32e1acde16e7523fb500661b();
                }
                else
                {
                    Widths[i] = glyphInfo.hbjt() * num;
                }
            }
        }

        return Widths;
    }

    protected internal virtual double GetWidth(int index)
    {
        return GetWidths()[index];
    }

    protected internal virtual GraphicsPath GetGlyphPath(FontInstance font, int index)
    {
        GraphicsPath graphicsPath = font.GetCharacterPath(GetChar(index), 0f, 0f);
        // The matrix (num, 0, 0, -num) scales uniformly and flips the y axis. num is biio()
        // divided by the negated vertical scale of the font's transform.
        float num = Metrics.__nfdba9b1932336ea9e0d8addd().biio() / (float)(-Metrics.TransformMatrix().Elements[3]);
        Matrix matrix = new Matrix(num, 0f, 0f, -num, 0f, 0f);
        graphicsPath.Transform(matrix);
        return graphicsPath;
    }

    protected internal virtual GlyphInfo GetGlyphInfo(int index)
    {
        return Metrics.__nfdba9b1932336ea9e0d8addd().biih().crxl()[GetChar(index)];
    }

    public override void Setup(FontInstance font, IValueFormatter formatter, string name)
    {
        Widths = null;
        Metrics = font;
        base.Setup(Metrics, formatter, name);
        if (__nfdba9b1932336ea9e0d8addd().GetExtraData() == null || !__nfdba9b1932336ea9e0d8addd().GetExtraData().clqb())
        {
            SetWidths(GetWidths());
        }

        try
        {
            // These three subclasses skip glyph emission but still reach FinishGlyphs.
            if (!(this is FontResourceWriter) && !(this is SvgProcessor) && !(this is FontSubsetWriter))
            {
                BeginGlyphs();
                for (int i = 0; i < 256; i++)
                {
                    // Codes already carrying the fallback name are skipped here, because that
                    // glyph is added once after the loop with its own path and null info.
                    if (__ncbd17ed701ccf766fdfe4da7(i) != null && !__ncbd17ed701ccf766fdfe4da7(i).Equals(StringTable5.Lookup(-844715107)))
                    {
                        AddGlyph(__ncbd17ed701ccf766fdfe4da7(i), GetGlyphPath(font, i), GetGlyphInfo(i));
                    }
                }

                AddGlyph(StringTable5.Lookup(-844715107), CreateMissingGlyphPath(), null);
                EndGlyphs();
            }

            FinishGlyphs();
        }
        catch (Exception)
        {
        }
    }

    private GraphicsPath CreateMissingGlyphPath()
    {
        GraphicsPath graphicsPath = new GraphicsPath(FillMode.Winding);
        // The fallback outline is a 1000-unit square with a second square inset by 50 on each
        // side.
        graphicsPath.AddRectangle(new RectangleF(0f, 0f, 1000f, 1000f));
        graphicsPath.AddRectangle(new RectangleF(50f, 50f, 900f, 900f));
        return graphicsPath;
    }

    protected internal static string FormatNumber(double value)
    {
        return value.ToString(StringTable5.Lookup(-845040315), numberFormat);
    }
}
