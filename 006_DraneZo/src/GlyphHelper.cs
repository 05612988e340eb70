/*
 * Maps character codes to glyph entries across several font representations, builds TrueType
 * copies of fonts, and embeds those copies into page resources. Glyph lookup prefers an OpenType
 * character map, then a CMap plus CID-to-GID map for subset fonts, then a substitution table for
 * ScriptSession metrics, and falls back to glyph index zero when a path cannot finish.
 * ConvertAndRender shows the order the pieces need: CreateTrueTypeCopy builds the font,
 * ApplyGlyphMappings fills its glyph records and mappings, and RenderPageContent recalculates its
 * header and embeds it. The embedding paths add the font name to the settings font cache only
 * while that set is not frozen.
 */
using System;
using System.Collections.Generic;

internal static class GlyphHelper
{
    /// <summary>
    /// Treats null, the SymbolKey empty value and LabelValue2's empty instance alike, so callers
    /// can test a lookup result once whichever overload produced it; ApplyGlyphMappings uses this
    /// to decide when a Unicode lookup must fall back to a code lookup.
    /// </summary>
    public static bool IsMissingOrBlank(GlyphInfo glyph)
    {
        if (glyph == null)
            return true;
        if (glyph == SymbolKey.GetEmpty())
            return true;
        return glyph == LabelValue2.GetEmptyInstance();
    }

    /// <summary>
    /// Same test as IsMissingOrBlank without the null check, so a null glyph gives false here.
    /// </summary>
    public static bool IsBlankOrNotdef(GlyphInfo glyph)
    {
        if (glyph == SymbolKey.GetEmpty())
            return true;
        return glyph == LabelValue2.GetEmptyInstance();
    }

    /// <summary>
    /// Resolution order: a font with a character map resolves through its encoding; a subset font
    /// with an owner goes code to CID through the owner's CMap, then CID to glyph through the
    /// CID-to-GID map; ScriptSession metrics go through GetSubstitutedGlyph; anything else yields
    /// glyph 0.
    /// </summary>
    public static GlyphInfo GetGlyph(PdfFontWrapper font, char code)
    {
        OpenTypeFont openType = font.GetMetrics() as OpenTypeFont;
        if (openType != null)
        {
            if (openType.GetTables().GetCharacterMap() != null)
                return openType.Encoding().GetGlyph(code);

            // Example: a code that the owner's CMap sends to CID 12, with a map sending 12 to 40,
            // gives SymbolKey(40); with no CID-to-GID map, directIndex stays 0.
            if (font.GetOwner() != null && font.IsSubset())
            {
                uint directIndex = 0u;
                uint cid = font.GetOwner().GetCMap().MapCode(code);
                if (font.GetWrappedTarget().GetCidToGidMap() != null)
                    directIndex = (uint)font.GetWrappedTarget().GetCidToGidMap().Map((int)cid);
                return new SymbolKey(directIndex);
            }

            return new SymbolKey(0u);
        }

        if (!(font.GetMetrics() is ScriptSession))
            return new SymbolKey(0u);
        return GetSubstitutedGlyph(font, code);
    }

    /// <summary>
    /// Same decision chain as the overload above, but the font program is taken from source instead
    /// of font.GetMetrics(); the CMap and CID-to-GID map still come from font.
    /// </summary>
    public static GlyphInfo GetGlyph(PdfFontWrapper font, IDocumentNode3 source, char code)
    {
        OpenTypeFont openType = source as OpenTypeFont;
        if (openType != null)
        {
            if (openType.GetTables().GetCharacterMap() != null)
                return openType.Encoding().GetGlyph(code);

            uint directIndex, cid;
            if (font.GetOwner() != null && font.IsSubset())
            {
                directIndex = 0u;
                cid = font.GetOwner().GetCMap().MapCode(code);
                if (font.GetWrappedTarget().GetCidToGidMap() != null)
                    directIndex = (uint)font.GetWrappedTarget().GetCidToGidMap().Map((int)cid);
                return new SymbolKey(directIndex);
            }

            return new SymbolKey(0u);
        }

        // The session is passed on so the substitution step uses this source rather than the
        // wrapper's own metrics.
        ScriptSession session = source as ScriptSession;
        if (session == null)
            return new SymbolKey(0u);
        return GetSubstitutedGlyph(font, session, code);
    }

