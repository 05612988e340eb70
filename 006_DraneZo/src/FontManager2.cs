/*
 * Picks, rebuilds and installs fonts for a host rendering context. The static constructor indexes
 * the installed font families by name. When auto-sizing is off, it also records each family's
 * space-width-to-size ratio, and FindFontNearSize and PrepareFont later search that table.
 * Instance setters read the current font through GetCurrentFont, build a replacement with
 * CreateFont, and hand it back through SetCurrentFont. The builtIn flag passes straight to the
 * host to choose which font slot is used. CreateFont and ResolveFamilyName report name
 * substitutions through the host, and several setters leave fonts loaded from font files
 * unchanged.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Aspose.Pcl.Font;

internal class FontManager2 : ITextStyle
{
    /// <summary>
    /// Static field initializers run before the static constructor body, so the constructor sees
    /// true here and leaves SizeSortedFonts empty. Setting this to false later does not fill that
    /// table, although SetColor then goes through PrepareFont, which searches it.
    /// </summary>
    public static bool UseAutoSize = true;
    /// <summary>
    /// Keyed by family.GetName(0); when two families share a name, the first one enumerated is
    /// kept.
    /// </summary>
    protected static readonly Dictionary<string, FontFamily> FamilyByName = new Dictionary<string, FontFamily>();
    /// <summary>
    /// Keyed by space width divided by size and sorted in ascending order, so FindFontNearSize can
    /// stop at the first ratio not below the request; only one font is kept for each ratio.
    /// </summary>
    protected static readonly SortedList<float, FontMetrics> SizeSortedFonts = new SortedList<float, FontMetrics>();
    /// <summary>
    /// These four fields keep their default values unless the static constructor finds a family
    /// name containing one of the two lookup strings tested there; FindFontNearSize checks them
    /// before the sorted table.
    /// </summary>
    public static float FirstSpecialRatio;
    internal static FontMetrics FirstSpecialFont;
    public static float SecondSpecialRatio;
    internal static FontMetrics SecondSpecialFont;
    /// <summary>
    /// Half-width of the match window: for a requested ratio of 0.25, a special ratio matches when
    /// it lies between 0.24 and 0.26.
    /// </summary>
    public static float RatioTolerance = 0.01f;
    private static FontData2 defaultFontData;

    /// <summary>
    /// Every read and write of the current font, and every substitution report, goes through this
    /// context.
    /// </summary>
    internal RenderContext2 Host;

    /// <summary>
    /// Runs once, before the class's first use, so every instance shares the tables it fills.
    /// </summary>
    static FontManager2()
    {
        FontMetrics font;
        float normalStretch;
        var fontFamilies = FontFamily.Families;
        foreach (var family in fontFamilies)
        {
            if (!FamilyByName.ContainsKey(family.GetName(0)))
            {
                FamilyByName.Add(family.GetName(0), family);
                if (!UseAutoSize)
                {
                    // A probe font is created at the default size only so that its space-width
                    // ratio can be measured.
                    font = new FontMetrics((FontFactory.GetDefault().CreateFont(family.GetName(0), (float)FontDefaults.cljy, FontDefaults.cljx)));
                    // For example, a space width of 3 at size 12 gives a ratio of 0.25.
                    normalStretch = font.GetSpaceWidth() / font.GetSize();
                    // Families whose names contain any of these three lookup strings are left out
                    // of the ratio table and can't become special fonts.
                    if (family.GetName(0).IndexOf(StringTable5.Lookup(-844727656)) == -1 && family.GetName(0).IndexOf(StringTable5.Lookup(-844769608)) == -1 && family.GetName(0).IndexOf(StringTable5.Lookup(-844769609)) == -1)
                    {
                        // A later family with the same ratio as an earlier one is not added to the
                        // table.
                        if (!SizeSortedFonts.ContainsKey(normalStretch))
                        {
                            SizeSortedFonts.Add(normalStretch, font);
                        }
                        // Because of the else-if, a font whose name matches both strings sets only
                        // the first pair; a later matching family overwrites an earlier one.
                        if (font.GetFontName().IndexOf(StringTable5.Lookup(-844769507)) != -1)
                        {
                            FirstSpecialRatio = normalStretch;
                            FirstSpecialFont = font;
                        }
                        else if (font.GetFontName().IndexOf(StringTable5.Lookup(-844735122)) != -1)
                        {
                            SecondSpecialRatio = normalStretch;
                            SecondSpecialFont = font;
                        }
                    }
                }
            }
        }
    }

    public FontManager2(RenderContext2 host)
    {
        Host = host;
    }

    /// <summary>
    /// Set bold state of the font to the current graphics state.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetBold(bool bold)
    {
        // The host check picks which pair of Host accessors supplies the old font and receives the
        // new one; apart from that, both branches take the same steps.
        if (Host.__nfe5fcd0d05b9ca25beef55e9())
        {
            // Work is done only when the synthetic flag differs from the request, so repeating the
            // same value changes nothing.
            if (Host.__n9eab1d15eb2e06d3b795d119().IsSynthetic() != bold)
            {
                var oldFont = Host.__n9eab1d15eb2e06d3b795d119();
                FontMetrics newFont = null;
                // Fonts from font files get a replacement produced by the FontMetrics method
                // rather than one rebuilt by name.
                if (oldFont.IsFromFontFile())
                {
                    newFont = oldFont.__n3a71f41ae2317cdee5dc9b28();
                }
                else
                {
                    // Rebuilt with the same name, size and source style; the italic flag is copied
                    // over separately.
                    newFont = new FontMetrics(CreateFont(oldFont.GetFontName(), oldFont.GetSize(), oldFont.GetSource().Style()));
                    newFont.SetItalic(Host.__n9eab1d15eb2e06d3b795d119().IsItalic());
                }

                // Bold is expressed through the synthetic flag rather than through the FontStyle
                // used to create the font.
                newFont.SetSynthetic(bold);
                Host.__n887afafa31e9203d38a61e66(newFont);
            }
        }
        else
        {

            if (Host.__nf17e93046d82b4349dba1e7c().IsSynthetic() != bold)
            {
                var oldFont = Host.__nf17e93046d82b4349dba1e7c();
                FontMetrics newFont = null;
                if (oldFont.IsFromFontFile())
                {
                    newFont = oldFont.__n3a71f41ae2317cdee5dc9b28();
                }
                else
                {
                    newFont = new FontMetrics(CreateFont(oldFont.GetFontName(), oldFont.GetSize(), oldFont.GetSource().Style()));
                    newFont.SetItalic(oldFont.IsItalic());
                }
                newFont.SetSynthetic(bold);
                Host.__n4b4376eda614bf43bd7b136a(newFont);
            }
        }
    }

    public virtual void SetFont(string name, bool bold, bool italic, float size, bool alternate, bool builtIn)
    {

        FontMetrics font = null;
        int pcl_font_number;
        // A name that parses as an integer, such as "3", is first looked up through the host; if
        // that lookup returns null, the code falls through to the name-based path.
        var isNumber = int.TryParse(name, out pcl_font_number);
        if (isNumber)
        {
            font = Host.__n44a1b102c91f815ae024bc8d().__nff26e82d1e9c479eb5d387a3(name, bold, italic, size, alternate);
        }
        if (font == null)
        {
            // Bits are italic = 2 and bold = 1, so bold italic gives 3.
            int style = ComputeStyle(bold, italic);
            name = ResolveFamilyName(name, false, alternate);
            // A negative size means "keep the current size of the selected slot".
            if (size < 0)
            {
                size = this.GetCurrentFont(builtIn).GetSize();
            }

            font = new FontMetrics(CreateFont(name, size, ((FontStyle)style)));
        }

        SetCurrentFont(font, builtIn);
    }

    public virtual void SetTypeface(string name, bool builtIn)
    {

        FontMetrics font = GetCurrentFont(builtIn);
        // The fallback family is chosen from the current font's italic flag. Resolution runs
        // before the file-font early return, so a substitution report can be sent even when the
        // font is left unchanged.
        name = ResolveFamilyName(name, false, font.IsItalic());
        if (font.IsFromFontFile())
        {
            return;
        }

        SetCurrentFont(new FontMetrics(CreateFont(name, font.GetSize(), font.GetSource().Style())), builtIn);
    }

    public virtual void SetBorder(bool italic, bool bold, float size, bool builtIn)
    {

        // This rebuilds the current font with the given size and bold/italic bits; the bits are
        // cast straight to FontStyle instead of going through ToFontStyle.
        int m = ComputeStyle(bold, italic);
        FontMetrics font = GetCurrentFont(builtIn);
        if (font.IsFromFontFile())
        {
            return;
        }

        SetCurrentFont(new FontMetrics(CreateFont(font.GetFontName(), size, ((FontStyle)m))), builtIn);
    }

    /// <summary>
    /// Calibrates the specified new italic.
    /// </summary>
    /// <param name="italic">The specified new italic.</param>
    /// <param name="bold">The specified new bold.</param>
    /// <param name="builtIn">if set to <c>true</c> [built in].</param>
    public virtual void SetStyle(bool italic, bool bold, bool builtIn)
    {

        int m = ComputeStyle(bold, italic);
        FontMetrics font = GetCurrentFont(builtIn);
        // Fonts from font files are not rebuilt by name, so the call has no effect on them.
        if (font.IsFromFontFile())
        {
            return;
        }

        SetCurrentFont(new FontMetrics(CreateFont(font.GetFontName(), font.GetSize(), ToFontStyle(m))), builtIn);
    }

    /// <summary>
    /// Calibrates the specified new italic.
    /// </summary>
    /// <param name="italic">if set to <c>true</c> [new italic].</param>
    /// <param name="builtIn">if set to <c>true</c> [built in].</param>
    public virtual void SetStyle(bool italic, bool builtIn)
    {

        // Keeps the bold state of the source font and replaces only the italic bit; for example, a
        // bold source with italic true gives 3.
        int style = 0;
        FontMetrics font = GetCurrentFont(builtIn);
        if (font.IsFromFontFile())
        {
            return;
        }

        if (font.GetSource().IsBold())
        {
            if (italic)
            {
                style = 3;
            }
            else
            {
                style = 1;
            }
        }
        else
        {
            if (italic)
            {
                style = 2;
            }
            else
            {
                style = 0;
            }
        }

        SetCurrentFont(new FontMetrics(CreateFont(font.GetFontName(), font.GetSize(), ToFontStyle(style))), builtIn);
    }

    /// <summary>
    /// Sets the bold.
    /// </summary>
    /// <param name="bold">if set to <c>true</c> [new bold].</param>
    /// <param name="builtIn">if set to <c>true</c> [built in].</param>
    public virtual void SetUnderline(bool bold, bool builtIn)
    {
        // The bold argument sets the bold bit while the source's italic state is kept; for
        // example, an italic source with bold false gives 2.
        int style = 0;
        FontMetrics font = GetCurrentFont(builtIn);

        if (font.IsFromFontFile())
        {
            return;
        }

        if (font.GetSource().IsItalic())
        {
            if (bold)
            {
                style = 3;
            }
            else
            {
                style = 2;
            }
        }
        else
        {
            if (bold)
            {
                style = 1;
            }
            else
            {
                style = 0;
            }
        }

        SetCurrentFont(new FontMetrics(CreateFont(font.GetFontName(), font.GetSize(), ToFontStyle(style))), builtIn);
    }

    /// <summary>
    /// calibrates the specified new size.
    /// </summary>
    /// <param name="newSize">The new size.</param>
    /// <param name="builtIn">if set to <c>true</c> [built in].</param>
    public virtual void SetSize(float newSize, bool builtIn)
    {

        FontMetrics font = GetCurrentFont(builtIn);
        // When the italic flag is set, the size is changed in place and nothing is reinstalled.
        if (font.IsItalic())
        {
            font.SetSize(newSize);
            return;
        }

        // The absolute value is used to build the font; the sign is kept in newSize for mirroring
        // below.
        float sizeToSet = Math.Abs(newSize);
        if (font.IsFromFontFile())
        {
            // TrueType soft fonts receive a resized replacement; other soft-font formats keep the
            // existing object.
            if (font.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.TRUE_TYPE))
            {
                font = font.__n3a71f41ae2317cdee5dc9b28();
                font.ApplySize(sizeToSet);
            }
            else if (!font.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) &&
                font.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
            {

            }
        }
        else
        {
            font = new FontMetrics(CreateFont(font.GetFontName(), sizeToSet, ToFontStyle(font.GetStyleFlags())));
        }

        // For example, -12 builds a 12-point font and then mirrors it.
        if (newSize < 0)
        {
            font.Mirror();
        }

        SetCurrentFont(font, builtIn);
    }

    public void ApplyNamedFont(string name, float size)
    {

        // Style bits come from two substrings of the name (bold adds 1, italic adds 2), and the
        // font is always written to the builtIn = true slot.
        int style = ComputeStyle(name);
        name = ResolveFamilyName(name, false, false);
        if (size < 0)
        {
            size = GetCurrentFont(true).GetSize();
        }

        SetCurrentFont(new FontMetrics( CreateFont(name, size, ToFontStyle(style))), true);
    }

    public virtual void SetColor(FontMetrics metrics, bool builtIn)
    {
        // Metrics without font data are ignored.
        if (metrics.GetFontData() == null)
        {
            return;
        }

        // For bitmap formats, the average advance is computed first; the Count check keeps
        // ApplyAverageAdvance from dividing by zero.
        if (metrics.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) ||
            metrics.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            if (metrics.GetFontData().cure().Count > 0)
            {
                ApplyAverageAdvance(metrics, metrics.GetFontData().cure());
            }
        }


        // Auto-size resizes the given metrics in place. Otherwise PrepareFont picks a system
        // substitute, and the downloaded font data is attached to it.
        if (UseAutoSize)
        {
            metrics = ApplyAutoSize(metrics, builtIn);
        }
        else
        {
            var font = PrepareFont(metrics);
            font.SetFontData(metrics.GetFontData());
            metrics = font;
        }

        SetCurrentFont(metrics, builtIn);
    }

    public virtual void SetStrike(bool strike, bool builtIn)
    {
        var current = GetCurrentFont(builtIn);
        // Switches between the two fixed families that ResolveFamilyName also uses as fallbacks:
        // strike on a non-italic font selects the alternate family, and strike off an italic font
        // selects the standard one. Other combinations change nothing. The bold and italic
        // arguments come from IsSpecialStyle and HasStyleFlags.
        if (!current.IsItalic())
        {
            if (strike)
            {
                SetFont(StringTable5.Lookup(-844734803), current.IsSpecialStyle(), current.HasStyleFlags(), current.GetSize(), strike, builtIn);
                return;
            }
        }
        if (current.IsItalic() && !strike)
        {
            SetFont(StringTable5.Lookup(-844735122), current.IsSpecialStyle(), current.HasStyleFlags(), current.GetSize(), strike, builtIn);
        }

    }

    public virtual void SetItalicFlag(bool italic, bool builtIn)
    {
        // The flag is changed on the current object; nothing is rebuilt or reinstalled.
        GetCurrentFont(builtIn).SetItalic(italic);
    }

    /// <summary>
    /// Specifies a stretching factor for the specified character font.
    /// </summary>
    public virtual void SetSpacing(float spacing, bool builtIn)
    {

        var fnt = GetCurrentFont(builtIn);
        // Only fonts with the italic flag set that are not from font files are rescaled.
        if (!fnt.IsItalic() || fnt.IsFromFontFile())
        {
            return;
        }

        fnt.GetSource().Size();
        fnt.GetAscent();
        float newSize, normalStretch;
        // Descent and leading are saved here and restored on the rebuilt font after it is
        // installed.
        float oldSize = fnt.GetDescent();
        float fontSize = fnt.GetLeading();
        // The new size scales the source size by the ratio of the value from
        // LayoutMath.PointsPerInverse to the current space width; a value of 6 against a space
        // width of 3 turns size 10 into 20.
        float relation = (LayoutMath.PointsPerInverse(spacing) / fnt.GetSpaceWidth());
        newSize = fnt.GetSource().Size() * relation;
        normalStretch = Math.Abs(newSize);
        if (fnt.IsFromFontFile())
        {
            if (fnt.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.TRUE_TYPE))
            {
                fnt = fnt.__n3a71f41ae2317cdee5dc9b28();
                fnt.ApplySize(normalStretch);
            }
            else if (!fnt.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) &&
                fnt.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
            {

            }
        }
        else
        {
            fnt = new FontMetrics(CreateFont(fnt.GetFontName(), normalStretch, ToFontStyle(fnt.GetStyleFlags())));
        }

        // A negative size mirrors the font, as in SetSize.
        if (newSize < 0)
        {
            fnt.Mirror();
        }
        SetCurrentFont(fnt, builtIn);

        // These are set after SetCurrentFont on the same object, so the installed font carries the
        // restored values.
        fnt.SetDescent(oldSize);
        fnt.SetLeading(fontSize);
    }

    public virtual void SetWeight(int weight, bool builtIn)
    {
        int m = weight;

        float deg = CharsetMapper.bhet(m);
    }

    public virtual void SetLeading(float leading, bool builtIn)
    {
    }

    /// <summary>
    /// Bitmap formats get size 0; any other format takes the size of the current font in the
    /// selected slot. The given object is changed and returned.
    /// </summary>
    protected internal FontMetrics ApplyAutoSize(FontMetrics font, bool builtIn)
    {
        if (font.GetFontHandle().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) ||
            font.GetFontHandle().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            font.ApplySize(0f);
        }
        else
        {
            float normalStretch = GetCurrentFont(builtIn).GetSize();
            font.ApplySize(normalStretch);
        }

        return font;
    }

    /// <summary>
    /// For example, bold and italic give 2 | 1 = 3.
    /// </summary>
    private static int ComputeStyle(bool bold, bool italic)
    {
        int style = 0;
        if (italic)
        {
            style = 2;
        }

        if (bold)
        {
            style |= 1;
        }

        return style;
    }

    /// <summary>
    /// Both substrings present give 3; the tests use string.IndexOf(string), which compares with
    /// the current culture.
    /// </summary>
    private static int ComputeStyle(string name)
    {
        int style = 0;
        if (name.IndexOf(StringTable5.Lookup(-844189975)) != -1)
        {
            style |= 1;
        }

        if (name.IndexOf(StringTable5.Lookup(-844189955)) != -1)
        {
            style |= 2;
        }

        return style;
    }

    internal string ResolveFamilyName(string fontName, bool noFallback, bool alternate)
    {
        string name;
        object family = null;
        // Lookup order: first an exact key, then the first family, in dictionary enumeration
        // order, whose name contains the request or is contained in it. For example, "Name Bold"
        // resolves to a family called "Name". After that comes a fixed fallback family.
        if (FamilyByName.ContainsKey(fontName))
        {
            family = FamilyByName[fontName];
        }

        if (family == null)
        {
            var familyNames = FamilyByName.Keys;
            foreach (var familyName in familyNames)
            {
                name = FamilyByName[familyName].GetName(0);
                // Empty family names are excluded from both containment tests.
                if (!name.Equals(string.Empty) && name.IndexOf(fontName) != -1)
                {
                    return name;
                }
                if (!name.Equals(string.Empty) && fontName.IndexOf(name) != -1)
                {
                    return name;
                }
            }

            // When noFallback is true and nothing matches, the method returns null.
            if (!noFallback)
            {
                // The alternate flag chooses which of the two fixed family names is returned and
                // reported.
                var standartFontHeader = !alternate ? StringTable5.Lookup(-844735122) : StringTable5.Lookup(-844734803);
                ReportSubstitution(fontName, standartFontHeader);
                return standartFontHeader;
            }
        }
        else
        {
            return ((FontFamily)family).GetName(0);
        }

        return null;
    }

    public FontMetrics PrepareFont(FontMetrics source)
    {
        if (source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.TRUE_TYPE))
        {
            // TrueType sources are set to size 12 before their ratio is measured; this changes the
            // caller's object.
            source.ApplySize(12);
        }

        if (source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) ||
            source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            // Bitmap formats always map to the standard fallback family at the source size,
            // regular style.
            return (new FontMetrics(CreateFont(StringTable5.Lookup(-844735122), source.GetSize(), FontStyle.Regular)));
        }

        // For example, a space width of 3 at size 12 gives a ratio of 0.25, which is then matched
        // against the table.
        float ratio = source.GetSpaceWidth() / source.GetSize();
        FontMetrics font = FindFontNearSize(ratio);
        if (source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP) ||
            source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            if (source.GetSize() != font.GetSize())
            {
                return (new FontMetrics(CreateFont(font.GetFontName(),
                    source.GetSize(), ToFontStyle(font.GetStyleFlags()))));
            }

            return font;
        }

        // For TrueType sources, the chosen font takes the source's style flags.
        if (source.GetFontData().__n77f6557ec3e1ba9b62c9444e().__nf4f98bfb671bc6b66eb261e2().Equals(SoftFontHeaderFormat.TRUE_TYPE))
        {
            font.SetStyleFlags(source.GetStyleFlags());
        }

        return font;
    }

    internal static FontMetrics FindFontNearSize(float ratio)
    {
        // Special fonts within RatioTolerance take precedence over the sorted table.
        if ((FontManager2.FirstSpecialRatio >= ratio - FontManager2.RatioTolerance) && (FontManager2.FirstSpecialRatio <= ratio + FontManager2.RatioTolerance))
        {
            return FirstSpecialFont.__n3a71f41ae2317cdee5dc9b28();
        }

        if ((FontManager2.SecondSpecialRatio >= ratio - FontManager2.RatioTolerance) && (FontManager2.SecondSpecialRatio <= ratio + FontManager2.RatioTolerance))
        {
            return SecondSpecialFont.__n3a71f41ae2317cdee5dc9b28();
        }

        float normalStretch = 0;
        IEnumerator<float> enumerator = SizeSortedFonts.Keys.GetEnumerator();
        // Scans keys in ascending order and stops at the first key not below the ratio. With keys
        // 0.2, 0.25 and 0.3, a ratio of 0.27 gives 0.3, and a ratio of 0.4 also gives 0.3, the
        // last key. If the table is empty, the lookup of key 0 throws KeyNotFoundException.
        while (enumerator.MoveNext())
        {
            normalStretch = enumerator.Current;
            var entry = SizeSortedFonts[normalStretch];
            if (ratio <= normalStretch)
            {
                break;
            }
        }

        return SizeSortedFonts[normalStretch];
    }

    public virtual StyledFont ToFontInstance(FontMetrics font)
    {
        // Builds a fresh StyledFont, casting the style flags directly to FontStyle.
        return CreateFont(font.GetFontName(), font.GetSize(), ((FontStyle)font.GetStyleFlags()));
    }
    internal virtual FontMetrics GetCurrentFont(bool builtIn)
    {
        // The builtIn flag is passed to the host, which decides which slot is read or written.
        return this.Host.__n9d2a4e5a6794fd4f3a52b85c(builtIn);
    }
    internal virtual void SetCurrentFont(FontMetrics font, bool builtIn)
    {
        this.Host.__n32d6d67932a436da7a7439aa(font, builtIn);
    }

    public static void ApplyAverageAdvance(FontMetrics virtualFontStringMetrics, IList<SoftFontEntry> fontGlyphsDescriptors)
    {
        // Only fonts loaded from font files are adjusted.
        if (!virtualFontStringMetrics.IsFromFontFile())
        {
            return;
        }

        float height = default(float);
        // When a glyph exists for code 32, its value is used directly and the list is not read.
        if (virtualFontStringMetrics.GetFontData().__n624d4c6a3c8b1b604d65935b(32) != null)
        {
            height = ((BitmapGlyph)(object)virtualFontStringMetrics.GetFontData().__n624d4c6a3c8b1b604d65935b(32)).__n82ebfe51149e986c07e88cc6();
            virtualFontStringMetrics.__n8bddeba8b5289ec10f0d2c1b(height);
            return;
        }

        float sum = default(float);
        // Each entry is cast to BitmapGlyph. For example, values 40 and 60 give (100 / 4) / 2 =
        // 12.5.
        foreach (BitmapGlyph desc in fontGlyphsDescriptors)
        {
            sum += desc.__n82ebfe51149e986c07e88cc6();
        }

        {
            float avgHeight = (sum / 4) / fontGlyphsDescriptors.Count;
            virtualFontStringMetrics.__n8bddeba8b5289ec10f0d2c1b(avgHeight);
        }
    }

    /// <summary>
    /// Main
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        // Calling Main runs the static constructor first; the body then enumerates the installed
        // families.
        _ = FontFamily.Families;
    }

    public static FontStyle ToFontStyle(int flags)
    {
        int style = flags;
        // Any value other than 1, 2 or 3, including 0 and 5, yields Regular.
        switch (style)
        {
            case 1:
                {
                    return FontStyle.Bold;
                }

            case 2:
                {
                    return FontStyle.Italic;
                }

            case 3:
                {
                    return FontStyle.Bold | FontStyle.Italic;
                }
        }

        return FontStyle.Regular;
    }

    public StyledFont CreateFont(string name, float size, FontStyle style)
    {
        if (name == null)
        {
            Console.WriteLine();
        }

        StyledFont result = FontFactory.GetDefault().CreateFont(name, size, style);
        // A substitution is reported only when neither name contains the other; a request for
        // "Name" that returns "Name Bold" is not reported.
        if (!result.FontName().Contains(name))
        {
            if (!name.Contains(result.FontName()))
            {
                ReportSubstitution(name, result.FontName());
            }
        }

        return result;
    }

    private void ReportSubstitution(string requested, string substitute)
    {
        // The message is built from lookup strings around the requested and substitute names and
        // passed to the host's reporter.
        this.Host.__n9bf87066e6c18fe5cef7f516().Report(StringTable5.Lookup(-844712580) + requested + StringTable5.Lookup(-844190065), StringTable5.Lookup(-844190051) + substitute);
    }

    private FontData2 LoadDefaultFontData()
    {
        byte[] bytes;
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
        // Reads an embedded resource from the calling assembly into a byte array; the using block
        // closes the stream before the bytes are parsed with FontParser.
        using (System.IO.Stream data = PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-844190028), StringTable5.Lookup(-844189869), assembly))
        {
            bytes = StreamCopier.bepz(data);
        }

        FontParser readerFactory = new FontParser();
        return readerFactory.aqpy(new ByteArraySource(bytes), StringTable5.Lookup(-844194131));
    }
}
