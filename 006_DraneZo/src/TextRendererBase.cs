/*
 * Prepares and emits text-showing operations for a page renderer. The cursor-taking RenderElement
 * collects the glyphs a font uses into per-document subset fonts. It finds or creates a
 * FontResourceRegistry for the font, copies each glyph outline into a subset font and maps its
 * character code there, and creating subset fonts goes through CreateSubsetFont.
 * RenderTextFragment lays out one text fragment: it splits the glyph runs into segments per target
 * font, measures each, and hands each to WriteTextSegment, which builds a part and then calls the
 * canvas state's translation with the part's extent. Fonts that are ResourceElement instances take
 * a separate path that runs each glyph's own content stream. The registries and caches are shared
 * through renderer.GetContent(), so every call for the same document sees what earlier calls
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal abstract class TextRendererBase : OperatorBase
{
    /// <summary>
    /// Entry point without a cursor; derived operators supply it, and the protected cursor overload
    /// below does the collecting work.
    /// </summary>
    public abstract void RenderElement(PageRenderer2 renderer, IFontHost font);

    /// <summary>
    /// Moves the canvas down by the value read from the canvas state, passing (0, -value) to the
    /// canvas call. For example, a value of 9.5 becomes a shift of (0, -9.5).
    /// </summary>
    protected void ShiftByAscent(PageRenderer2 renderer)
    {
        float ascent = (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b().__ndcb45146e6ecafae50300f22();
        renderer.GetCanvas().__n2bfdbb0e27cd2a1eb0a78b97(0f, 0f - ascent);
    }

    /// <summary>
    /// Picks ascent and descent from the font's FontSet, each preferring a first metric and falling
    /// back to a second. The ascent is taken only when a metric is positive, and the descent when a
    /// metric is nonzero in either sign. If neither applies, the value stays 0. For example, a
    /// first ascent of 0 and a second of 880 gives 880. An OpenTypeFont with a fallback font
    /// overrides both values with the fallback's first metrics, unconditionally.
    /// </summary>
    private void GetAscentDescent(IDocumentNode3 metrics, out double ascent, out double descent)
    {
        ascent = 0.0;
        descent = 0.0;
        if (metrics.FontSet().__na6e30ea0d6012482827e9314() > 0.0)
        {
            ascent = metrics.FontSet().__na6e30ea0d6012482827e9314();
        }
        else if (metrics.FontSet().__n7c2c5e0dcc9af07cd36a59fa() > 0.0)
        {
            ascent = metrics.FontSet().__n7c2c5e0dcc9af07cd36a59fa();
        }
        if (Math.Abs(metrics.FontSet().__n0311219521379f23c0428b12()) > 0.0)
        {
            descent = metrics.FontSet().__n0311219521379f23c0428b12();
        }
        else if (Math.Abs(metrics.FontSet().__n8f2597b1149621a2e1d73bbf()) > 0.0)
        {
            descent = metrics.FontSet().__n8f2597b1149621a2e1d73bbf();
        }
        if (metrics is OpenTypeFont)
        {
            OpenTypeFont openTypeFont = metrics as OpenTypeFont;
            if (openTypeFont.GetFallbackFont() != null)
            {
                ascent = openTypeFont.GetFallbackFont().FontSet().__na6e30ea0d6012482827e9314();
                descent = openTypeFont.GetFallbackFont().FontSet().__n0311219521379f23c0428b12();
            }
        }
    }

    /// <summary>
    /// Registers the glyphs that the cursor's text uses so they can be embedded. Fonts that are
    /// ResourceElement are skipped entirely. Fonts whose metrics are not ValueNode2 get a subset
    /// font that receives copies of the glyph outlines. Other fonts only get a substitution font
    /// registered the first time they are seen.
    /// </summary>
    protected virtual void RenderElement(PageRenderer2 renderer, IFontHost font, ITextCursor cursor)
    {
        IFontHost host = font;
        if (host is ResourceElement)
        {
            return;
        }
        string familyName = host.GetFamilyName();
        // When the family-name cache has any entries and already holds an OpenTypeFont for this
        // family, the font has been handled elsewhere and nothing more is collected.
        if (renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().anke()
                .ankr().Count > 0)
        {
            renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().anke()
                .__nc7632b049fb7ba6c806e6306(familyName, out OpenTypeFont cachedFont);
            if (cachedFont != null)
            {
                return;
            }
        }
        // Adds a numeric entry to the font's resource dictionary once, and only if the key is
        // absent. The cast assumes any host reaching this condition is a FontResource.
        if (host.__nc60cc3f67e48acf5ebd0111e() != null &&
            host.__nc60cc3f67e48acf5ebd0111e().__n487e1e1f9c58859e72abdc25() &&
            !((FontResource)(object)host).GetResourceDict().ContainsKey(StringDecoder2.GetString(1581179638)))
        {
            ((FontResource)(object)host).GetResourceDict().SetChild(StringDecoder2.GetString(1581179638),
                (IStreamObject)PdfObjectFactory.CreateNumber(host.__nc60cc3f67e48acf5ebd0111e().__ndfbeef559bddcc1ea6dd1dad()
                    .__n36ed031f86baed71a7a0b0b7()));
        }
        // The subset path. Its registry is keyed by the host font, so repeated calls for the same
        // font reuse the first subset font, which is index 0 of the registry.
        if (!(host.GetMetrics() is ValueNode2))
        {
            SelectionBatch batch = host.__nc5825a50a02961b3892fcc36().__n3cddbd1001a4817cc3a10e2f();
            batch?.AddToBatch((PdfElement)host.GetMetrics());
            OpenTypeFont subsetFont;
            if (renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankc()
                    .__nc7632b049fb7ba6c806e6306(host, out FontResourceRegistry registry))
            {
                subsetFont = registry.GetResources()[0];
            }
            else
            {
                // First use of this font in the document: build a subset font, reusing the source
                // font when the renderer reports IsFlattened, and register it so later runs find
                // it at index 0.
                subsetFont = CreateSubsetFont(renderer, host, renderer.IsFlattened());
                registry = new FontResourceRegistry(host, subsetFont);
                renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankc()
                    .__nf1cc5f0375f120d584a2227d(host, registry);
            }

            ITextLayout layout = host.GetTextLayout();
            // A cursor without state gets the font's text layout as its state, but only when the
            // metrics expose an encoding. Later code reads the cursor through that state.
            if (cursor.GetState() == null &&
                font.GetMetrics().Encoding() != null)
            {
                cursor.SetState(font.GetTextLayout());
            }

            GlyphInfo[] glyphs = layout.GetSpans(cursor);
            string text = host.GetSubstring(cursor, true);
            // A glyph count that differs from the character count means the simple
            // one-glyph-per-character walk below cannot pair them. A pipeline step from the parent
            // context, if one is offered, then processes the whole run and this method returns.
            if (glyphs.Length != text.Length && renderer.GetParentContext() != null)
            {
                IPipelineStep step = renderer.GetParentContext().__nd39ad757e577ec97206c992e(host, subsetFont);
                if (step != null)
                {
                    step.Process(cursor, glyphs, renderer,
                        registry.FindWrapper(subsetFont.Author()));
                    return;
                }
            }

            // A run such as glyphs [g, g, g] for text "abc" (the same glyph standing for different
            // characters) turns off clipped mode for the rest of this render. In that mode codes
            // would be reassigned per glyph.
            if (renderer.IsClipped() && HasRepeatedGlyphForDistinctText(glyphs, cursor.ReadToken()))
            {
                renderer.SetClipped(false);
            }

            // position indexes the text string in step with the glyphs. Every path that consumes a
            // character advances it, including the missing-glyph, null-shape and exception paths.
            int position = 0;
            foreach (GlyphInfo glyph in glyphs)
            {
                // Glyphs beyond the end of the text have no character to map and are skipped, not
                // treated as errors.
                if (position >= text.Length)
                {
                    continue;
                }

                // Null or empty glyphs are recorded as missing characters and skipped. The
                // exception is a non-embedded font whose raw code is 0 while the text has a real
                // character there, which continues to the outline lookup.
                if (glyph == null || glyph == SymbolKey.GetEmpty() ||
                    glyph == LabelValue2.GetEmptyInstance())
                {
                    if (!IsZeroCodeWithText(host, glyph, position, cursor, text))
                    {
                        RecordMissingCharacter(host, text[position], renderer);
                        position++;
                        continue;
                    }
                }

                ShapeContainer shape = null;
                try
                {
                    // Looks up the glyph's outline in the source font. A null result or an
                    // exception consumes the character without adding a glyph.
                    shape = host.GetMetrics().__n9fb6c0d7dbe8a663769fabd7()
                        .__nd04cf4932fefe935aafe3d7d(glyph);
                    if (shape == null)
                    {
                        position++;
                    }
                    else if (shape.GetBounds().GetMinX() == 0.0 && shape.GetBounds().GetMaxX() == 0.0 &&
                             shape.GetBounds().GetMinY() == 0.0 && shape.GetBounds().GetMaxY() == 0.0)
                    {
                        // An outline whose bounds are all zero gets the subset font's own bounds
                        // instead. For example, a space glyph with box (0,0,0,0) takes the
                        // font-wide box.
                        shape.SetBounds(subsetFont.FontSet().__nf0595af6786964ea70a32d4c());
                    }
                }
                catch (Exception)
                {
                    position++;
                }

                if (shape == null)
                {
                    continue;
                }

                // code starts as the text character. In clipped mode it may be rewritten below to
                // the code actually assigned in the chosen subset font.
                char code = text[position];
                if (renderer.IsClipped())
                {
                    bool unmapped = false;
                    // Tries each subset font in the registry in order and stops at the first whose
                    // encoder assigns the glyph a code. The iteration where i equals Count creates
                    // a fresh subset font, without reusing the source, and appends it, so a glyph
                    // that fits nowhere gets a new font.
                    for (int i = 0; i <= registry.GetResources().Count; i++)
                    {
                        if (i == registry.GetResources().Count)
                        {
                            subsetFont = CreateSubsetFont(renderer, host, false);
                            registry.AddResource(subsetFont);
                        }
                        else
                        {
                            subsetFont = registry.GetResources()[i];
                        }

                        GlyphEncoder encoder = registry.FindWrapper(subsetFont.Author());
                        char previousCode = code;
                        // For PPTX output with a font flagged Symbol, the code is moved into the
                        // 0xF000 block. For example, 'A' (65) becomes 61505 (0xF041).
                        if (renderer.GetOutputFormat() == DraneZo.SaveFormat.Pptx &&
                            host.__nd86d8eada2174952ac675c12() != null &&
                            host.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() == FontFlags.Symbol)
                        {
                            code = (char)(61440 + text[position]);
                        }

                        // AssignCodeChecked may change code through ref. remapped reports that a
                        // different code was chosen, and unmapped reports that this subset font
                        // had no room.
                        encoder.AssignCodeChecked(glyph, ref code, renderer.GetOutputFormat(), out bool remapped, out unmapped);
                        if (!unmapped)
                        {
                            // When a SymbolKey glyph was given a new code, the (3, 8) record of
                            // the subset font is told to map the glyph's raw value to that code.
                            // This is the same pair that CreateSubsetFont sets up in clipped mode.
                            if (previousCode != code && remapped && glyph is SymbolKey)
                            {
                                ComponentRecord2 record = subsetFont.GetTables().eddd().dryf(3, 8)[0];
                                if (record != null)
                                {
                                    record.OnRange((ushort)((SymbolKey)glyph).GetRawValue(), code);
                                }
                            }
                            break;
                        }
                    }
                }

                // Adds the outline to the chosen subset font only if its encoding does not already
                // resolve the code. Repeated characters therefore add one glyph record, not one
                // per occurrence.
                GlyphInfo encoded = subsetFont.Encoding().__n7dd6a0aaf2d9bdce9a3cfea3(code);
                if (encoded == null || encoded == SymbolKey.GetEmpty() || encoded == LabelValue2.GetEmptyInstance())
                {
                    ushort glyphId = subsetFont.AddGlyphRecord(shape);
                    subsetFont.Encoding().__n05e90b80aeaa85553735c909(glyphId, code);
                }

                position++;
            }

            return;
        }

        // Path for ValueNode2 metrics. No outlines are copied; the first time the font is seen, a
        // substitution font from FontResolver8 is parsed and registered for it.
        if (!renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankc()
                .__nc7632b049fb7ba6c806e6306(host, out FontResourceRegistry existingRegistry))
        {
            OpenTypeFont substitute = (OpenTypeFont)PdfElement.FromSource(FontResolver8.GetSubstitutionForFont(host).hlgb());
            if (existingRegistry == null)
            {
                existingRegistry = new FontResourceRegistry(host);
            }

            existingRegistry.AddResource(substitute);
            renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankc()
                .__nf1cc5f0375f120d584a2227d(host, existingRegistry);
        }
    }

    /// <summary>
    /// Returns true only when there are at least two glyphs, every glyph compares equal with != to
    /// the first, and the text has at least two characters that are not all the same. For example,
    /// glyphs [g, g] with "ab" gives true, and with "aa" gives false.
    /// </summary>
    private bool HasRepeatedGlyphForDistinctText(GlyphInfo[] glyphs, string text)
    {
        if (glyphs.Length < 2)
        {
            return false;
        }

        GlyphInfo first = glyphs[0];
        for (int i = 1; i < glyphs.Length; i++)
        {
            if (glyphs[i] != first)
            {
                return false;
            }
        }

        if (string.IsNullOrEmpty(text) || text.Length < 2)
        {
            return false;
        }

        char firstChar = text[0];
        for (int i = 1; i < text.Length; i++)
        {
            if (text[i] != firstChar)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Puts a backslash before every character of value that appears in the decoded character set
    /// and copies all other characters unchanged. The result can be embedded in the pattern built
    /// in CreateSubsetFont.
    /// </summary>
    private string EscapePattern(string value)
    {
        var stringBuilder = new StringBuilder(value.Length);
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            if ((StringDecoder2.GetString(1581179551)).IndexOf(c) != -1)
            {
                stringBuilder.Append('\\');
            }

            stringBuilder.Append(c);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds a subset font. When reuseExisting is true, a TrueType source is used directly if it
    /// has all three of its tables, and a Type1 source is converted. Otherwise the metrics are
    /// wrapped as a new TrueType font. Ascent, descent, names and, in clipped mode, an extra (3, 8)
    /// record are then written into it.
    /// </summary>
    private OpenTypeFont CreateSubsetFont(PageRenderer2 renderer, IFontHost font, bool reuseExisting)
    {
        OpenTypeFont subsetFont = null;
        if (reuseExisting)
        {
            switch (font.GetMetrics().Id())
            {
                case FontFormat.TrueType:
                {
                    subsetFont = (OpenTypeFont)font.GetMetrics();
                    // A TrueType source missing any of these tables cannot be reused; the null
                    // result sends it to the wrapping step below.
                    if (subsetFont.GetTables().eddd() == null ||
                        subsetFont.GetTables().eddv() == null ||
                        subsetFont.GetTables().edcx() == null)
                    {
                        subsetFont = null;
                    }

                    break;
                }
                case FontFormat.Type1:
                    subsetFont = new aum((PdfElement)font.GetMetrics()).__n943e6645fc2105317a632c45();
                    break;
            }
        }

        if (subsetFont == null)
        {
            subsetFont = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, (PdfElement)font.GetMetrics(), (ConversionOptions3)new ToggleState4(true));
        }

        // Raises the value read by dbxj on that table to 255 when it is lower and never lowers it.
        // For example, 40 becomes 255, and 300 stays.
        if (subsetFont.GetTables().edcx().dbxj() < 255)
        {
            subsetFont.GetTables().edcx().dbxk(255);
        }

        // Ascent and descent come from the source metrics through GetAscentDescent. Each is
        // written twice, into two pairs of FontSet values.
        GetAscentDescent(font.GetMetrics(), out var ascent, out var descent);
        subsetFont.FontSet()
            .__ncefc53922e798e1e73ee6c61(font.GetMetrics().FontSet()
                .__n2491c46f2ae65192ad0a5db5());
        subsetFont.FontSet().__n101131527189f3320d9c2d96(ascent);
        subsetFont.FontSet().__n4a7ecdc36f12e116291ca717(descent);
        subsetFont.FontSet().__n5235d5ff107964c5591b1450(ascent);
        subsetFont.FontSet().__nf2e5602acb3f4f303ee9be6e(descent);
        // For non-zero format ids the table gets the ascent and the absolute descent as ushort.
        // For example, 905.0 and -212.0 become 905 and 212. For id zero this happens only when the
        // source OpenTypeFont lacks that table.
        if (font.GetMetrics().Id() != 0)
        {
            subsetFont.GetTables().eddv().fjmy((ushort)ascent);
            subsetFont.GetTables().eddv().fjna((ushort)Math.Abs(descent));
        }
        else
        {
            OpenTypeFont sourceFont = font.GetMetrics() as OpenTypeFont;
            if (sourceFont != null && sourceFont.GetTables() != null &&
                sourceFont.GetTables().eddv() == null)
            {
                subsetFont.GetTables().eddv().fjmy((ushort)ascent);
                subsetFont.GetTables().eddv().fjna((ushort)Math.Abs(descent));
            }
        }

        // Id zero is treated as an OpenTypeFont source, as the cast shows. When the source table's
        // fjmo value exceeds 127 and the subset's fjlp value is below 4, the subset value is set
        // to 64.
        if (font.GetMetrics().Id() == 0)
        {
            OpenTypeFont originalFont = (OpenTypeFont)font.GetMetrics();
            if (originalFont.GetTables().eddv() != null &&
                originalFont.GetTables().eddv().fjmo() > 127 &&
                subsetFont.GetTables().eddv().fjlp() < 4)
            {
                subsetFont.GetTables().eddv().fjmp(64);
            }
        }

        string name = font.GetPostScriptName();
        // The pattern is a decoded prefix followed by the escaped PostScript name. If the subset
        // font's existing Author does not match it, that Author becomes the base name for the tag
        // instead of the PostScript name.
        string pattern = StringDecoder2.GetString(1581179563) + EscapePattern(font.GetPostScriptName());
        if (subsetFont.Author() != null &&
            !RegexManager.HasMatch(subsetFont.Author(), pattern))
        {
            name = subsetFont.Author();
        }

        // The generated subset tag becomes the Author and is also stored as both the family and
        // unique-id name entries. The description entry keeps the source family name.
        subsetFont.SetAuthor(FontResource.GenerateSubsetTag(name));
        subsetFont.GetTables().edcv().SetResource(
            ResourceTable3.ResourceId.FontFamily, subsetFont.Author());
        subsetFont.GetTables().edcv().SetResource(
            ResourceTable3.ResourceId.UniqueId, subsetFont.Author());
        subsetFont.GetTables().edcv().SetResource(
            ResourceTable3.ResourceId.Description, font.GetFamilyName());
        if (renderer.IsClipped())
        {
            subsetFont.GetTables().eddd().dryd(3, 8, 4);
        }

        return subsetFont;
    }

    /// <summary>
    /// Renders one text fragment with the font from the current canvas state. spacing is a value in
    /// thousandths of the font size. When the fragment is split, it is applied only to the last
    /// segment, and on the ResourceElement path it moves the canvas state by -spacing/1000 times
    /// the size. The cursor is rewound at the end so callers can read it again.
    /// </summary>
    protected void RenderTextFragment(PageRenderer2 renderer, ITextCursor cursor, int spacing)
    {
        int requestedSpacing = spacing;
        IFontHost font = (IFontHost)renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n3e1b8c8a61482b540dc4ee56();
        if (font != null)
        {
            // When the rendering options enable it and the font offers a substitute cursor for the
            // current token, that cursor replaces the original for the rest of the method.
            if (renderer.GetRenderingOptions() != null && renderer.GetRenderingOptions().hknd() &&
                font.TryGetSpan(cursor.ReadToken(), out ITextCursor substituted, (IReadable)null) &&
                substituted != null)
            {
                cursor = substituted;
            }
        }

        font?.SetEncoding(renderer);
        IFontHost replacementFont = null;
        bool isType3 = font is ResourceElement;

        // Ordinary fonts take this path, and so do ResourceElement fonts when the renderer is
        // interpolating. The ResourceElement path in the else branch runs glyph procedures
        // instead.
        if (!isType3 || renderer.IsInterpolated())
        {
            if (font == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581179578));
            }

            bool isNotHtml = renderer.GetOutputFormat() != DraneZo.SaveFormat.Html;
            var segments = new List<KeyValuePair<ElementBinder, OpenTypeFont>>();
            IFontFactory2 factory = font.GetTextLayout() as IFontFactory2;
            ILayoutFactory layoutFactory = renderer.GetCanvas() as ILayoutFactory;
            ElementBinder binder;
            // When the canvas can create a layout index, the font is added to it once before text
            // runs are created, and the runs are created with the flag set to true. Otherwise the
            // flag is true for every output format except HTML.
            if (layoutFactory != null)
            {
                TwoLevelIndex index = layoutFactory.CreateLayout();
                if (!index.Contains(font))
                {
                    index.Add(font);
                }

                binder = factory.CreateTextRuns(cursor, true, index);
            }
            else
            {
                binder = factory.CreateTextRuns(cursor, isNotHtml);
            }

            IDocumentNode3 metrics = font.GetMetrics();
            FontResource fontResource = font as FontResource;
            PdfFontWrapper wrapper = font as PdfFontWrapper;
            // Subset fonts that are embedded, directly or through a PdfFontWrapper target, get
            // their run elements bound to the font metrics.
            if (fontResource != null && fontResource.IsSubset())
            {
                if (fontResource.IsEmbedded() ||
                    wrapper != null && wrapper.GetWrappedTarget().IsEmbedded())
                {
                    binder.BindElements(metrics);
                }
            }

            // With font analysis on, a matching font program replaces the resource's program.
            // metrics is then re-read, because GetMetrics now returns the new program, and the
            // elements are bound again.
            if (renderer.GetRenderingOptions() != null && renderer.GetRenderingOptions().AnalyzeFonts)
            {
                FontResource analyzed = font as FontResource;
                if (analyzed != null &&
                    FontMatcher3.GetInstance().TryGetFontInfo(binder.GetKey(), metrics, out FontFile2 fontFile, out INamedValue fontName))
                {
                    analyzed.ResetFontFile();
                    analyzed.ReplaceProgram(fontFile, fontName);
                    metrics = font.GetMetrics();
                    binder.BindElements(metrics);
                }
            }

            // Marked rendering splits the run into segments, each drawn with one subset font. The
            // registry comes from the family cache, which also sets a cached font, or else from
            // the per-font registry.
            if (renderer.IsMarked())
            {
                OpenTypeFont cachedFont = null;
                FontResourceRegistry registry = null;
                if (renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().anke()
                        .ankr().Count > 0)
                {
                    renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().anke()
                        .__nc7632b049fb7ba6c806e6306(font.GetFamilyName(), out cachedFont);
                    registry = new FontResourceRegistry(font, cachedFont);
                }

                if (cachedFont == null)
                {
                    renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec()
                        .ankd().__nc7632b049fb7ba6c806e6306(font, out registry);
                }

                // Without a registry, or for an interpolated ResourceElement font, a regular face
                // is looked up by the run text. The replacement font and registry are built from
                // it; if no face is found, the registry holds a null font and a null resource.
                if (registry == null || (isType3 && renderer.IsInterpolated()))
                {
                    IDocumentNode3 foundFont = FontResolver8.FindFont(binder.GetKey(), ElementKind6.Regular);
                    if (foundFont != null)
                    {
                        replacementFont = PdfObjectFactory.docu((DocumentContext)renderer.GetContent(), foundFont);
                    }

                    registry = new FontResourceRegistry(replacementFont);
                    registry.AddResource(foundFont as OpenTypeFont);
                }

                if (registry == null)
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581179578));
                }

                OpenTypeFont previousFont = null;
                ElementBinder current = new ElementBinder();
                current.SetElements(new List<GlyphInfo3>());
                int position = 0;
                // Walks the text and the run elements together and stops when the elements run
                // out. For each character it picks the registry font that already holds the glyph,
                // or index 0 when none does, and starts a new segment whenever that font changes.
                // For example, fonts A, A, B, A give three segments: "xx", "y", "z".
                foreach (char original in binder.GetKey())
                {
                    char mapped = original;
                    if (position == binder.GetElements().Count)
                    {
                        break;
                    }

                    GlyphInfo glyph = binder.GetElements()[position].__n1a3bbec46ae717d3d9cebf87();
                    OpenTypeFont targetFont = registry.FindResourceByUsage(glyph, original);
                    if (targetFont == null)
                    {
                        targetFont = registry.GetResources()[0];
                    }

                    if (renderer.IsClipped())
                    {
                        // In clipped mode the character is re-mapped through MapCharacter, so the
                        // segment key and encoding lookup use the code stored in the subset font.
                        mapped = MapCharacter(registry, original, mapped, glyph, targetFont, renderer.GetOutputFormat());
                    }

                    if (previousFont == null)
                    {
                        previousFont = targetFont;
                        segments.Add(new KeyValuePair<ElementBinder, OpenTypeFont>(current, targetFont));
                    }

                    if (previousFont != targetFont)
                    {
                        current = new ElementBinder();
                        current.SetElements(new List<GlyphInfo3>());
                        segments.Add(new KeyValuePair<ElementBinder, OpenTypeFont>(current, targetFont));
                    }

                    previousFont = targetFont;
                    // When the target font's encoding resolves the mapped character, the element
                    // is switched to that glyph. Otherwise the element keeps its original glyph.
                    GlyphInfo encoded = targetFont.Encoding().__n6c56795844fed1100412af61(mapped);
                    if (encoded != null && encoded != SymbolKey.GetEmpty() && encoded != LabelValue2.GetEmptyInstance())
                    {
                        binder.GetElements()[position].SetFont(encoded);
                    }

                    current.GetElements().Add(binder.GetElements()[position]);
                    current.SetKey(current.GetKey() + mapped);
                    position++;
                }
            }

            int segmentIndex = 0;
            double width;
            double height;
            CoordinatePair2[] offsets;
            bool horizontal;
            foreach (KeyValuePair<ElementBinder, OpenTypeFont> segment in segments)
            {
                // Only the final segment carries the requested spacing. For example, three
                // segments with spacing 250 get 0, 0 and 250.
                spacing = segments.Count > 0 && segmentIndex == segments.Count - 1 ? requestedSpacing : 0;
                ElementBinder segmentBinder = segment.Key;
                metrics = segment.Value;
                // Rebuilds the segment's text from each element's code cast to char. This string
                // is used only when the font has no IGlyphLayout and is measured with MeasureText.
                var segmentText = new StringBuilder(segmentBinder.GetElements().Count);
                foreach (GlyphInfo3 element in segmentBinder.GetElements())
                {
                    segmentText.Append((char)element.__nf88ebce98bcb57e1bec81f20());
                }

                IGlyphLayout glyphLayout = null;
                // Segments are measured with the replacement font's layout when a replacement was
                // found, else with the original font's. metrics here is the segment's
                // OpenTypeFont.
                if (replacementFont != null)
                {
                    glyphLayout = replacementFont as IGlyphLayout;
                }
                else
                {
                    glyphLayout = font as IGlyphLayout;
                }

                if (glyphLayout == null)
                {
                    horizontal = true;
                    width = font.MeasureText(
                        segmentText.ToString(), renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2(), out offsets);
                }
                else
                {
                    glyphLayout.IntegrateBands(metrics, segmentBinder,
                        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2(),
                        out width, out height, out offsets, out horizontal, true);
                }

                WriteTextSegment(renderer, font, segmentBinder, width, horizontal, offsets, metrics, spacing);
                segmentIndex++;
            }

            // No segments were built, either because rendering was not marked or because the run
            // was empty. The whole run is then measured and written once with the original
            // metrics.
            if (segments.Count == 0)
            {
                if (FontCatalog.aldb().aldh() &&
                    !string.IsNullOrEmpty(FontCatalog.aldb().aldf()))
                {
                    binder.BindElements(metrics);
                }

                IGlyphLayout fontLayout = font as IGlyphLayout;
                if (fontLayout == null)
                {
                    font.MeasureLayout(cursor,
                        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2(),
                        out width, out height, out offsets, out horizontal, true);
                }
                else
                {
                    fontLayout.IntegrateBands(metrics, binder,
                        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2(),
                        out width, out height, out offsets, out horizontal, true);
                }

                // An OpenTypeFont without an Author is named after the font's PostScript name
                // before the part is written.
                if (metrics is OpenTypeFont && metrics.Author() == null)
                {
                    metrics.SetAuthor(font.GetPostScriptName());
                }

                WriteTextSegment(renderer, font, binder, width, horizontal, offsets, metrics, spacing);
            }
        }
        else
        {
            // ResourceElement path: each named glyph present in the font's dictionary is drawn by
            // running its own content stream, then the canvas state is moved by its width.
            var type3Font = (ResourceElement)font;
            ITextLayout layout = font.GetTextLayout();
            GlyphInfo[] glyphs = layout.GetSpans(cursor);
            foreach (GlyphInfo glyph in glyphs)
            {
                if (glyph is LabelValue2)
                {
                    string glyphName = ((LabelValue2)glyph).GetText();
                    if (type3Font.__nff7c57adbde562141553fc56().ContainsKey(glyphName))
                    {
                        int code = ((TextKeyResolver)layout).GetKeyTable().__n37a885ca134f87d8a0cbf640(glyphName);
                        float glyphWidth;
                        // Codes at or above the start index read the width array at code minus
                        // start. For example, start 32 and code 65 read index 33. Lower codes use
                        // the value from __nc4352b6e44a8c6f97dedc629. The next line then adds a
                        // value read from the canvas state.
                        if (code >= type3Font.GetStartIndex())
                        {
                            int widthIndex = code - type3Font.GetStartIndex();
                            glyphWidth = ((INumericValue)type3Font.GetChildren()[widthIndex]).FloatValue();
                        }
                        else
                        {
                            glyphWidth = (float)type3Font.__nc4352b6e44a8c6f97dedc629();
                        }

                        glyphWidth += (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n8d1871164c7bc2d05494d85d();
                        // Glyph procedures are skipped in clip-only and invisible rendering modes.
                        // The width is still applied below, so positioning stays the same.
                        if (renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                .__ne19077ff5b0416710f396c5c() !=
                            TextRenderingMode.AddPathToClipping &&
                            renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                .__ne19077ff5b0416710f396c5c() !=
                            TextRenderingMode.Invisible)
                        {
                            try
                            {
                                // This call and the one in the outer finally are paired, so
                                // whatever these canvas calls set up for drawing is undone even
                                // when the procedure throws.
                                renderer.GetCanvas().__n3803ffce792e1cb7437a6da2();
                                renderer.GetCanvas().__ndc719b11354c9cffff4968cf(renderer.GetCanvas()
                                    .__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                                    .__n7dda3dacf7fd34948a623423(), renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                    .__n4341849be5229ab2265e78a8().__n1a8f4e715968b56c1a5877fc(),
                                    renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                                        .__n897e155db67331825e793a30(), renderer.GetCanvas()
                                        .__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                                        .__n6ae7e8c21e85dac7ef0ca451(), renderer.GetCanvas()
                                        .__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                                        .__n7df23bef628d667c75d6f298(), renderer.GetCanvas()
                                        .__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                                        .__ne811e80ad33df72d2229946d());
                                // Applies the font's style matrix scaled by size. Entries 0 to 3
                                // are multiplied by the size, entry 0 also by the state's scale
                                // value over 100, and entries 4 and 5 pass through unchanged. For
                                // example, [0.001,0,0,0.001,0,0] at size 12 and scale 100 gives
                                // [0.012,0,0,0.012,0,0].
                                renderer.GetCanvas().__ndc719b11354c9cffff4968cf(
                                    type3Font.GetStyle()[0].GetSm()
                                        .FloatValue() *
                                    (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                        .__nc9008f0d777122ab5d3ce67f() /
                                    100f *
                                    (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                        .__n1165a85bea730469be525ab2(),
                                    type3Font.GetStyle()[1].GetSm()
                                        .FloatValue() *
                                    (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                        .__n1165a85bea730469be525ab2(),
                                    type3Font.GetStyle()[2].GetSm()
                                        .FloatValue() *
                                    (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                        .__n1165a85bea730469be525ab2(),
                                    type3Font.GetStyle()[3].GetSm()
                                        .FloatValue() *
                                    (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                        .__n1165a85bea730469be525ab2(),
                                    type3Font.GetStyle()[4].GetSm()
                                        .FloatValue(),
                                    type3Font.GetStyle()[5].GetSm()
                                        .FloatValue());
                                PdfStream procedure = type3Font.__nff7c57adbde562141553fc56()
                                    .GetChild(glyphName).GetAbma();
                                IPageRenderer3 procedureRenderer = new DefaultRenderSettings();
                                procedureRenderer.__nf2cc7dced1d69c140164863a(true);
                                // The glyph procedure sees the font's own resources merged with
                                // the page content when the font has any. PushContent and
                                // PopContent bracket the render so the renderer's content is
                                // restored afterwards.
                                IDocumentNodeMap resources = type3Font.GetNodes() != null
                                    ? renderer.MergeResources(type3Font.GetNodes(),
                                        renderer.GetContent(), StringDecoder2.GetString(1580727635))
                                    : renderer.GetContent();
                                renderer.PushContent(resources);
                                try
                                {
                                    procedureRenderer.Render(
                                        renderer.GetPage(), (IStreamObject)procedure, resources, renderer);
                                }
                                finally
                                {
                                    renderer.PopContent();
                                }
                            }
                            finally
                            {
                                renderer.GetCanvas().__n62553842b68764284f883a44();
                            }
                        }

                        // Advance for one glyph: width × style[0] × size × scale / 100. For
                        // example, width 500, style[0] 0.001, size 12 and scale 100 move by 6.
                        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                            .__n0f5ac6b175a32638f83f0bd5(
                                glyphWidth *
                                type3Font.GetStyle()[0].GetSm()
                                    .FloatValue() *
                                (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                    .__n1165a85bea730469be525ab2() *
                                (float)renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                    .__nc9008f0d777122ab5d3ce67f() / 100f,
                                0f);
                    }
                }
            }

            // For example, spacing 250 at size 12 moves the state by -3 horizontally.
            if (spacing != 0)
            {
                renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
                    .__n0f5ac6b175a32638f83f0bd5(
                        (float)((double)(-(double)spacing) / 1000.0 *
                                renderer.GetCanvas().__n2084787146c36a112b7ad05b()
                                    .__n1165a85bea730469be525ab2()),
                        0f);
            }
        }

        cursor.Rewind();
    }

    /// <summary>
    /// Returns the code the target font uses for a character. Without an encoder the character is
    /// returned unchanged. For a non-embedded owner, the encoder's MapText result for the single
    /// glyph is used. For an embedded owner, only characters that are both invalid in XML and not a
    /// non-breaking space for the format are changed, to U+200B.
    /// </summary>
    private static char MapCharacter(FontResourceRegistry registry, char original, char mapped, GlyphInfo glyph, OpenTypeFont targetFont, DraneZo.SaveFormat format)
    {
        GlyphEncoder encoder = registry.FindWrapper(targetFont.Author());
        if (encoder == null)
        {
            return mapped;
        }

        if (!registry.GetOwner().IsEmbedded())
        {
            mapped = encoder.MapText(new GlyphInfo[] { glyph }, original.ToString())[0];
        }
        else if (!PdfUtility.IsValidXmlCharacter(original) && !PdfUtility.IsNonBreakingSpace(original, format))
        {
            mapped = '\u200b';
        }

        return mapped;
    }

    /// <summary>
    /// Writes one measured segment as a part on the canvas and then calls the canvas state's
    /// translation with the part's extent along the writing direction. wordSpacing is the value
    /// from __nc4352b6e44a8c6f97dedc629 × size / 1000; for example, 250 at size 12 gives 3.
    /// </summary>
    private void WriteTextSegment(PageRenderer2 renderer, IFontHost font, ElementBinder binder, double width, bool horizontal, CoordinatePair2[] offsets, IDocumentNode3 metrics, int spacing)
    {
        double wordSpacing = font.__nc4352b6e44a8c6f97dedc629() *
                     (double)renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2() /
                     1000.0;
        rbm flags = 0;
        if (font.IsVerticalLayout())
        {
            flags |= rbm.Vertical;
        }

        if (font.IsSubset())
        {
            flags |= rbm.Subset;
        }

        if (font.IsFixedPitch())
        {
            flags |= rbm.FixedPitch;
        }

        // Collects one offset per distinct character code. The single-byte flag depends on whether
        // the font's text layout is a TextFontHandler.
        var glyphOffsets = new Dictionary<int, CoordinatePair2>();
        CollectGlyphOffsets(renderer, font, binder, offsets, glyphOffsets, out var isSingleByte);
        IFontMetrics3 part = ObjectFactory6.CreateDocumentPart(renderer.GetCanvas(),
            metrics, binder, isSingleByte, width, glyphOffsets, flags, wordSpacing, spacing, horizontal);
        // Only when the draw state allows it is the part added to the canvas, and the resource
        // cache's gtbi flag is then set.
        if (renderer.GetDrawState().ewve())
        {
            renderer.GetCanvas()
                .__ndce01ee5182774ad131eb4a8(part,
                    font.__nc5825a50a02961b3892fcc36().__n3cddbd1001a4817cc3a10e2f());
            renderer.GetResourceCache().gtbi = true;
        }

        float shiftX = 0f;
        float shiftY = 0f;
        // Horizontal segments move along x by the difference of two part values; vertical ones
        // move along y by a different difference.
        if (horizontal)
        {
            shiftX = (float)(part.__n59df86c6cfab63c5e55ec028().__nb684621e304be0aa970c8b02() -
                   part.__n59df86c6cfab63c5e55ec028().__n047a4406ce01891492f58763());
        }
        else
        {
            shiftY = (float)part.__n59df86c6cfab63c5e55ec028().__n79a48a04b72e6d0f06b61819() -
                   (float)part.__n59df86c6cfab63c5e55ec028().__n047a4406ce01891492f58763();
        }

        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n4341849be5229ab2265e78a8()
            .__n0f5ac6b175a32638f83f0bd5(shiftX, shiftY);
    }

    /// <summary>
    /// Cursor-based form. Codes come from ReadLine one per character when the cursor has no
    /// TextFontHandler state, and are marked single-byte. Otherwise they come from the cursor
    /// source's code array and are marked multi-byte.
    /// </summary>
    private void CollectGlyphOffsets(PageRenderer2 renderer, ITextCursor cursor, IFontHost font, GlyphInfo[] glyphs, CoordinatePair2[] offsets,
        Dictionary<int, CoordinatePair2> glyphOffsets, out uint[] codes, out bool isSingleByte)
    {
        if (cursor.GetState() == null || !(cursor.GetState() is TextFontHandler))
        {
            codes = new uint[cursor.ReadLine().Length];
            for (int i = 0; i < cursor.ReadLine().Length; i++)
            {
                AddGlyphOffset(i, (uint)cursor.ReadLine()[i], renderer, cursor, font, glyphs, offsets, glyphOffsets);
                codes[i] = cursor.ReadLine()[i];
            }

            isSingleByte = true;
            return;
        }

        for (int j = 0; j < cursor.GetSource().__n12bb65a29a8e43b7923c448d().Length; j++)
        {
            AddGlyphOffset(j, cursor.GetSource().__n12bb65a29a8e43b7923c448d()[j], renderer, cursor, font, glyphs, offsets, glyphOffsets);
        }

        isSingleByte = false;
        codes = cursor.GetSource().__n12bb65a29a8e43b7923c448d();
    }

    /// <summary>
    /// Stores the layout offset for a code, adjusted by shift. shift stays 0 unless the font is
    /// embedded and its base metrics are a ValueNode2 whose Author contains the decoded marker.
    /// Only the first occurrence of each code is stored, and later duplicates are ignored.
    /// </summary>
    private void AddGlyphOffset(int index, uint code, PageRenderer2 renderer, ITextCursor cursor, IFontHost font, GlyphInfo[] glyphs, CoordinatePair2[] offsets, Dictionary<int, CoordinatePair2> glyphOffsets)
    {
        double shift = 0.0;
        if (font.IsEmbedded())
        {
            if (font.GetBaseMetrics() is ValueNode2 &&
                font.GetBaseMetrics().Author().IndexOf(StringDecoder2.GetString(1580468565)) != -1)
            {
                GlyphInfo span = font.GetTextLayout().GetSpan((int)code, true);
                ValueNode2 baseFont = (ValueNode2)font.GetBaseMetrics();
                BoundingBox2 box = baseFont.FontSet().__n1e179b1418ee3defc29e8a9c(span);
                ShapeContainer shape = font.GetMetrics().__n9fb6c0d7dbe8a663769fabd7()
                    .__nd04cf4932fefe935aafe3d7d(glyphs[index]);
                // shift = left × size / ZOrder − minX × size / the base-font value. For example,
                // left 50, ZOrder 1000, minX 40, divisor 1000 and size 12 give 0.6 − 0.48 = 0.12.
                shift = shape.GetLeft() * renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2() /
                      shape.GetZOrder() -
                      box.GetMinX() *
                      renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2() /
                      baseFont.FontSet().__n2491c46f2ae65192ad0a5db5();
            }
        }

        if (!glyphOffsets.ContainsKey((int)code))
        {
            var item = offsets[index];
            item.Z += shift;
            glyphOffsets.Add((int)code, item);
        }
    }

    /// <summary>
    /// Element-based form used by WriteTextSegment. Every element contributes its code, and the
    /// result is single-byte unless the font's text layout is a TextFontHandler.
    /// </summary>
    private void CollectGlyphOffsets(PageRenderer2 renderer, IFontHost font, ElementBinder binder, CoordinatePair2[] offsets, Dictionary<int, CoordinatePair2> glyphOffsets, out bool isSingleByte)
    {
        for (int i = 0; i < binder.GetElements().Count; i++)
        {
            AddGlyphOffset(i, (uint)binder.GetElements()[i].__nf88ebce98bcb57e1bec81f20(),
                renderer, null, font, binder, offsets, glyphOffsets);
        }

        if (!(font.GetTextLayout() is TextFontHandler))
        {
            isSingleByte = true;
            return;
        }

        isSingleByte = false;
    }

    /// <summary>
    /// Same offset rule as the cursor form, with the outline taken from the element's own glyph. As
    /// there, the first stored offset for a code wins.
    /// </summary>
    private void AddGlyphOffset(int index, uint code, PageRenderer2 renderer, ITextCursor cursor, IFontHost font, ElementBinder binder, CoordinatePair2[] offsets, Dictionary<int, CoordinatePair2> glyphOffsets)
    {
        double shift = 0.0;
        if (font.IsEmbedded())
        {
            if (font.GetBaseMetrics() is ValueNode2 &&
                font.GetBaseMetrics().Author().IndexOf(StringDecoder2.GetString(1580468565)) != -1)
            {
                GlyphInfo span = font.GetTextLayout().GetSpan((int)code, true);
                ValueNode2 baseFont = (ValueNode2)font.GetBaseMetrics();
                BoundingBox2 box = baseFont.FontSet().__n1e179b1418ee3defc29e8a9c(span);
                ShapeContainer shape = font.GetMetrics().__n9fb6c0d7dbe8a663769fabd7()
                    .__nd04cf4932fefe935aafe3d7d(binder.GetElements()[index].__n1a3bbec46ae717d3d9cebf87());
                shift = shape.GetLeft() * renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2() /
                      shape.GetZOrder() -
                      box.GetMinX() *
                      renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n1165a85bea730469be525ab2() /
                      baseFont.FontSet().__n2491c46f2ae65192ad0a5db5();
            }
        }

        if (!glyphOffsets.ContainsKey((int)code))
        {
            var item = offsets[index];
            item.Z += shift;
            glyphOffsets.Add((int)code, item);
        }
    }

    /// <summary>
    /// Appends the character to a per-font list in the document-wide missing-character map,
    /// creating the list on first use. Repeated characters are added again each time.
    /// </summary>
    private void RecordMissingCharacter(IFontHost font, char character, PageRenderer2 renderer)
    {
        if (!renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankk()
                .ankr().ContainsKey(font))
        {
            renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankk().ankr()
                .Add3(font, new List<char>());
        }

        renderer.GetContent().__nc5825a50a02961b3892fcc36().__n2f1780dd500620843053fdec().ankk().ankr()[font]
            .Add(character);
    }

    /// <summary>
    /// Returns true only for a non-null glyph in a non-embedded font whose raw code at index is 0
    /// while the text holds a character other than '\0'. Such glyphs are kept instead of being
    /// reported as missing.
    /// </summary>
    private bool IsZeroCodeWithText(IFontHost font, GlyphInfo glyph, int index, ITextCursor cursor, string text)
    {
        if (glyph == null)
        {
            return false;
        }

        if (font.IsEmbedded())
        {
            return false;
        }

        int code = -1;
        // Layouts that are not a TextFontHandler read the code directly from ReadLine at index. A
        // TextFontHandler layout needs a PdfFontWrapper; without one the method returns false.
        if (!(font.GetTextLayout() is TextFontHandler))
        {
            code = cursor.ReadLine()[index];
        }
        else
        {
            PdfFontWrapper wrapper = font as PdfFontWrapper;
            if (wrapper == null)
            {
                return false;
            }

            TextFontHandler handler = wrapper.GetTextLayout() as TextFontHandler;
            switch (wrapper.GetFontObject().GetMode())
            {
                case RuleSetBase.RuleMode.SingleByte:
                    code = cursor.ReadLine()[index];
                    break;
                // Double-byte mode reads two bytes starting at index × 2. For example, index 3
                // reads the bytes at offsets 6 and 7.
                case RuleSetBase.RuleMode.DoubleByte:
                    code = (int)handler.GetEncoding().bxph(cursor.ReadLine(), index * 2, 2);
                    break;
                default:
                    code = (ushort)handler.GetEncoding().bxpi(cursor)[index];
                    break;
            }
        }

        return code == 0 && text[index] != '\0';
    }
}