    /// <summary>
    /// Only the character-map path applies here; there is no CMap or substitution fallback.
    /// </summary>
    public static GlyphInfo GetGlyph(SpectrumChannel channel, char code)
    {
        OpenTypeFont openType = channel.GetMetrics() as OpenTypeFont;
        if (openType != null && openType.GetTables().GetCharacterMap() != null)
            return openType.Encoding().GetGlyph(code);
        return new SymbolKey(0u);
    }

    public static GlyphInfo GetGlyph(IDocumentNode3 node, char code)
    {
        OpenTypeFont openType = node as OpenTypeFont;
        if (openType != null && openType.GetTables().GetCharacterMap() != null)
            return openType.Encoding().GetGlyph(code);
        return new SymbolKey(0u);
    }

    /// <summary>
    /// MetadataProvider3 metrics are tried before OpenTypeFont, and the final fallback is
    /// LabelValue2's empty instance rather than SymbolKey(0); IsMissingOrBlank accepts both.
    /// </summary>
    public static GlyphInfo GetGlyph(IFontHost host, char code)
    {
        MetadataProvider3 provider = host.GetMetrics() as MetadataProvider3;
        if (provider != null)
            return provider.Encoding().GetGlyph(code);

        if (host.GetMetrics() is OpenTypeFont)
            return GetGlyph(host.GetMetrics(), code);
        return LabelValue2.GetEmptyInstance();
    }

    public static bool HasSymbolicFlag(IFontHost host)
    {
        // A host without a descriptor counts as non-symbolic.
        if (host.GetDescriptor() == null)
            return false;
        return (host.GetDescriptor().GetFlags() & FontFlags.Symbolic) != 0;
    }

