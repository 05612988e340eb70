/// <summary>
/// Builds a TrueType font from the element in fontSource, then writes ascent and descent into it.
/// GetProvider runs CreateFont and then ApplyFontMetrics. CreateFont also copies the source
/// description into the font and into its family and unique-id name records. ApplyFontMetrics takes
/// its values from ComputeMetrics, and both metric steps are virtual, so subclasses can change how
/// values are chosen or applied. LookupGlyph and ResetTables are helpers for subclasses working on
/// the built font.
/// </summary>
internal abstract class FontBuilderBase : IProviderSource
{
    protected ElementBase5 fontSource;

    public FontBuilderBase(ElementBase5 source)
    {
        fontSource = source;
    }

    public virtual FontFile2 GetProvider()
    {
        FontFile2 font = CreateFont();
        ApplyFontMetrics(font);
        return font;
    }

    protected FontFile2 CreateFont()
    {
        FontFile2 font = (FontFile2)(object)ElementBase5.Build(FontFormat2.TTF, fontSource, (FontBase)new FontOptionsTrue(true));
        // Raises the value read through eome to at least 255; a value already at 255 or above is
        // left as it is.
        if (font.__n0b73f6506d65c31e0cda82bf().flzl().eome() < 255)
        {
            font.__n0b73f6506d65c31e0cda82bf().flzl().eomf(255);
        }
        // The description is set on the font first, so the two name records below read it back
        // from the font rather than from the source.
        font.SetDescription(fontSource.GetDescription());
        font.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.FontFamily, font.GetDescription());
        font.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.UniqueFontId, font.GetDescription());
        return font;
    }

    protected virtual void ApplyFontMetrics(FontFile2 font)
    {
        double ascent, descent;
        ComputeMetrics(fontSource, out ascent, out descent);
        font.GetFormat().__nf220a668104f335a91748415(fontSource.GetFormat().__n4b4cbbf07e12d4c97fccf92d());
        font.GetFormat().__n00b74e0f215cea01efc27d99(ascent);
        font.GetFormat().__n82c32c82ad5c6f964cef8f92(descent);
        font.GetFormat().__n4fb8ee6f380a8de699e2a9f0(ascent);
        font.GetFormat().__nf3f24014b600d7edcc34f13f(descent);
        // The casts drop any fraction, and descent is stored as its absolute value while the
        // format fields above keep its sign, so 812.7 and -205.4 become 812 and 205.
        font.__n0b73f6506d65c31e0cda82bf().fmaj().cztv((ushort)ascent);
        font.__n0b73f6506d65c31e0cda82bf().fmaj().cztx((ushort)System.Math.Abs(descent));
    }

    protected virtual void ComputeMetrics(IFontDescriptor descriptor, out double ascent, out double descent)
    {
        ascent = 0d;
        descent = 0d;
        // Ascent takes the first of two candidates that is strictly positive; zero or negative
        // candidates are skipped, and if neither qualifies ascent stays 0.
        if (descriptor.GetFormat().__n6973086f4ac0dca66f358a01() > 0d)
        {
            ascent = descriptor.GetFormat().__n6973086f4ac0dca66f358a01();
        }
        else if (descriptor.GetFormat().__n54105ddb9d5676f395a75254() > 0d)
        {
            ascent = descriptor.GetFormat().__n54105ddb9d5676f395a75254();
        }
        // Descent takes the first of two candidates that is nonzero in either sign and keeps that
        // sign, so -210 is used as -210; if both are zero it stays 0.
        if (System.Math.Abs(descriptor.GetFormat().__n57b5927fdf33faaabf2e95ad()) > 0d)
        {
            descent = descriptor.GetFormat().__n57b5927fdf33faaabf2e95ad();
            return;
        }
        if (System.Math.Abs(descriptor.GetFormat().__nc43337b974e03b1c5763d1f2()) > 0d)
        {
            descent = descriptor.GetFormat().__nc43337b974e03b1c5763d1f2();
        }
    }

    protected GlyphMetrics LookupGlyph(Glyph glyph, FontFile2 font)
    {
        GlyphMetrics metrics = fontSource.AsHost().__n7fe438af5a3c804bfdec2caf(glyph);
        if (metrics == null)
        {
            return null;
        }
        // Only when all four values are exactly zero is a font-wide value passed to apnc; any
        // nonzero value leaves the metrics as the source returned them.
        if (metrics.apnb().ghew() == 0d && metrics.apnb().ghfa() == 0d && metrics.apnb().ghey() == 0d && metrics.apnb().ghfc() == 0d)
        {
            metrics.apnc(font.GetFormat().__n7203d741180fc951bdfc5b2e());
        }
        return metrics;
    }

    protected static void ResetTables(FontFile2 font)
    {
        font.__n0b73f6506d65c31e0cda82bf().flzp().goko();
        font.__n0b73f6506d65c31e0cda82bf().flzr().cgwb(65535u);
    }
}
