/*
 * Builds a TrueType-based OpenTypeFont from the stored PdfElement. CreateFont wraps and names the
 * font through CreateTtfFont, then copies vertical metrics from ComputeBounds through
 * ApplyMetrics. The protected helpers look up glyph data with a bounds fallback and reset two
 * tables.
 */
using System;

internal abstract class TtfFontBuilder : IMediaSource
{
    protected PdfElement source;

    public TtfFontBuilder(PdfElement aFont)
    {
        source = aFont;
    }

    public virtual OpenTypeFont CreateFont()
    {
        OpenTypeFont hmOT = CreateTtfFont();
        ApplyMetrics(hmOT);
        return hmOT;
    }

    protected OpenTypeFont CreateTtfFont()
    {
        OpenTypeFont drt = PdfElement.Wrap(FontFormat.TrueType, source, new ToggleState4(true)) as OpenTypeFont;
        // Raises the value read by dbxj to 255 when it is lower; higher values stay.
        if (drt.GetTables().edcx().dbxj() < 255)
        {
            drt.GetTables().edcx().dbxk(255);
        }

        // The source's Author() becomes the font's author and both its FontFamily and UniqueId
        // resources.
        drt.SetAuthor(source.Author());
        drt.GetTables().edcv().SetResource(ResourceTable3.ResourceId.FontFamily, drt.Author());
        drt.GetTables().edcv().SetResource(ResourceTable3.ResourceId.UniqueId, drt.Author());
        return drt;
    }

    protected virtual void ApplyMetrics(OpenTypeFont font)
    {
        double ascent, descent;
        this.ComputeBounds(source, out ascent, out descent);
        font.FontSet().__ncefc53922e798e1e73ee6c61(source.FontSet().__n2491c46f2ae65192ad0a5db5());
        font.FontSet().__n101131527189f3320d9c2d96(ascent);
        font.FontSet().__n4a7ecdc36f12e116291ca717(descent);
        font.FontSet().__n5235d5ff107964c5591b1450(ascent);
        font.FontSet().__nf2e5602acb3f4f303ee9be6e(descent);
        // Ascent is truncated to ushort, and descent is stored as its absolute value, so -200
        // becomes 200.
        font.GetTables().eddv().fjmy((ushort)ascent);
        font.GetTables().eddv().fjna((ushort)Math.Abs(descent));
    }

    protected virtual void ComputeBounds(IDocumentNode3 node, out double ascent, out double descent)
    {
        ascent = 0.0;
        descent = 0.0;
        // Each metric takes the first font-set value and falls back to the second. Ascent accepts
        // only positive values and descent any nonzero one, and both stay 0.0 otherwise. For
        // example, 0 then 800 gives an ascent of 800.
        if (node.FontSet().__na6e30ea0d6012482827e9314() > 0)
        {
            ascent = node.FontSet().__na6e30ea0d6012482827e9314();
        }
        else if (node.FontSet().__n7c2c5e0dcc9af07cd36a59fa() > 0)
        {
            ascent = node.FontSet().__n7c2c5e0dcc9af07cd36a59fa();
        }

        if (Math.Abs(node.FontSet().__n0311219521379f23c0428b12()) > 0)
        {
            descent = node.FontSet().__n0311219521379f23c0428b12();
        }
        else if (Math.Abs(node.FontSet().__n8f2597b1149621a2e1d73bbf()) > 0)
        {
            descent = node.FontSet().__n8f2597b1149621a2e1d73bbf();
        }
    }

    protected ShapeContainer ResolveFontInfo(GlyphInfo hmRD, OpenTypeFont hmOT)
    {
        ShapeContainer itk = source.__n9fb6c0d7dbe8a663769fabd7().__nd04cf4932fefe935aafe3d7d(hmRD);
        if (itk == null)
        {
            return null;
        }

        // Bounds that are zero on all four sides are replaced with hmOT's font-level bounds.
        if (itk.GetBounds().bepc() == 0.0 && itk.GetBounds().bepg() == 0.0 && itk.GetBounds().bepe() == 0.0 && itk.GetBounds().bepi() == 0.0)
        {
            itk.SetBounds(hmOT.FontSet().__nf0595af6786964ea70a32d4c());
        }

        return itk;
    }


    protected static void ResetTables(OpenTypeFont hmOT)
    {
        hmOT.GetTables().eddb().dwgn();
        hmOT.GetTables().eddd().dryi(65535);
    }
}