    /// <summary>
    /// Wraps the host metrics as TrueType and copies bounding box, ascent and descent into both the
    /// regular and typo metrics. The OS/2 Win descent is stored as a magnitude, so a descent of
    /// -212 becomes 212.
    /// </summary>
    public static OpenTypeFont CreateTrueTypeCopy(IFontHost host)
    {
        OpenTypeFont font = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, (PdfElement)host.GetMetrics(), new ToggleState4(true));
        font.FontSet().SetBoundingBox(host.GetMetrics().FontSet().GetBoundingBox());
        font.FontSet().SetDescent(host.GetMetrics().FontSet().GetDescent());
        font.FontSet().SetAscent(host.GetMetrics().FontSet().GetAscent());
        font.FontSet().SetTypoAscender(host.GetMetrics().FontSet().GetAscent());
        font.FontSet().SetTypoDescender(host.GetMetrics().FontSet().GetDescent());
        string name;
        // An author name already on the wrapped copy is preferred over the host's PostScript name
        // as the base for the subset tag.
        if (font.Author() != null)
            name = font.Author();
        else
            name = host.GetPostScriptName();
        font.GetTables().GetOs2Table().SetWinAscent((ushort)host.GetMetrics().FontSet().GetAscent());
        font.GetTables().GetOs2Table().SetWinDescent((ushort)Math.Abs(host.GetMetrics().FontSet().GetDescent()));
        // The tagged name must be set before the name records below read it back through Author();
        // with the order swapped, family and unique identifier would carry the untagged name.
        font.SetAuthor(FontResource.GenerateSubsetTag(name));
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FontFamily, font.Author());
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.UniqueIdentifier, font.Author());
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Description, host.GetFamilyName());
        return font;
    }

    /// <summary>
    /// Differs from the overload above in two ways: the copy wraps source instead of the host's
    /// metrics, and the tag is always built from the host's PostScript name.
    /// </summary>
    public static OpenTypeFont CreateTrueTypeCopy(IFontHost host, IDocumentNode3 source)
    {
        OpenTypeFont font = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, (PdfElement)source, new ToggleState4(true));
        font.FontSet().SetBoundingBox(source.FontSet().GetBoundingBox());
        font.FontSet().SetDescent(source.FontSet().GetDescent());
        font.FontSet().SetAscent(source.FontSet().GetAscent());
        font.FontSet().SetTypoAscender(source.FontSet().GetAscent());
        font.FontSet().SetTypoDescender(source.FontSet().GetDescent());
        font.GetTables().GetOs2Table().SetWinAscent((ushort)source.FontSet().GetAscent());
        font.GetTables().GetOs2Table().SetWinDescent((ushort)Math.Abs(source.FontSet().GetDescent()));
        font.SetAuthor(FontResource.GenerateSubsetTag(host.GetPostScriptName()));
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FontFamily, font.Author());
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.UniqueIdentifier, font.Author());
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Description, host.GetFamilyName());
        return font;
    }

    public static void RenderPageContent(SignatureSlot slot, OpenTypeFont font)
    {
        // The page whose resources receive the font is the one named by the first entry of the
        // collector's code list.
        int pageNumber = slot.Collector.GetCodeList()[0];
        IDocumentNodeMap resources = slot.Layout.GetDocument().Pages.GetPage(pageNumber).Resources.NodeMap;
        try
        {
            // A failed header recalculation is ignored, so embedding still goes ahead with the
            // header values already present.
            font.GetTables().GetHeader().Recalculate();
        }
        catch (Exception ex)
        {
            CommonHelpers.IgnoreException(ex);
        }

        IContentNode fontFile;
        try
        {
            // If building the font file fails, a warning is recorded and the method returns before
            // the collector's tagged element is touched.
            fontFile = new FontFile((DocumentContext)resources, font);
        }
        catch (Exception)
        {
            slot.Options.AddWarning(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581142269), slot.Collector.GetContent().GetReference(), slot.PageIndex, string.Format(StringDecoder2.GetString(1581142257), slot.Collector.GetContent().GetPostScriptName()), true);
            return;
        }

        PdfFontWrapper wrapper = new PdfFontWrapper(fontFile);
        // The used-name set is only added to while it is not frozen; once frozen, the font is
        // still embedded but its name is not recorded.
        if (!slot.Layout.GetDocument().Core.GetSettingsNode().GetResolvedSettings().GetFontCache().GetUsedFontNames().IsFrozen())
        {
            slot.Layout.GetDocument().Core.GetSettingsNode().GetResolvedSettings().GetFontCache().GetUsedFontNames().Add(fontFile.GetMetrics().Author());
        }

        // The wrapper is marked embedded before Embed runs; UpdateUsable and Reload then refresh
        // the font file from the embedded data.
        wrapper.MarkEmbedded();
        try
        {
            HandlerFactory2.CreateContainer(slot.Layout.GetServices()).Embed((FontResource)wrapper, font);
            ((FontResource)fontFile).UpdateUsable();
            ((FontResource)fontFile).Reload();
        }
        catch (Exception)
        {
            slot.Options.AddWarning(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581142269), slot.Collector.GetContent().GetReference(), slot.PageIndex, string.Format(StringDecoder2.GetString(1581142257), slot.Collector.GetContent().GetPostScriptName()), true);
            return;
        }

        // Reached only when construction and embedding both succeeded, so the collector never
        // points at a half-built wrapper.
        slot.Collector.SetTaggedElement(wrapper);
    }

    /// <summary>
    /// Unlike RenderPageContent, failures here throw ConvertException wrapping the cause, and
    /// embedding happens only when the collector's content is a subset font; a non-subset font is
    /// tagged without being embedded.
    /// </summary>
    public static void ImportPageResources(SignatureSlot slot, IDocumentNode3 font, out PdfFontWrapper wrapper, out FontFile fontFile)
    {
        wrapper = null;
        IDocumentNodeMap resources = slot.Layout.GetDocument().Pages[slot.Collector.GetCodeList()[0]].Resources.NodeMap;
        IFontHost content = slot.Collector.GetContent();
        try
        {
            fontFile = new FontFile((DocumentContext)resources, font);
        }
        catch (Exception ex)
        {
            throw new DraneZo.ConvertException(StringDecoder2.GetString(1581142202), ex);
        }

        wrapper = new PdfFontWrapper(fontFile);
        if (content.IsSubset())
        {
            if (!slot.Layout.GetDocument().Core.GetSettingsNode().GetResolvedSettings().GetFontCache().GetUsedFontNames().IsFrozen())
            {
                slot.Layout.GetDocument().Core.GetSettingsNode().GetResolvedSettings().GetFontCache().GetUsedFontNames().Add(fontFile.GetMetrics().Author());
            }

            wrapper.MarkEmbedded();
            try
            {
                HandlerFactory2.CreateContainer(slot.Layout.GetServices()).Embed((FontResource)wrapper, font);
                fontFile.UpdateUsable();
                fontFile.Reload();
            }
            catch (Exception ex)
            {
                throw new DraneZo.ConvertException(StringDecoder2.GetString(1581142879), ex);
            }
        }

        slot.Collector.SetTaggedElement(wrapper);
    }

    /// <summary>
    /// Any import failure, ConvertException or not, becomes the same warning carrying the caller's
    /// context and the element's reference. On success, each collected run's values are written
    /// into the new font file's glyph table.
    /// </summary>
    public static void ProcessSelectedItems(SignatureSlot slot, BoundElement element, IDocumentNode3 font, string context)
    {
        FontFile fontFile;
        try
        {
            PdfFontWrapper wrapper;
            ImportPageResources(slot, font, out wrapper, out fontFile);
        }
        catch (DraneZo.ConvertException)
        {
            slot.Options.AddWarning(StringDecoder2.GetString(1580487510), context, element.GetReference(), slot.PageIndex, string.Format(StringDecoder2.GetString(1581142911), element.GetPostScriptName()), true);
            return;
        }
        catch (Exception)
        {
            slot.Options.AddWarning(StringDecoder2.GetString(1580487510), context, element.GetReference(), slot.PageIndex, string.Format(StringDecoder2.GetString(1581142911), element.GetPostScriptName()), true);
            return;
        }

        foreach (SegmentInfo2 segment in CollectTextRuns(slot.Collector))
        {
            fontFile.GlyphTable().SetWidth(segment.depth, segment.scale);
        }
    }

    /// <summary>
    /// Builds one segment per collector glyph key that resolves to a glyph with a usable width.
    /// Keys without a glyph are resolved through the resources encoding using their font id, and
    /// the result is stored back on the key, so later passes see it.
    /// </summary>
    public static List<SegmentInfo2> CollectTextRuns(TextCollector2 collector)
    {
        IDocumentNode3 resources = collector.GetResources();
        List<SegmentInfo2> segments = new List<SegmentInfo2>();
        foreach (FontCharacterKey key in collector.GetGlyphs())
        {
            if (key.GetStyle() == null)
            {
                GlyphInfo glyph = resources.Encoding().GetGlyph((ushort)key.GetFontId()) as SymbolKey;
                // Lookups that are not a SymbolKey or are the empty SymbolKey are skipped, and no
                // segment is produced for them.
                if (glyph == null || glyph == SymbolKey.GetEmpty())
                    continue;
                key.SetStyle(glyph);
            }

            double width = UnitMath.Measure(resources, key.GetStyle());
            // A width within 0.1 of -1 is read as no width and skipped; for example, -1.05 is
            // skipped, while -0.85 is converted and kept.
            if (!CommonHelpers.IsWithinTolerance(width, -1d, 0.1))
            {
                width = UnitMath.ConvertToUnits(width, resources);
                segments.Add(new SegmentInfo2((int)key.GetFontId(), width, key.GetStyle(), (int)((SymbolKey)key.GetStyle()).GetRawValue()));
            }
        }

        return segments;
    }

    /// <summary>
    /// Maps the code through the owner's CMap, then through the font object's substitution table; a
    /// zero at either step returns glyph 0. Example: code to 7, 7 substituted to 25, unlocked
    /// session gives SymbolKey(25). The only caller reaches this after confirming the metrics are a
    /// ScriptSession.
    /// </summary>
    private static GlyphInfo GetSubstitutedGlyph(PdfFontWrapper font, char code)
    {
        uint index = font.GetOwner().GetCMap().MapCode(code);
        if (index == 0u)
            return new SymbolKey(0u);

        int substitution = font.GetFontObject().GetSubstitutionTable().Substitute(index);
        if (substitution == 0)
            return new SymbolKey(0u);

        ScriptSession session = font.GetMetrics() as ScriptSession;
        GlyphInfo result;
        // A locked session resolves the substituted index through its own encoding; otherwise the
        // index is wrapped directly as a glyph key.
        if (session.IsLocked())
            result = session.Encoding().GetGlyph((ushort)substitution);
        else
            result = new SymbolKey((uint)substitution);
        return result;
    }

    /// <summary>
    /// Same chain as the overload above, with the session supplied by the caller instead of read
    /// from the wrapper's metrics.
    /// </summary>
    private static GlyphInfo GetSubstitutedGlyph(PdfFontWrapper font, ScriptSession session, char code)
    {
        uint index = font.GetOwner().GetCMap().MapCode(code);
        if (index == 0u)
            return new SymbolKey(0u);

        int substitution = font.GetFontObject().GetSubstitutionTable().Substitute(index);
        if (substitution == 0)
            return new SymbolKey(0u);

        GlyphInfo result;
        if (session.IsLocked())
            result = session.Encoding().GetGlyph((ushort)substitution);
        else
            result = new SymbolKey((uint)substitution);
        return result;
    }

    /// <summary>
    /// Returns the host itself when it is a wrapper, a FontFile's parent font otherwise, and null
    /// for any other host.
    /// </summary>
    public static PdfFontWrapper ResolveCanvas(IFontHost host)
    {
        PdfFontWrapper wrapper = host as PdfFontWrapper;
        if (wrapper == null && host is FontFile)
            wrapper = (PdfFontWrapper)((FontFile)host).ParentFont();
        return wrapper;
    }

    /// <summary>
    /// True only when the element has a parent that reports HasYuv and whose string form equals one
    /// of three stored names.
    /// </summary>
    public static bool IsSpecialFontName(BoundElement element)
    {
        if (element.GetParent() == null)
            return false;
        if (!element.GetParent().HasYuv())
            return false;
        if (element.GetParent().ToString().Equals(StringDecoder2.GetString(1580230329)))
            return true;
        if (!element.GetParent().ToString().Equals(StringDecoder2.GetString(1581148388)))
            return element.GetParent().ToString().Equals(StringDecoder2.GetString(1581148312));
        return true;
    }

    /// <summary>
    /// False when the descriptor, its category or its variant is missing; otherwise the category
    /// must match one stored name and the variant one of four.
    /// </summary>
    public static bool IsSupportedFormField(PdfFontWrapper font)
    {
        FontDescriptorData descriptor = font.GetWrappedTarget().FontDescriptor();
        if (descriptor == null || (descriptor.GetCategory() == null || descriptor.GetVariant() == null))
            return false;
        if (!descriptor.GetCategory().GetText().Equals(StringDecoder2.GetString(1580293240)))
            return false;

        string variant = descriptor.GetVariant().GetText();
        if (!variant.Equals(StringDecoder2.GetString(1581149390)))
        {
            if (!variant.Equals(StringDecoder2.GetString(1581149237)) && !variant.Equals(StringDecoder2.GetString(1581149203)))
                return variant.Equals(StringDecoder2.GetString(1581149222));
        }

        return true;
    }

    /// <summary>
    /// A null cursor or name gives false; otherwise the cursor's text must equal the name exactly.
    /// </summary>
    public static bool HasNameEquals(ITextCursor cursor, string name)
    {
        if (cursor == null || name == null)
            return false;
        return cursor.GetText().Equals(name);
    }

    /// <summary>
    /// Same null rule as HasNameEquals, but the comparison is against ReadToken() rather than
    /// GetText().
    /// </summary>
    public static bool HasFontNameEquals(ITextCursor cursor, string name)
    {
        if (cursor == null || name == null)
            return false;
        return cursor.ReadToken().Equals(name);
    }

    /// <summary>
    /// Only SpectrumChannel hosts qualify; an unset format gives false, OTF gives false, and every
    /// other format counts as TrueType.
    /// </summary>
    public static bool IsTrueTypeFont(IFontHost host, FontFile2 fontFile)
    {
        if (!(host is SpectrumChannel))
            return false;
        if (fontFile.GetFormat() == default(FontFormat))
            return false;
        if (fontFile.GetFormat() != FontFormat.OTF)
            return true;
        return false;
    }

    public static void RegisterFont(BoundElement element, IDocumentNode3 resources, SignatureSlot slot)
    {
        // The font stream is created first; embedding is switched on if it was off, the element is
        // registered with the collector's loaded font, and its context joins the embedded-name set
        // without a frozen check before the collector takes the stream.
        PdfStream stream = slot.Layout.GetStreamFactory().CreateFontStream(element, resources);
        if (!slot.Layout.GetEmbeddingState().IsEnabled())
            slot.Layout.GetEmbeddingState().SetEnabled(true);
        slot.Collector.GetFeatureFlags().SetEnabled(true);
        slot.Layout.GetFontRegistry().Register(element, slot.Collector.LoadFont());
        slot.Layout.GetDocument().Core.GetSettingsNode().GetResolvedSettings().GetFontCache().GetEmbeddedFontNames().Add(element.Context());
        slot.Collector.SetFont(stream);
    }

    /// <summary>
    /// Registers the node together with the collector, does not touch the embedded-name set, and
    /// also gives the collector the resources.
    /// </summary>
    public static void RegisterFont(IContentNode node, IDocumentNode3 resources, SignatureSlot slot)
    {
        PdfStream stream = slot.Layout.GetStreamFactory().CreateFontStream(node, resources);
        if (!slot.Layout.GetEmbeddingState().IsEnabled())
            slot.Layout.GetEmbeddingState().SetEnabled(true);
        slot.Collector.GetFeatureFlags().SetEnabled(true);
        slot.Layout.GetFontRegistry().Register(node, slot.Collector.LoadFont(), slot.Collector);
        slot.Collector.SetFont(stream);
        slot.Collector.SetResources(resources);
    }

    /// <summary>
    /// Returns null unless the metrics are OpenType and the horizontal header, header, max profile
    /// and name tables are all present, since glyph output is built from them.
    /// </summary>
    public static IDocumentElement CreateTextStyle(SpectrumChannel channel, bool flag)
    {
        OpenTypeFont font = channel.GetMetrics() as OpenTypeFont;
        if (font == null)
            return null;
        if (font.GetTables() == null)
            return null;
        if (font.GetTables().GetHorizontalHeader() == null)
            return null;
        if (font.GetTables().GetHeader() == null)
            return null;
        if (font.GetTables().GetMaxProfile() == null)
            return null;
        if (font.GetTables().GetNameTable() == null)
            return null;
        return PdfObjectFactory.CreateFontGlyphs(font, channel, flag);
    }

    /// <summary>
    /// Same table checks as CreateTextStyle, applied to source instead of the channel's metrics,
    /// with the host passed on to the factory.
    /// </summary>
    public static IDocumentElement CreateTextStyleFromSource(IFontHost host, IDocumentNode3 source, bool flag)
    {
        OpenTypeFont font = source as OpenTypeFont;
        if (font == null)
            return null;
        if (font.GetTables() == null)
            return null;
        if (font.GetTables().GetHorizontalHeader() == null)
            return null;
        if (font.GetTables().GetHeader() == null)
            return null;
        if (font.GetTables().GetMaxProfile() == null)
            return null;
        if (font.GetTables().GetNameTable() == null)
            return null;
        return PdfObjectFactory.CreateFontGlyphs(font, host, flag);
    }

    public static void ApplyGlyphMappings(IFontHost host, OpenTypeFont target, FontCharacterKey[] keys, Dictionary<uint, FontCharacterKey> skipped)
    {
        IDocumentNode3 source = host.GetMetrics();
        bool symbolic = HasSymbolicFlag(host);
        foreach (FontCharacterKey key in keys)
        {
            // Keys whose font id is in skipped, or whose encoding entry is undefined, add nothing
            // to the target.
            if (!skipped.ContainsKey(key.GetFontId()) && FontEncodingProcessor.IsEncodingEntryDefined(key))
            {
                if (key.GetStyle() == null)
                {
                    // Non-symbolic fonts try a Unicode lookup first and fall back to the code
                    // lookup when it is missing or blank; symbolic fonts go straight to the code
                    // lookup.
                    GlyphInfo glyph = !symbolic ? source.Encoding().GetGlyphByUnicode(key.GetSymbol()) : null;
                    if (IsMissingOrBlank(glyph))
                        glyph = source.Encoding().GetGlyph(key.GetFontId());
                    key.SetStyle(glyph);
                }

                // A key whose glyph has no shape in the source adds no glyph record and no
                // mapping.
                ShapeContainer shape = source.GetGlyphSource().GetShape(key.GetStyle());
                if (shape != null)
                {
                    ushort glyphIndex = target.AddGlyphRecord(shape);
                    // Symbolic fonts also map the new glyph from the character code. Every copied
                    // glyph is then mapped from its Unicode value, or from its first index when
                    // that value is 0. Example: a symbolic key with code 0x41 and symbol 0 gets
                    // two mappings, 0x41 and indices[0].
                    if (symbolic)
                        target.Encoding().AddMapping(glyphIndex, key.GetFontId());
                    if (key.GetSymbol() != 0)
                        target.Encoding().AddMapping(glyphIndex, key.GetSymbol());
                    else
                        target.Encoding().AddMapping(glyphIndex, (uint)key.GetIndices()[0]);
                }
            }
        }
    }

    internal static void ConvertAndRender(IFontHost host, SignatureSlot slot)
    {
        // The copy is built from the host's metrics but tagged with the collector content's
        // PostScript name. The empty dictionary means no key is skipped while mappings are
        // applied.
        OpenTypeFont font = CreateTrueTypeCopy(slot.Collector.GetContent(), host.GetMetrics());
        ApplyGlyphMappings(host, font, slot.Collector.GetGlyphs(), new Dictionary<uint, FontCharacterKey>());
        RenderPageContent(slot, font);
    }
}
