/*
 * Checks a simple font's Widths array against widths from the font program and, when fixing is
 * enabled, corrects it. Process first repairs a missing FirstChar/LastChar range, prefers a font
 * rebuilt from Differences, pads Widths to cover the range, and then picks a per-index or
 * per-used-character check by how densely the used characters cover the array. Measurer failures
 * are reported through ConformanceHelper and wrong widths are overwritten. Used codes outside the
 * range lead either to RewriteFont or to a CidFont being built and installed on the font usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PageProcessor : CommandBase3
{
    public override void Process()
    {
        var encoding = Context.FontUsage.GetDictionary() as GlyphRun2;

        // Nothing is done unless there is both a GlyphRun2 encoding dictionary and a font.
        if (encoding == null || Context.FontUsage.GetFont() == null)
            return;

        IFontDescriptor font = null;

        // Int32.MinValue marks an absent FirstChar or LastChar; the problem is labelled before any
        // repair, and validation-only runs stop there.
        if (encoding.GetWidths() == null || encoding.GetFirstChar() == Int32.MinValue || encoding.GetLastChar() == Int32.MinValue)
        {
            Context.Destination.SetLabel("jpdfencodingwrongerr", Category, encoding.GetDepth(), Context.Index, String.Format("imposition_translated/1821", encoding.GetFontFile()), true);

            if (Context.Extra.IsValidationOnly())
                return;
            var encodingTo8 = (FontDescriptorObject)encoding;
            // Non-symbolic fonts get the full 0..255 range; symbolic ones keep existing bounds or
            // take them from the used codes.
            if (encodingTo8.IsSymbolic() == false)
                encodingTo8.SetCharRange(encodingTo8.GetDictionary(), 0, 255);
            else
            {
                var fCode = encodingTo8.GetFirstChar();
                var lCode = encodingTo8.GetLastChar();
                if (fCode == int.MinValue || lCode == int.MinValue)
                {
                    // The min/max scan starts inverted, so used codes 70, 65 and 90 give the range
                    // 65..90.
                    fCode = 255;
                    lCode = 0;
                    foreach (var gly in Context.FontUsage.GetUsedChars())
                    {
                        if (gly.GetCode() < fCode)
                            fCode = (int)gly.GetCode();
                        if (gly.GetCode() > lCode)
                            lCode = (int)gly.GetCode();
                    }
                    // With no used codes the full 0..255 range is kept.
                    if (fCode > lCode)
                    {
                        fCode = 0;
                        lCode = 255;
                    }
                }
                encodingTo8.SetCharRange(encodingTo8.GetDictionary(), fCode, lCode);
            }
        }

        // Widths can still be absent after SetCharRange, and then there is nothing to check.
        if (encoding.GetWidths() == null)
            return;

        var deleteEncoding = false;
        var differences = Context.FontUsage.GetDifferences();
        // deleteEncoding records whether the font built from Differences has its own encoding; for
        // FontFile2 fonts it later turns on the measurer check.
        if (differences != null)
        {
            font = FontMath.CreateFontFromDifferences(differences, Context.FontUsage.GetBaseEncoding());
            if (font != null)
                deleteEncoding = FontMath.HasOwnEncoding(font);
        }
        if (font == null)
            font = Context.FontUsage.GetFont();

        var measurer = GlyphLayout.CreateMeasureProvider(font, Context, Category);

        // The padding must come before both checks, because they index Widths by code minus
        // FirstChar.
        FillMissingWidths(encoding, font);

        // 10 used characters over 200 entries is 0.05 and goes per used character; 200 over 220 is
        // about 0.91 and goes per index; an empty Widths array gives 0 and goes per used
        // character.
        if ((encoding.GetWidths().Count != 0 ? 
            (double)Context.FontUsage.GetUsedChars().Length / (double)encoding.GetWidths().Count : 
            0d) < 0.8)
            FixWidthsByUsedChars(encoding, font, deleteEncoding, measurer, Context);
        else
            FixWidthsByIndex(encoding, font, deleteEncoding, measurer);
    }

    /// <summary>
    /// Walks every Widths slot as code FirstChar+i, skipping near-zero widths, and ends with
    /// CheckResourceWidths for used codes outside the range.
    /// </summary>
    private void FixWidthsByIndex(GlyphRun2 encoding, IFontDescriptor font, bool deleteEncoding, IMeasureProvider check)
    {
        List<Glyph> checkedGlyphs = new List<Glyph>();
        int wrongGlyph = 0;
        for (int i = 0; i < encoding.GetWidths().Count; i++)
        {
            var widthF = encoding.GetWidths()[i].GetNumber().GetNext();
            // Found glyph with 0 width
            if (PdfUtilities.AreDoublesClose(widthF, 0.0, 0.1))
                continue;

            var code = (ushort)(encoding.GetFirstChar() + i);
            // A missing or zero glyph is retried through TextSettings.MapCode unless
            // HasNoGlyphFallback rules that out; a slot that still has no glyph is skipped.
            var glyph = font.GetEncoding().GetGlyph(code) as Version2;
            if (glyph == null || glyph == Version2.GetZero())
            {
                if (ConformanceHelper.HasNoGlyphFallback(encoding))
                    continue;
                else
                {
                    glyph = font.GetEncoding().GetGlyph(encoding.GetTextSettings().MapCode(code, false)) as Version2;
                    if (glyph == null || glyph == Version2.GetZero())
                        continue;
                }
            }

            // Each glyph is checked once, so later codes that map to the same glyph are skipped
            // even when their widths differ.
            if (checkedGlyphs.Contains(glyph))
                continue;
            else
                checkedGlyphs.Add(glyph);

            // The glyph has width, we test it to embedded width.
            if (deleteEncoding && font is FontFile2)
            {
                // Only Passed and Failed end the slot here; any other result falls through to the
                // direct width comparison below.
                var testResult = check.Measure(glyph, widthF);

                if (testResult == CheckResult.Passed)
                    continue;

                if (testResult == CheckResult.Failed)
                {
                    wrongGlyph = 1;
                    continue;
                }
            }

            // -1 means no width is available; it stays unscaled and the slot is skipped.
            var widthS = FontMath.GetGlyphWidth(font as FontFile2, glyph);
            if (!PdfUtilities.AreDoublesClose(widthS, -1, 0.1))
            {
                widthS = FontMath.ScaleWidth(widthS, font);
            }
            if (!PdfUtilities.AreDoublesClose(widthS, -1, 0.1))
            {
                if (FontMath.AreWidthsClose(widthF, widthS))
                    continue;
                // We do not change width.
                if (!Context.Extra.IsFixEnabled())
                    continue;

                // The fix writes the scaled font width into the slot.
                encoding.GetWidths()[i].GetNumber().SetNext(widthS);
                wrongGlyph = 2;
            }
        }
        // wrongGlyph keeps only the last outcome, so a later corrected slot (2) replaces an
        // earlier measurer failure (1) and no mismatch is reported.
        if (wrongGlyph == 1)
            ConformanceHelper.ReportWidthMismatch(encoding, font, Context);
        CheckResourceWidths(font);
    }

    /// <summary>
    /// Same checks as FixWidthsByIndex, but driven by the used characters: the width is looked up
    /// at code minus FirstChar, and the glyph lookup falls back to the Unicode value.
    /// </summary>
    private void FixWidthsByUsedChars(GlyphRun2 encoding, IFontDescriptor font, bool deleteEncoding, IMeasureProvider check, PathLink context) // incoherent encoding
    {
        // We have gaps, which we can not address without a glyph.
        List<Glyph> checkedGlyphs = new List<Glyph>();
        int wrongGlyph = 0;
        foreach (var cache in Context.FontUsage.GetUsedChars())
        {
            if (FontMath.IsInWidthsRange(encoding, cache.GetCode())) // character inside encoding range
            {
                var widthF = encoding.GetWidths()[(int)cache.GetCode() - encoding.GetFirstChar()].GetNumber().GetNext();
                // Found glyph with 0 width
                if (PdfUtilities.AreDoublesClose(widthF, 0.0, 0.1))
                    continue;
                // Located charcode in font table.
                Version2 glyph = font.GetEncoding().GetGlyph((ushort)cache.GetCode()) as Version2;

                if (glyph == null || glyph == Version2.GetZero())
                {
                    if (ConformanceHelper.HasNoGlyphFallback(encoding))
                        continue;
                    else
                    {
                        glyph = font.GetEncoding().GetGlyph(cache.GetUnicode()) as Version2;
                        if (glyph == null || glyph == Version2.GetZero())
                            continue;
                    }
                }

                if (checkedGlyphs.Contains(glyph))
                    continue;
                else
                    checkedGlyphs.Add(glyph);

                // The glyph has width, we test it to embedded width.
                if (deleteEncoding && font is FontFile2)
                {
                    var testResult = check.Measure(glyph, widthF);

                    if (testResult == CheckResult.Passed)
                        continue;

                    if (testResult == CheckResult.Failed)
                    {
                        wrongGlyph = 1;
                        continue;
                    }
                }

                var widthS = FontMath.GetGlyphWidth(font as FontFile2, glyph);
                if (!PdfUtilities.AreDoublesClose(widthS, -1, 0.1))
                {
                    widthS = FontMath.ScaleWidth(widthS, font);
                }
                if (!PdfUtilities.AreDoublesClose(widthS, -1, 0.1))
                {
                    if (FontMath.AreWidthsClose(widthF, widthS))
                        continue;
                    // We do not change width.
                    if (!Context.Extra.IsFixEnabled())
                        continue;

                    encoding.GetWidths()[(int)cache.GetCode() - encoding.GetFirstChar()].GetNumber().SetNext(widthS);
                    wrongGlyph = 2;
                }
            }
            else
            {
                // The first used code outside the Widths range hands the font to RewriteFont and
                // returns at once, so no mismatch report is made for earlier characters.
                ConformanceHelper.RewriteFont(context, encoding, font, Category);
                return;
            }
        }
        if (wrongGlyph == 1)
            ConformanceHelper.ReportWidthMismatch(encoding, font, Context);
        return;
    }

    /// <summary>
    /// Collects used codes outside the Widths range whose scaled font width is not within 0.1 of
    /// the missing width. When fixing is enabled and the version is above 1.2, it replaces the font
    /// with a CidFont that carries widths for them.
    /// </summary>
    private void CheckResourceWidths(IFontDescriptor font) // Test resources for right width
    {
        var encoding = Context.FontUsage.GetDictionary() as GlyphRun2;

        List<char> to__ = new List<char>();
        foreach (var cache in Context.FontUsage.GetUsedChars())
        {
            if (!FontMath.IsInWidthsRange(encoding, cache.GetCode()))
            {
                // The cached glyph is used first; otherwise the glyph is found by the Unicode
                // value when that is nonzero, else through TextSettings by code, and the result is
                // cached on the used character.
                Version2 glyph = cache.GetCachedGlyph() as Version2;

                if (glyph == null || glyph == Version2.GetZero())
                {
                    if (cache.GetUnicode() != 0)
                    {
                        glyph = font.GetEncoding().GetGlyph(cache.GetUnicode()) as Version2;
                    }
                    else
                        glyph = encoding.GetTextSettings().GetGlyphByCode((int)cache.GetCode()) as Version2;
                    if (glyph == null || glyph == Version2.GetZero())
                        continue;
                    cache.SetCachedGlyph(glyph);
                }
                var width = FontMath.GetGlyphWidth(font as FontFile2, (int)glyph.GetValue());
                if (!PdfUtilities.AreDoublesClose(width, -1, 0.1))
                {
                    width = FontMath.ScaleWidth(width, font);
                    if (PdfUtilities.AreDoublesClose(width, FontMath.GetMissingWidth(encoding), 0.1))
                        continue;
                    // Codes are stored truncated to char.
                    to__.Add((char)cache.GetCode());
                }
            }
        }
        if (to__.Count == 0)
            return;
        if (!Context.Extra.IsFixEnabled())
            return;
        if (!IsVersionAbove12())
            return;

        // Sorting puts the extra width entries in ascending code order.
        to__.Sort();

        IAnnotationNode gen;
        // Uses the fonts dictionary of the first page listed for this font usage.
        IDictionaryMap font_2 = Context.Extra.GetDocument().Pages[Context.FontUsage.GetPageNumbers()[0]].Resources.FontsDictionary;
        // Normalize runs before the CidFont is built from the encoding.
        encoding.Normalize();
        try
        {
            gen = new CidFont((INodeContainer)font_2, (ITextRenderingState)encoding, font);
        }
        catch (Exception)
        {
            // A failing constructor is labelled and leaves the usage's font unchanged.
            Context.Destination.SetLabel("jpdfencodingwrongerr", Category, encoding.GetDepth(), Context.Index, String.Format("imposition_translated/1828", encoding.GetFontName()), true);
            return;
        }
        FontObject gen2 = new FontObject(gen);
        // The font description is recorded as a change unless the change list is frozen.
        if (!(Context.Extra.GetDocument().Header.GetRoot().GetOwner().GetMetadata().GetChanges().IsFrozen()))
        {
            Context.Extra.GetDocument().Header.GetRoot().GetOwner().GetMetadata().GetChanges().Add(font.GetDescription());
        }

        gen2.Initialize();
        gen2.SetEmbedded(true);

        // Widths for every in-range code and for each collected out-of-range code are set on the
        // new font before it replaces the usage's font.
        foreach (var stst in CreateWidthEntries(encoding, font, to__))
        {
            gen.GetWidths().Set(stst.Flags, stst.Ratio);
        }

        Context.FontUsage.SetFont(gen2);
    }

    /// <summary>
    /// Builds entries for FirstChar..LastChar inclusive from the existing Widths values, then for
    /// the collected codes from scaled font widths; codes with no glyph, and collected codes whose
    /// width is -1, are left out.
    /// </summary>
    private List<ColorStopData> CreateWidthEntries(GlyphRun2 encoding, IFontDescriptor font, List<char> to__) // Create Scale Differences in SimpleEncoding
    {
        List<ColorStopData> ress = new List<ColorStopData>();
        for (int sced = encoding.GetFirstChar(); sced < encoding.GetLastChar() + 1; sced ++)
        {
            Version2 glyph = font.GetEncoding().GetGlyph((ushort)sced) as Version2;

            if (glyph == null || glyph == Version2.GetZero())
                continue;

            var widthS = encoding.GetWidths()[sced - encoding.GetFirstChar()].GetNumber().GetNext();

            ress.Add(new ColorStopData(sced, widthS, glyph, (int)glyph.GetValue()));
        }

        foreach (var char__ in to__)
        {
            Version2 glyph = font.GetEncoding().GetGlyph(char__) as Version2;

            if (glyph == null || glyph == Version2.GetZero())
                continue;

            var widthS = FontMath.GetGlyphWidth(font, glyph);
            if (!PdfUtilities.AreDoublesClose(widthS, -1, 0.1))
            {
                widthS = FontMath.ScaleWidth(widthS, font);
                ress.Add(new ColorStopData(char__, widthS, glyph, (int)glyph.GetValue()));
            }
        }
        return ress;
    }

    /// <summary>
    /// Appends entries until Widths covers FirstChar..LastChar; an array that is already that long,
    /// or longer, is left alone.
    /// </summary>
    private void FillMissingWidths(GlyphRun2 encoding, IFontDescriptor font)
    {
        if (encoding.GetWidths().Count == encoding.GetLastChar() - encoding.GetFirstChar() + 1)
            return;
        if (encoding.GetWidths().Count > encoding.GetLastChar() - encoding.GetFirstChar() + 1)
            return;

        // Example: FirstChar 32 and LastChar 40 make 9 slots; with 6 entries, codes 38, 39 and 40
        // are appended.
        for (int i = encoding.GetFirstChar() + encoding.GetWidths().Count; i < encoding.GetLastChar() + 1; i++)
        {
            var glyph = font.GetEncoding().GetGlyph((ushort)i);
            double widthS;
            if (ConformanceHelper.IsEmptyGlyph(glyph))
            {
                widthS = 0;
            }
            else
            {
                widthS = FontMath.GetGlyphWidth(font, glyph);
                // Empty glyphs and unavailable widths (-1) both become 0.
                widthS = PdfUtilities.AreDoublesClose(widthS, -1, 0.1) ? 0 : FontMath.ScaleWidth(widthS, font);
            }
            encoding.GetWidths().Add(PdfObjectFactory.CreateNumber(widthS));
        }
    }

    /// <summary>
    /// The comparison is strict, so a 1.2 header returns false.
    /// </summary>
    private bool IsVersionAbove12()
    {
        return this.Context.Extra.GetDocument().Header.GetVersion() > 1.2;
    }
}
