/*
 * Compares a glyph's stored width in a font with a measured width and, where they differ and
 * link.Extra is enabled, writes the measured width back into the font. Measure also reports each
 * mismatch through link.Destination before deciding, while MeasureEdge corrects without reporting.
 * Both convert the font's width to user units for the comparison and convert the new width back to
 * font units for storage.
 */
using System;

internal sealed class ColumnResizeCommand : IMeasureProvider
{
    private readonly PathLink link;

    private readonly FontFile2 font;

    private readonly string label;

    public ColumnResizeCommand(PathLink link, FontFile2 font, string label)
    {
        this.link = link;
        this.font = font;
        this.label = label;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReady()
    {
        return true;
    }

    public CheckResult Measure(Glyph glyph, double width)
    {
        Version2 code = glyph as Version2;
        // Only Version2 glyphs carry the code used to look up the width. Any other glyph,
        // including null, throws with the owner document's name.
        if (code == null)
        {
            throw new Exception(string.Format(StringTable5.Lookup(-844114230), link.Owner.GetDocument().GetName()));
        }

        double expected = FontMath.ToUserUnits(FontMath.GetWidth(font, (int)code.GetValue()), font);
        if (FontMath.AreEqual(width, expected))
        {
            return CheckResult.Unchanged;
        }

        // The report is made even when correction is disabled, so a Failed result from Measure has
        // always been reported first.
        link.Destination.Report(StringTable5.Lookup(-844762103), label, link.Owner.GetDocument().GetId(), link.Index, string.Format(StringTable5.Lookup(-844114428), link.Owner.GetDocument().GetTitle()), true);
        if (!link.Extra.IsEnabled())
        {
            return CheckResult.Failed;
        }

        PageInfoFactory.SetWidth(font, (int)code.GetValue(), FontMath.ToFontUnits(width, font));
        return CheckResult.Fixed;
    }

    public CheckResult MeasureEdge(Glyph glyph, double width)
    {
        Version2 code = glyph as Version2;
        if (code == null)
        {
            throw new Exception(string.Format(StringTable5.Lookup(-844114230), link.Owner.GetDocument().GetName()));
        }

        double expected = FontMath.ToUserUnits(FontMath.GetWidth(font, (int)code.GetValue()), font);
        if (FontMath.AreEqual(width, expected))
        {
            return CheckResult.Unchanged;
        }

        if (!link.Extra.IsEnabled())
        {
            return CheckResult.Failed;
        }

        PageInfoFactory.SetWidth(font, (int)code.GetValue(), FontMath.ToFontUnits(width, font));
        return CheckResult.Fixed;
    }
}
