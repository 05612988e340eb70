/*
 * Holds three unrelated types: a node wrapper paired with a scope, a fixed pair carrying an
 * enabled flag, and a pass that repairs a font's glyph widths. The font pass first makes sure the
 * widths array and character range exist, pads the array to the range, and compares used or ranged
 * widths against widths measured from the embedded font program, or from the bvrm fallback.
 * Finally it may build a new font file for used characters that fall outside the range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Pairs a wrapped node with the scope it belongs to; both are plain settable fields.
/// </summary>
[Serializable]
internal sealed class ScopedNode : ElementBase5
{
    private ElementBase5 wrappedNode;

    private TypeNode scope;

    public ScopedNode(TypeNode scope, ElementBase5 node)
    {
        SetWrappedNode(node);
        SetScope(scope);
    }

    public ElementBase5 GetWrappedNode()
    {
        return wrappedNode;
    }

    public void SetWrappedNode(ElementBase5 node)
    {
        wrappedNode = node;
    }

    public TypeNode GetScope()
    {
        return scope;
    }

    public void SetScope(TypeNode value)
    {
        scope = value;
    }

    /// <summary>
    /// Visitors receive this node through VisitDelegate.
    /// </summary>
    [DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
    {
        visitor.VisitDelegate(this);
    }
}

/// <summary>
/// Always built with the base pair (5, 30); any nonzero flag counts as enabled.
/// </summary>
internal sealed class FlaggedRange : Pair6
{
    private bool enabled;

    public FlaggedRange(int flag)
        : base(5, 30)
    {
        enabled = flag != 0;
    }

    public bool IsEnabled()
    {
        return enabled;
    }
}

internal sealed class FontEncodingFixer : OperationBase
{
    /// <summary>
    /// Stops quietly when there are no metrics or nothing is returned by bvrm. After the range and
    /// widths are settled, the ratio of used characters to width entries picks the strategy. For
    /// example, 50 used over 200 widths gives 0.25, so only used widths are fixed, while 180 over
    /// 200 gives 0.9, so the whole range is fixed. An empty widths list gives 0.
    /// </summary>
    public override void Run()
    {
        BoundElement font = owner.flle.GetMetrics() as BoundElement;
        if (font == null)
            return;
        if (owner.flle.bvrm() == null)
            return;
        IDocumentNode3 fontFile;
        // A missing widths array or missing first or last index is reported through owner.Options,
        // and then rebuilt unless the layout check returns true.
        if (font.GetChildren() == null || font.GetStartIndex() == int.MinValue || font.GetEndIndex() == int.MinValue)
        {
            owner.Options.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), resourceName, font.__n36ed031f86baed71a7a0b0b7(), owner.PageIndex, string.Format(StringDecoder2.GetString(1581145091), font.GetLayer()), true);
            if (owner.Layout.__nee486fe8c6cea3d08d4b2ada())
            {
                return;
            }
            SpectrumChannel channel = (SpectrumChannel)font;
            if (channel.IsSymbolic())
            {
                int num = channel.GetStartIndex();
                int num2 = channel.GetEndIndex();
                // Without stored indices, the range is taken from the character ids in use. num
                // tracks the largest id starting from 0 and num2 the smallest starting from 255,
                // and the swap below puts them in order; ids 32, 65 and 200 give the range 32 to
                // 200.
                if (num == int.MinValue || num2 == int.MinValue)
                {
                    num = 0;
                    num2 = 255;
                    foreach (FontCharacterKey character in owner.flle.bvqs())
                    {
                        if (character.GetFontId() > num)
                            num = (int)character.GetFontId();
                        if (character.GetFontId() < num2)
                            num2 = (int)character.GetFontId();
                    }
                    int largest = num;
                    num = num2;
                    num2 = largest;
                }
                channel.bxea(channel.GetMetrics(), num, num2);
            }
            else
            {
                // Non-symbolic fonts always get the full single-byte range 0 to 255.
                channel.bxea(channel.GetMetrics(), 0, 255);
            }
        }
        bool canCheckShapes = false;
        PdfStream stream = owner.flle.bvrj();
        fontFile = null;
        if (stream != null)
        {
            // Shape checks are enabled only for an embedded font program that loads and passes
            // IsDrawable.
            fontFile = UnitMath.LoadFont(stream, owner.flle.bvrk());
            if (fontFile != null)
            {
                canCheckShapes = UnitMath.IsDrawable(fontFile);
            }
        }
        if (fontFile == null)
        {
            fontFile = owner.flle.bvrm();
        }
        IShapeMeasurer measurer = HandlerFactory2.CreateRenderer(fontFile, owner, resourceName);
        // Run before either fixing pass, so that every code in the range has a width entry to
        // index.
        PadWidths(font, fontFile);
        if ((font.GetChildren().Count != 0 ? (double)owner.flle.bvqs().Length / (double)font.GetChildren().Count : 0d) < 0.8)
        {
            FixUsedWidths(font, fontFile, canCheckShapes, measurer, owner);
            return;
        }
        FixRangeWidths(font, fontFile, canCheckShapes, measurer);
    }

    /// <summary>
    /// Walks every width entry. Near-zero widths are skipped, each glyph is handled once, and
    /// widths that differ from the measured glyph are overwritten when the layout check allows it.
    /// A Fallback result from the measurer leads to one eogx call after the loop, and then widths
    /// for out-of-range characters are added.
    /// </summary>
    private void FixRangeWidths(BoundElement font, IDocumentNode3 fontFile, bool canCheckShapes, IShapeMeasurer measurer)
    {
        List<GlyphInfo> list = new List<GlyphInfo>();
        vii state = vii.None;
        bool symbolic = GlyphHelper.HasSymbolicFlag(font);
        for (int i = 0; i < font.GetChildren().Count; i++)
        {
            double width = font.GetChildren()[i].GetSm().Resolve();
            if (CommonHelpers.IsWithinTolerance(width, 0d, 0.1))
            {
                continue;
            }
            // Entry i belongs to character code start + i; for example, start 32 and i = 33 give
            // code 65.
            uint code = (uint)(font.GetStartIndex() + i);
            SymbolKey glyph = fontFile.Encoding().__n6c56795844fed1100412af61((ushort)code) as SymbolKey;
            // Symbolic fonts accept only a direct code lookup; other fonts retry with the code
            // mapped through the text layout.
            if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
            {
                if (symbolic)
                {
                    continue;
                }
                glyph = fontFile.Encoding().__n6c56795844fed1100412af61(font.GetTextLayout().__nfa5be61e9368224d06f1ba54((ushort)code, false)) as SymbolKey;
                if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
                {
                    continue;
                }
            }
            // A glyph reached through several codes is checked only at its first code, so later
            // codes keep their widths.
            if (list.Contains(glyph))
            {
                continue;
            }
            list.Add(glyph);
            if (canCheckShapes && fontFile is OpenTypeFont)
            {
                RuleResult result = measurer.GetFirstKind(glyph, width);
                if (result == RuleResult.Skip)
                {
                    continue;
                }
                if (result == RuleResult.Fallback)
                {
                    // Once set, NeedsFallback is never downgraded to Changed below.
                    state = vii.NeedsFallback;
                    continue;
                }
            }
            double measured = UnitMath.Measure((IDocumentNode3)(fontFile as OpenTypeFont), (GlyphInfo)glyph);
            // A measure within 0.1 of -1 means no width was found; it is left unconverted and
            // prevents any overwrite.
            if (!CommonHelpers.IsWithinTolerance(measured, -1d, 0.1))
            {
                measured = UnitMath.ConvertToUnits(measured, fontFile);
            }
            if (!CommonHelpers.IsWithinTolerance(measured, -1d, 0.1) && !UnitMath.AreEqual(width, measured) && owner.Layout.__n4c371b3ca6d05071130e29fd())
            {
                font.GetChildren()[i].GetSm().Value(measured);
                if (state != vii.NeedsFallback)
                    state = vii.Changed;
            }
        }
        if (state == vii.NeedsFallback)
        {
            GlyphHelper.eogx(font, fontFile, owner);
        }
        AddMissingWidths(fontFile);
    }

    /// <summary>
    /// Same checks as FixRangeWidths, but only for characters actually used; the first used
    /// character outside the range hands the whole font to ProcessSelectedItems and stops.
    /// </summary>
    private void FixUsedWidths(BoundElement font, IDocumentNode3 fontFile, bool canCheckShapes, IShapeMeasurer measurer, SignatureSlot slot)
    {
        List<GlyphInfo> list = new List<GlyphInfo>();
        vii state = vii.None;
        bool symbolic = GlyphHelper.HasSymbolicFlag(font);
        foreach (FontCharacterKey character in owner.flle.bvqs())
        {
            if (!UnitMath.IsInRange(font, character.GetFontId()))
            {
                GlyphHelper.ProcessSelectedItems(slot, font, fontFile, resourceName);
                return;
            }
            // Used ids map to width slots by subtracting the first index; id 65 with first index
            // 32 reads slot 33.
            int index = (int)character.GetFontId() - font.GetStartIndex();
            double width = font.GetChildren()[index].GetSm().Resolve();
            if (CommonHelpers.IsWithinTolerance(width, 0d, 0.1))
            {
                continue;
            }
            SymbolKey glyph = fontFile.Encoding().__n6c56795844fed1100412af61((ushort)character.GetFontId()) as SymbolKey;
            if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
            {
                if (symbolic)
                {
                    continue;
                }
                // The second lookup uses the character's own symbol instead of a text-layout
                // mapping.
                glyph = fontFile.Encoding().__n6c56795844fed1100412af61(character.GetSymbol()) as SymbolKey;
                if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
                {
                    continue;
                }
            }
            if (list.Contains(glyph))
            {
                continue;
            }
            list.Add(glyph);
            if (canCheckShapes && fontFile is OpenTypeFont)
            {
                RuleResult result = measurer.GetFirstKind(glyph, width);
                if (result == RuleResult.Skip)
                {
                    continue;
                }
                if (result == RuleResult.Fallback)
                {
                    state = vii.NeedsFallback;
                    continue;
                }
            }
            double measured = UnitMath.Measure((IDocumentNode3)(fontFile as OpenTypeFont), (GlyphInfo)glyph);
            if (!CommonHelpers.IsWithinTolerance(measured, -1d, 0.1))
            {
                measured = UnitMath.ConvertToUnits(measured, fontFile);
            }
            if (!CommonHelpers.IsWithinTolerance(measured, -1d, 0.1) && !UnitMath.AreEqual(width, measured) && owner.Layout.__n4c371b3ca6d05071130e29fd())
            {
                font.GetChildren()[index].GetSm().Value(measured);
                if (state != vii.NeedsFallback)
                    state = vii.Changed;
            }
        }
        if (state == vii.NeedsFallback)
        {
            GlyphHelper.eogx(font, fontFile, owner);
        }
    }

    /// <summary>
    /// Collects used characters outside the range whose measured width is not within 0.1 of the
    /// value ReadNumber gives for the font. Nothing further happens unless at least one is found,
    /// the layout check passes, and IsNewerThanVersion12 holds. Then a new font file is built in
    /// the resources of the first page listed by bvqr, filled with width segments, marked as a
    /// subset, and installed through bvqw.
    /// </summary>
    private void AddMissingWidths(IDocumentNode3 fontFile)
    {
        BoundElement font = owner.flle.GetMetrics() as BoundElement;
        List<char> list = new List<char>();
        FontCharacterKey[] array = owner.flle.bvqs();
        for (int i = 0; i < array.Length; i++)
        {
            FontCharacterKey character = array[i];
            if (UnitMath.IsInRange(font, character.GetFontId()))
            {
                continue;
            }
            // A glyph already stored on the character is reused; otherwise one is looked up by
            // symbol, or by id when the symbol is zero, and stored back with SetStyle.
            SymbolKey glyph = character.GetStyle() as SymbolKey;
            if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
            {
                if (character.GetSymbol() != 0)
                {
                    glyph = fontFile.Encoding().__n6c56795844fed1100412af61(character.GetSymbol()) as SymbolKey;
                }
                else
                {
                    glyph = font.GetTextLayout().__n93dd4a7447bd2ce2b2bc8864((int)character.GetFontId()) as SymbolKey;
                }
                if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()))
                {
                    continue;
                }
                character.SetStyle(glyph);
            }
            double num = UnitMath.Measure(fontFile as OpenTypeFont, (int)glyph.GetRawValue());
            if (!CommonHelpers.IsWithinTolerance(num, -1d, 0.1))
            {
                num = UnitMath.ConvertToUnits(num, fontFile);
                if (!CommonHelpers.IsWithinTolerance(num, UnitMath.ReadNumber(font), 0.1))
                {
                    list.Add((char)character.GetFontId());
                }
            }
        }
        if (list.Count == 0)
        {
            return;
        }
        if (!owner.Layout.__n4c371b3ca6d05071130e29fd())
        {
            return;
        }
        if (!IsNewerThanVersion12())
        {
            return;
        }
        // Sorted so that the added codes follow ascending character order.
        list.Sort();
        IContentNode content;
        IDocumentNodeMap resources = owner.Layout.__n0022ff98cd3686684a79bf97().Pages[owner.flle.bvqr()[0]].Resources.hknv;
        font.Reload();
        try
        {
            // A font file that cannot be built is reported through owner.Options, and the font
            // keeps its old data.
            content = new FontFile((DocumentContext)resources, (IFontHost)font, fontFile);
        }
        catch (Exception)
        {
            owner.Options.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), resourceName, font.__n36ed031f86baed71a7a0b0b7(), owner.PageIndex, string.Format(StringDecoder2.GetString(1581142911), font.GetPostScriptName()), true);
            return;
        }
        PdfFontWrapper wrapper = new PdfFontWrapper(content);
        if (!owner.Layout.__n0022ff98cd3686684a79bf97().hfmi.__n269fb76b3df4cc1da017bd42().GetResolvedSettings().__n2f1780dd500620843053fdec().ankg().gbkm())
        {
            owner.Layout.__n0022ff98cd3686684a79bf97().hfmi.__n269fb76b3df4cc1da017bd42().GetResolvedSettings().__n2f1780dd500620843053fdec().ankg().__ndafd8cbe2127559f8bd5cc4c(fontFile.Author());
        }
        wrapper.__n35c68cade442f843a43b235e();
        wrapper.SetSubset(true);
        foreach (SegmentInfo2 segment in CollectWidthSegments(font, fontFile, list))
        {
            content.GlyphTable().avdz(segment.depth, segment.scale);
        }
        owner.flle.bvqw(wrapper);
    }

    /// <summary>
    /// Builds one segment per code in the range that has a glyph, using the existing width at slot
    /// code - start, followed by one segment per missing character whose glyph can be measured,
    /// with the width converted to font units.
    /// </summary>
    private List<SegmentInfo2> CollectWidthSegments(BoundElement font, IDocumentNode3 fontFile, List<char> missing)
    {
        List<SegmentInfo2> list = new List<SegmentInfo2>();
        SymbolKey glyph;
        double width;
        // The end index is inclusive; a range of 32 to 126 visits 95 codes.
        for (int code = font.GetStartIndex(); code < font.GetEndIndex() + 1; code++)
        {
            glyph = fontFile.Encoding().__n6c56795844fed1100412af61((ushort)code) as SymbolKey;
            if (glyph is null)
            {
                continue;
            }
            if (!ReferenceEquals(glyph, SymbolKey.GetEmpty()))
            {
                width = font.GetChildren()[code - font.GetStartIndex()].GetSm().Resolve();
                list.Add(new SegmentInfo2(code, width, glyph, (int)glyph.GetRawValue()));
            }
        }
        foreach (char character in missing)
        {
            glyph = fontFile.Encoding().__n6c56795844fed1100412af61(character) as SymbolKey;
            if (!(glyph is null) && !ReferenceEquals(glyph, SymbolKey.GetEmpty()))
            {
                width = UnitMath.Measure(fontFile, (GlyphInfo)glyph);
                if (!CommonHelpers.IsWithinTolerance(width, -1d, 0.1))
                {
                    width = UnitMath.ConvertToUnits(width, fontFile);
                    list.Add(new SegmentInfo2(character, width, glyph, (int)glyph.GetRawValue()));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Appends width entries until the array covers the range from first to last index; it does
    /// nothing when the array is already that long or longer. For example, first 32, last 40 and 6
    /// entries add entries for codes 38, 39 and 40.
    /// </summary>
    private void PadWidths(BoundElement font, IDocumentNode3 fontFile)
    {
        if (font.GetChildren().Count == font.GetEndIndex() - font.GetStartIndex() + 1)
        {
            return;
        }
        if (font.GetChildren().Count > font.GetEndIndex() - font.GetStartIndex() + 1)
        {
            return;
        }
        for (int i = font.GetStartIndex() + font.GetChildren().Count; i < font.GetEndIndex() + 1; i++)
        {
            GlyphInfo glyph = fontFile.Encoding().__n6c56795844fed1100412af61((ushort)i);
            double num;
            if (GlyphHelper.IsMissingOrBlank(glyph))
            {
                num = 0.0;
            }
            else
            {
                num = UnitMath.Measure(fontFile, glyph);
                // Missing, blank or unmeasurable glyphs get width 0 so that every slot still holds
                // a number.
                num = CommonHelpers.IsWithinTolerance(num, -1.0, 0.1) ? 0.0 : UnitMath.ConvertToUnits(num, fontFile);
            }
            font.GetChildren().Add((IStreamObject)PdfObjectFactory.CreateRealNumber(num));
        }
    }

    /// <summary>
    /// Returns whether the value from __n00f16f504f3443018a2775df exceeds 1.2; AddMissingWidths
    /// builds nothing unless it does.
    /// </summary>
    private bool IsNewerThanVersion12()
    {
        return owner.Layout.__n0022ff98cd3686684a79bf97().hfmi.__n00f16f504f3443018a2775df() > 1.2;
    }
}
