/// <summary>
/// Picks fonts that can draw a given string and wires them into a document's resources. Lookups go
/// through arrays of IFontLookup providers tried in order, through the fonts already in the
/// resources, through the FontCatalog singleton, and lastly through FindFontInRange, which walks a
/// fixed chain of catalog names and tests each with CanEncodeText. The substitution methods read
/// the catalog's shared substitution list, which FindSubstitution may first edit through
/// ApplyDefaultSubstitution, before falling back to guesses based on the font name. EmbedFontData
/// attaches a font program stream to a font's descriptor. SplitByFontCoverage cuts a string into
/// FontRun ranges, each tied to a font that has glyphs for those characters.
/// </summary>
internal sealed class FontResolver8 {
    /// <summary>
    /// Marks the font as a subset unless its metrics' first table is a SizedEntry or the metrics
    /// object is a ValueNode2. These are the same two cases in which EmbedFontData returns without
    /// embedding, and GetTables() must hold at least one entry.
    /// </summary>
    public static void FlagFontEmbedding(IFontHost font) {
        if (font.GetMetrics().Context().GetTables()[0] is SizedEntry) {
            return;
        }
        if (font.GetMetrics() is ValueNode2) {
            return;
        }
        font.SetSubset(true);
    }
    /// <summary>
    /// Asks each provider in array order and stops at the first whose TryFindFont returns true.
    /// Each call overwrites the out values, so if none succeeds the caller gets whatever the last
    /// provider wrote. With an empty array they stay null.
    /// </summary>
    public static void TryProviders(IFontLookup[] providers, string text, IDocumentNodeMap resources, FontFlags3 flags, bool embed, bool allowSystemFonts, out ITextCursor cursor, out IFontHost font, out string fontName) {
        // The out parameters must be assigned before return even when the loop never runs, and
        // null is the result for an empty provider array.
        font = null;
        fontName = null;
        cursor = null;
        foreach (IFontLookup provider in providers) {
            if (provider.TryFindFont(text, resources, flags, embed, allowSystemFonts, out cursor, out font, out fontName)) {
                break;
            }
        }
    }
    /// <summary>
    /// Same first-success loop as TryProviders, but it calls TryFindFontWithFallback so each
    /// provider also receives the context reader.
    /// </summary>
    public static void TryProvidersWithContext(IFontLookup[] providers, string text, IDocumentNodeMap resources, FontFlags3 flags, bool embed, bool allowSystemFonts, IReadable context, out ITextCursor cursor, out IFontHost font, out string fontName) {
        font = null;
        fontName = null;
        cursor = null;
        foreach (IFontLookup provider in providers) {
            if (provider.TryFindFontWithFallback(text, resources, flags, embed, allowSystemFonts, context, out cursor, out font, out fontName)) {
                break;
            }
        }
    }
    /// <summary>
    /// Returns true only when the text can be encoded, either by the given font or by a catalog
    /// font of the same name. On false, result may still have been replaced by a fallback of the
    /// same style from FindFont, so callers should read result even when the call fails.
    /// </summary>
    public static bool TrySubstituteFont(string text, DraneZo.Text.Font font, out DraneZo.Text.Font result) {
        result = font;
        if (CanEncodeText(font.GetFontNode(), text)) {
            return true;
        }
        FontFile2 fontFile = FontCatalog.GetInstance().LookupFont(font.FontName, false);
        IDocumentNode3 node;
        if (fontFile != null) {
            node = PdfObjectFactory.LoadFontFromCache(fontFile);
            // The catalog copy is only adopted if it covers every non-control character. Otherwise
            // the search moves on to the generic chain.
            if (CanEncodeText(node, text)) {
                result = new DraneZo.Text.Font(node, true);
                return true;
            }
        }
        // Passing the original node's Kind keeps the style when FindFont builds the bold or italic
        // suffix for its styled candidates.
        IDocumentNode3 fallback = FindFont(text, font.GetFontNode().Kind());
        if (fallback != null) {
            result = new DraneZo.Text.Font(fallback, true);
        }
        return false;
    }
    /// <summary>
    /// Walks the font entries of resources.GetLast(), turning each into an IFontHost. A plain or
    /// already cached candidate is returned directly as soon as one can produce a span for the
    /// text. For a wrapper or FontFile candidate, it looks for a catalog font with the same
    /// PostScript name that encodes the text. When nothing is returned directly, the chosen
    /// replacement, or a regular-style FindFont result, is registered through the cache, its data
    /// is embedded, and the cursor is built from it.
    /// </summary>
    public static void ResolveFontForSource(string text, IDocumentNodeMap resources, out ITextCursor cursor, out IFontHost font, out string fontName) {
        IFontHost candidate;
        IDocumentNode3 replacement = null;
        IStreamObject entry;
        ResourceCache5 cache = ResourceCache5.GetInstance(resources);
        if (resources.GetLast() != null) {
            FontFile2 fontFile;
            IDocumentNode3 loaded;
            foreach (string key in resources.GetLast().Keys()) {
                entry = resources.GetLast()[key];
                // An entry either carries its object directly or is wrapped in a new dictionary.
                // That dictionary takes a fresh object number from the resource object table every
                // time this branch runs.
                if (entry.HasWav()) {
                    candidate = PdfObjectFactory.ResolveFontDescriptor(entry.GetWav());
                } else {
                    candidate = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)resources, resources.GetObjectTable().GetNextObjectNumber(), 0, entry));
                }
                // Because && binds tighter than ||, this reads as (not a wrapper and not a
                // FontFile) or already cached. Only uncached wrappers and FontFile candidates fall
                // through to the catalog lookup.
                if (!(candidate is PdfFontWrapper) && !(candidate is FontFile) || cache.IsCached(candidate)) {
                    // A candidate here that cannot produce a span is skipped outright. The
                    // continue jumps past the catalog lookup, so such a candidate never yields a
                    // replacement.
                    if (!candidate.TryGetSpan(text, out cursor, null)) {
                        continue;
                    }
                    font = candidate;
                    fontName = key;
                    return;
                }
                fontFile = FontCatalog.GetInstance().FindFont(candidate.GetPostScriptName().ToString());
                if (fontFile != null) {
                    loaded = PdfObjectFactory.LoadFontFromCache(fontFile);
                    if (CanEncodeText(loaded, text)) {
                        replacement = loaded;
                        // The first key whose catalog font covers the text wins, and later keys
                        // are not examined.
                        break;
                    }
                }
            }
        }
        // embed is fixed at true here, so every call that reaches the cache embeds the
        // replacement's font program.
        bool embed = true;
        if (replacement == null) {
            replacement = FindFont(text, ElementKind6.Regular);
        }
        // The cache registers the replacement in the resources and returns both the host font and
        // the resource name to use for it.
        font = cache.Resolve(resources, replacement, embed, true, out fontName);
        if (embed) {
            EmbedFontData(resources, replacement, font);
        }
        // The cursor comes from the newly resolved font, and the method ends after this call
        // whatever TryGetSpan reports.
        font.TryGetSpan(text, out cursor, null);
    }
    /// <summary>
    /// The provider array is built from the incoming font and name before TryProviders resets and
    /// overwrites them. The providers therefore always see the caller's original values, while the
    /// ref parameters receive the lookup result.
    /// </summary>
    public static void ResolveWithDefaults(string text, IDocumentNodeMap resources, out ITextCursor cursor, ref IFontHost font, ref string fontName) {
        TryProviders(new IFontLookup[]{new EncodingResolver(font, fontName), new StandardFontProvider2(font.GetPostScriptName()), new CachedFontLoader(font), new FontResolver6(font)}, text, resources, FontFlags3.Default, true, true, out cursor, out font, out fontName);
    }
    /// <summary>
    /// Builds a font program stream from the content bytes of the node's first table and attaches
    /// it, wrapped in a new dictionary, to the font's descriptor. For two specific non-symbolic,
    /// non-Binder2 fonts, the stream is created once per author name and kept in the shared
    /// registry. Every other font gets a fresh stream on each call. It does nothing when the table
    /// is a SizedEntry, the node is a ValueNode2, or no bytes can be read.
    /// </summary>
    internal static void EmbedFontData(IDocumentNodeMap resources, IDocumentNode3 node, IFontHost font) {
        PdfStream stream, cached;
        byte[] sharedData, fontData;
        // The key is read before the type checks, so GetTables() must have at least one entry even
        // on the early-return path.
        ResourceKey5 key = node.Context().GetTables()[0];
        if (node.Context().GetTables()[0] is SizedEntry || node is ValueNode2) {
            return;
        }
        stream = null;
        if ((node.Author() == StringDecoder2.GetString(1580727311) || node.Author() == StringDecoder2.GetString(1581146754)) && !font.IsSymbolic() && !(node is Binder2)) {
            cached = null;
            // On a registry miss, the stream is built and added under the author name so later
            // calls reuse it. If no bytes are found nothing is stored, and the next call tries
            // again.
            if (!ResourceRegistry.GetShared().GetFontEncodedStreams().TryGetValue(node.Author(), out cached)) {
                sharedData = CommonHelpers.ReadContentBytes(key);
                if (sharedData != null) {
                    // The new stream is created with the FontProgram kind, and then a child
                    // holding the byte count is set on it.
                    cached = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)resources, ObjectKind3.FontProgram, sharedData);
                    ((INamedValueMap)cached).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(sharedData.Length));
                    ResourceRegistry.GetShared().GetFontEncodedStreams().Add(node.Author(), cached);
                }
            }
            if (cached != null) {
                // For both a registry hit and a fresh entry, the stream that gets attached is the
                // result of Materialize().GetAbma() on the shared stream, not the shared object
                // itself.
                stream = cached.Materialize().GetAbma();
            }
        } else {
            fontData = CommonHelpers.ReadContentBytes(key);
            if (fontData != null) {
                stream = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)resources, ObjectKind3.FontProgram, fontData);
                ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(fontData.Length));
            }
        }
        if (stream == null) {
            return;
        }
        // The stream is wrapped in an indirect dictionary with the next free object number and
        // generation 0 before it is hung on the descriptor dictionary.
        IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)resources, resources.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)stream);
        font.GetDescriptor().GetDictionary().SetChild(StringDecoder2.GetString(1580228911), (IStreamObject)dictionary);
    }
    /// <summary>
    /// Accepts the font only if it can produce a span for the buffer, and only if the encoded line
    /// holds no null character (checked for BoundElement fonts that are not wrappers) and no double
    /// null. As a last step, every character of buffer.Key must fall inside the font's bound
    /// character range.
    /// </summary>
    public static bool CanUseFont(IFontHost font, NamedBuffer buffer, out ITextCursor cursor) {
        if (!font.TryGetSpan(buffer, out cursor, null)) {
            return false;
        }
        if (font is BoundElement && !(font is PdfFontWrapper) && KeywordTable2.HasNullChar(cursor.ReadLine())) {
            return false;
        }
        if (KeywordTable2.HasDoubleNullChar(cursor.ReadLine())) {
            return false;
        }
        if (!IsWithinCharRange(font, buffer.Key)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// String counterpart of the buffer overload with the same four checks in the same order. The
    /// null test is done with IndexOf('\0'), and the second test looks for a fixed marker string
    /// using ordinal comparison.
    /// </summary>
    public static bool CanUseFont(IFontHost font, string text, out ITextCursor cursor) {
        if (!font.TryGetSpan(text, out cursor, null)) {
            return false;
        }
        if (font is BoundElement && !(font is PdfFontWrapper) && cursor.ReadLine().IndexOf('\0') != -1) {
            return false;
        }
        if (cursor.ReadLine().IndexOf(StringDecoder2.GetString(1581149208), System.StringComparison.Ordinal) != -1) {
            return false;
        }
        if (!IsWithinCharRange(font, text)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Only a PdfFontWrapper receives the context, and any other font has it cleared to null before
    /// TryGetSpan. The later checks match the plain string overload, except that the BoundElement
    /// test searches for a fixed string instead of a single null character.
    /// </summary>
    public static bool CanUseFontWithContext(IFontHost font, string text, IReadable context, out ITextCursor cursor) {
        if (!(font is PdfFontWrapper)) {
            context = null;
        }
        if (!font.TryGetSpan(text, out cursor, context)) {
            return false;
        }
        if (font is BoundElement && !(font is PdfFontWrapper) && cursor.ReadLine().IndexOf(StringDecoder2.GetString(1580726296), System.StringComparison.Ordinal) != -1) {
            return false;
        }
        if (cursor.ReadLine().IndexOf(StringDecoder2.GetString(1581149208), System.StringComparison.Ordinal) != -1) {
            return false;
        }
        if (!IsWithinCharRange(font, text)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Builds four providers in fixed priority: a standard font found by the node's normalized
    /// author name, the PDF font resolver for the node, the resource resolver for the node, and
    /// finally the given font itself. If none succeeds, the result and outputs are whatever the
    /// last provider left.
    /// </summary>
    public static IFontHost GetFontFromProviders(IDocumentNodeMap resources, bool embed, bool allowSystemFonts, IFontHost font, IDocumentNode3 node, string text, FontFlags3 flags, out ITextCursor cursor, out string fontName) {
        IFontHost result = null;
        IFontLookup[] providers = new IFontLookup[4];
        providers[0] = new StandardFontProvider2(PdfObjectFactory.NormalizeFontName(node.Author()));
        providers[1] = new PdfFontResolver(node);
        providers[2] = new ResourceResolver7(node);
        providers[3] = new FontResolver6(font);
        TryProviders(providers, text, resources, flags, embed, allowSystemFonts, out cursor, out result, out fontName);
        return result;
    }
    /// <summary>
    /// For a symbolic font that has no underline flag and has a non-empty PostScript name, it loads
    /// the same-named catalog font with the font's resolved settings. If any character lacks a
    /// glyph, it returns a generic FindFont fallback of the same style instead. Non-symbolic fonts,
    /// and symbolic fonts with no catalog match, go straight to that fallback.
    /// </summary>
    public static IDocumentNode3 GetFontForText(string text, IFontHost font) {
        IDocumentNode3 node = null;
        if (font.IsSymbolic()) {
            if (!font.HasUnderline() && !string.IsNullOrEmpty(font.GetPostScriptName())) {
                int index;
                GlyphInfo glyph;
                FontFile2 fontFile = FontCatalog.GetInstance().FindFont(font.GetPostScriptName());
                if (fontFile != null) {
                    node = PdfObjectFactory.LoadFontWithSettings(font.GetResolvedSettings(), fontFile);
                    // Each UTF-16 unit is tested on its own, so a surrogate pair is checked as two
                    // separate lookups.
                    for (index = 0; index < text.Length; index++) {
                        char ch = text[index];
                        glyph = node.Encoding().GetGlyph(ch);
                        // A missing glyph is a null result or one of the two shared empty sentinel
                        // instances, compared by reference.
                        if (glyph is null || ReferenceEquals(glyph, SymbolKey.GetEmpty()) || ReferenceEquals(glyph, LabelValue2.GetEmptyInstance())) {
                            return PdfObjectFactory.LoadFontWithSettings(font.GetResolvedSettings(), FindFont(text, font.GetMetrics().Kind()).Context());
                        }
                    }
                }
            }
        }
        if (node == null) {
            return PdfObjectFactory.LoadFontWithSettings(font.GetResolvedSettings(), FindFont(text, font.GetMetrics().Kind()).Context());
        }
        return node;
    }
    /// <summary>
    /// Tries the configured substitution list first, with the default entry applied. If that finds
    /// nothing, a font that is not an IContentNode, or whose parent wrapper reports it should not
    /// use a fallback, gets the name-based fallback. The remaining fonts are classified by
    /// TryGetSystemFontName. Those that get no file from it also end up with the name-based
    /// fallback.
    /// </summary>
    public static DraneZo.Text.FontSubstitution GetSubstitutionForFont(IFontHost font) {
        DraneZo.Text.FontSubstitution substitution = FindSubstitution(font.GetPostScriptName(), font.IsSubset(), true);
        if (substitution != null) {
            return substitution;
        }
        IContentNode contentNode = font as IContentNode;
        if (contentNode == null) {
            return GetFallbackSubstitution(font.GetPostScriptName());
        }
        PdfFontWrapper parent = contentNode.ParentFont() as PdfFontWrapper;
        // A content node with no parent, or with a parent that is not a PdfFontWrapper, does not
        // take this return and goes on to the system-font classification below.
        if (parent != null && !parent.ShouldUseFallback()) {
            return GetFallbackSubstitution(font.GetPostScriptName());
        }
        FontFile2 fontFile = null;
        string fontName;
        TryGetSystemFontName(contentNode, ref fontFile, out fontName);
        if (fontFile == null) {
            return GetFallbackSubstitution(font.GetPostScriptName());
        }
        substitution = new DraneZo.Text.SimpleFontSubstitution(font.GetPostScriptName(), fontName, false);
        substitution.SetFontFile(fontFile);
        return substitution;
    }
    /// <summary>
    /// The lowercased PostScript name is matched by substring against the fallback table, and the
    /// first matching key decides the name with no further retry. Without a match, the descriptor's
    /// family class and serif flag pick a name. If the catalog has none of those names, a final
    /// fixed name is looked up with extra lookup options. The method returns whether a file was
    /// found.
    /// </summary>
    internal static bool TryGetSystemFontName(IContentNode font, ref FontFile2 fontFile, out string fontName) {
        string familyClass;
        string lowerName = font.GetPostScriptName().ToLower();
        fontName = string.Empty;
        foreach (System.Collections.Generic.KeyValuePair<string, string> fallback in KeywordTable2.GetFallbacks()) {
            // Keys are compared against a lowercased name, so a key with uppercase letters can
            // never match.
            if (!lowerName.Contains(fallback.Key)) {
                continue;
            }
            fontName = fallback.Value;
            fontFile = FontCatalog.GetInstance().FindFont(fontName);
            // This returns straight away even when the catalog has no file, which bypasses the
            // last-resort lookup further down.
            return fontFile != null;
        }
        // Reaching this line means no fallback key matched, so fontName is still empty and this
        // block always runs.
        if (string.IsNullOrEmpty(fontName)) {
            familyClass = font.FontDescriptor().GetFamilyClass().ToString();
            if (familyClass == StringDecoder2.GetString(1581149203)) {
                // Within the first family class, the serif flag in the descriptor chooses between
                // two target names.
                if ((font.GetDescriptor().GetFlags() & FontFlags.Serif) == FontFlags.Serif) {
                    fontName = StringDecoder2.GetString(1581149376);
                } else {
                    fontName = StringDecoder2.GetString(1581146754);
                }
            } else if (familyClass == StringDecoder2.GetString(1581149222)) {
                fontName = StringDecoder2.GetString(1581149392);
            } else if (familyClass == StringDecoder2.GetString(1581149237) || familyClass == StringDecoder2.GetString(1581149390)) {
                fontName = StringDecoder2.GetString(1580379404);
            } else {
                fontName = StringDecoder2.GetString(1581146754);
            }
            fontFile = FontCatalog.GetInstance().FindFont(fontName);
        }
        // The last-resort name is looked up with the extra false and true arguments, unlike the
        // earlier plain lookups.
        if (fontFile == null) {
            fontName = StringDecoder2.GetString(1581146754);
            fontFile = FontCatalog.GetInstance().FindFont(fontName, false, true);
        }
        return fontFile != null;
    }
    /// <summary>
    /// Checks the configured substitutions first, with the default entry applied, and otherwise
    /// falls back to the name-based guess.
    /// </summary>
    public static DraneZo.Text.FontSubstitution GetFontSubstitution(string fontName, bool isSubset) {
        DraneZo.Text.FontSubstitution substitution = FindSubstitution(fontName, isSubset, true);
        if (substitution != null) {
            return substitution;
        }
        return GetFallbackSubstitution(fontName);
    }
    /// <summary>
    /// Picks a target name: standard keyword fonts are mapped through GetFontStyleName, and other
    /// names go through alias replacement or a fixed default name. Catalog lookups then try that
    /// name, two fixed names and finally the original name, in that order. The substitution is
    /// built even if every lookup fails, and its file is then left null.
    /// </summary>
    internal static DraneZo.Text.FontSubstitution GetFallbackSubstitution(string fontName) {
        string substituteName = null;
        // GetFontStyleName never returns null, so keyword names never reach the alias replacement
        // below.
        if (KeywordTable2.IsKeyword(fontName)) {
            substituteName = GetFontStyleName(fontName);
        }
        FontFile2 fontFile = null;
        if (substituteName == null) {
            // When an alias matches and its replaced name exists in the catalog, fontFile is
            // already set here and the next lookup is skipped.
            if (!TryReplaceFontName(fontName, ref fontFile, out substituteName)) {
                substituteName = StringDecoder2.GetString(1581149409);
            }
        }
        if (fontFile == null) {
            fontFile = FontCatalog.GetInstance().FindFont(substituteName);
        }
        if (fontFile == null) {
            substituteName = StringDecoder2.GetString(1581149409);
            fontFile = FontCatalog.GetInstance().FindFont(substituteName);
        }
        if (fontFile == null) {
            substituteName = StringDecoder2.GetString(1581168584);
            fontFile = FontCatalog.GetInstance().FindFont(substituteName);
        }
        if (fontFile == null) {
            substituteName = fontName;
            fontFile = FontCatalog.GetInstance().FindFont(substituteName);
        }
        DraneZo.Text.SimpleFontSubstitution substitution = new DraneZo.Text.SimpleFontSubstitution(fontName, substituteName, false);
        substitution.SetFontFile(fontFile);
        return substitution;
    }
    /// <summary>
    /// Maps a parsed standard font to a catalog family name. Bold and italic variants are built by
    /// formatting the base family with GetStyleSuffix. For example, HelveticaBoldOblique becomes
    /// the Helvetica-group base followed by the bold part and then the italic part. Names that do
    /// not parse, or enum values not listed here, get the same default as TimesRoman.
    /// </summary>
    public static string GetFontStyleName(string fontName) {
        string name = StringDecoder2.GetString(1581149409);
        FontDescriptor4 standardFont;
        if (KeywordTable2.TryParseUnit(fontName, out standardFont)) {
            switch (standardFont) {
            case FontDescriptor4.TimesRoman:
                name = StringDecoder2.GetString(1581149409);
                break;
            case FontDescriptor4.Helvetica:
                name = StringDecoder2.GetString(1580728209);
                break;
            case FontDescriptor4.Courier:
                name = StringDecoder2.GetString(1581149325);
                break;
            case FontDescriptor4.Symbol:
                name = StringDecoder2.GetString(1581149340);
                break;
            case FontDescriptor4.TimesBold:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149409), GetStyleSuffix(ElementKind6.Bold));
                break;
            case FontDescriptor4.HelveticaBold:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1580728209), GetStyleSuffix(ElementKind6.Bold));
                break;
            case FontDescriptor4.CourierBold:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149325), GetStyleSuffix(ElementKind6.Bold));
                break;
            case FontDescriptor4.ZapfDingbats:
                name = StringDecoder2.GetString(1581147036);
                break;
            case FontDescriptor4.TimesItalic:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149409), GetStyleSuffix(ElementKind6.Italic));
                break;
            case FontDescriptor4.HelveticaOblique:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1580728209), GetStyleSuffix(ElementKind6.Italic));
                break;
            case FontDescriptor4.CourierOblique:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149325), GetStyleSuffix(ElementKind6.Italic));
                break;
            case FontDescriptor4.TimesBoldItalic:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149409), GetStyleSuffix(ElementKind6.Bold | ElementKind6.Italic));
                break;
            case FontDescriptor4.HelveticaBoldOblique:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1580728209), GetStyleSuffix(ElementKind6.Bold | ElementKind6.Italic));
                break;
            case FontDescriptor4.CourierBoldOblique:
                name = string.Format(StringDecoder2.GetString(1580466637), StringDecoder2.GetString(1581149325), GetStyleSuffix(ElementKind6.Bold | ElementKind6.Italic));
                break;
            }
        }
        return name;
    }
    /// <summary>
    /// Uses only the first alias whose key appears in the name. Every occurrence of that key is
    /// replaced and the result is looked up in the catalog. If the lookup fails, replacedName
    /// becomes a fixed name with fontFile left null, yet the method still returns true. It returns
    /// false only when no alias key occurs in the name.
    /// </summary>
    internal static bool TryReplaceFontName(string fontName, ref FontFile2 fontFile, out string replacedName) {
        replacedName = null;
        foreach (System.Collections.Generic.KeyValuePair<string, string> alias in KeywordTable2.GetAliases()) {
            if (!fontName.Contains(alias.Key)) {
                continue;
            }
            replacedName = fontName.Replace(alias.Key, alias.Value);
            fontFile = FontCatalog.GetInstance().FindFont(replacedName, false, true);
            if (fontFile == null) {
                replacedName = StringDecoder2.GetString(1580728209);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Finds the first simple substitution flagged as default in the shared catalog list. That
    /// entry is removed when no default font name is set or when its target differs from the
    /// current default name. A new default entry mapping fontName to the current default name is
    /// then added whenever a default name is set, even if an existing default entry was kept.
    /// </summary>
    private static void ApplyDefaultSubstitution(string fontName) {
        DraneZo.Text.SimpleFontSubstitution defaultSubstitution = null;
        foreach (DraneZo.Text.FontSubstitution substitution in FontCatalog.GetInstance().GetSubstitutions()) {
            defaultSubstitution = substitution as DraneZo.Text.SimpleFontSubstitution;
            // Non-default simple entries are cleared so the loop keeps searching. Only a default
            // entry stops it.
            if (defaultSubstitution != null && !defaultSubstitution.IsDefault()) {
                defaultSubstitution = null;
            }
            if (defaultSubstitution != null) {
                break;
            }
        }
        if (defaultSubstitution != null) {
            if (FontCatalog.GetInstance().GetDefaultFontName() == null || defaultSubstitution.SubstitutionFontName != FontCatalog.GetInstance().GetDefaultFontName()) {
                FontCatalog.GetInstance().GetSubstitutions().RemoveSubstitution(defaultSubstitution);
            }
        }
        if (!string.IsNullOrEmpty(FontCatalog.GetInstance().GetDefaultFontName())) {
            FontCatalog.GetInstance().GetSubstitutions().Add(new DraneZo.Text.SimpleFontSubstitution(fontName, FontCatalog.GetInstance().GetDefaultFontName(), true));
        }
    }
    /// <summary>
    /// Scans the shared substitution list in order and returns the first hit. A custom entry must
    /// actually produce a font node. A simple entry must match the name case-insensitively under
    /// the current culture. A system-fonts entry applies only to subset fonts. With applyDefault
    /// set, the list is edited before the scan, so this method changes global catalog state.
    /// </summary>
    public static DraneZo.Text.FontSubstitution FindSubstitution(string fontName, bool isSubset, bool applyDefault) {
        if (applyDefault) {
            ApplyDefaultSubstitution(fontName);
        }
        // The count is checked after ApplyDefaultSubstitution, so adding a default entry can make
        // an empty list non-empty.
        if (FontCatalog.GetInstance().GetSubstitutions().Count <= 0) {
            return null;
        }
        FontFile2 fontFile;
        foreach (DraneZo.Text.FontSubstitution substitution in FontCatalog.GetInstance().GetSubstitutions()) {
            DraneZo.Text.SimpleFontSubstitution simple = substitution as DraneZo.Text.SimpleFontSubstitution;
            DraneZo.Text.SystemFontsSubstitution systemFonts = substitution as DraneZo.Text.SystemFontsSubstitution;
            DraneZo.Text.CustomFontSubstitutionBase custom = substitution as DraneZo.Text.CustomFontSubstitutionBase;
            if (custom != null) {
                DraneZo.Text.Font substitutedFont;
                DraneZo.Text.CustomFontSubstitutionBase.OriginalFontSpecification specification = new DraneZo.Text.CustomFontSubstitutionBase.OriginalFontSpecification(fontName, isSubset, applyDefault);
                // A custom entry that declines, or that yields a null font or a null font node, is
                // skipped and the scan continues with the next entry.
                if (!custom.TrySubstitute(specification, out substitutedFont) || substitutedFont == null || substitutedFont.GetFontNode() == null) {
                    continue;
                }
                DraneZo.Text.FontSubstitution customResult = new DraneZo.Text.FontSubstitution();
                customResult.SetFontFile(substitutedFont.GetFontNode().Context());
                return customResult;
            }
            if (simple != null) {
                if (!string.Equals(simple.OriginalFontName, fontName, System.StringComparison.CurrentCultureIgnoreCase)) {
                    continue;
                }
                if (simple.GetFontFile() == null) {
                    // The file is filled in lazily and stored on the shared entry, so later
                    // lookups reuse it.
                    simple.SetFontFile(FontCatalog.GetInstance().FindFont(simple.SubstitutionFontName));
                }
                // A default entry whose target is missing from the catalog throws. A non-default
                // entry with a null file is still returned.
                if (simple.GetFontFile() == null && simple.IsDefault()) {
                    throw new DraneZo.FontNotFoundException(string.Format(StringDecoder2.GetString(1581149357), simple.SubstitutionFontName));
                }
                return simple;
            }
            if (systemFonts != null) {
                // Non-subset fonts skip system-font entries entirely.
                if (isSubset) {
                    fontFile = null;
                    switch (systemFonts.FontCategories) {
                    case DraneZo.Text.SubstitutionFontCategories.TheSameNamedEmbeddedFonts:
                        fontFile = FontCatalog.GetInstance().FindFont(fontName);
                        break;
                    case DraneZo.Text.SubstitutionFontCategories.AllEmbeddedFonts:
                        // AllEmbeddedFonts falls back to the entry's default font file when no
                        // font with the same name exists.
                        fontFile = FontCatalog.GetInstance().FindFont(fontName) ?? systemFonts.DefaultFont.GetFontNode().Context();
                        break;
                    }
                    if (fontFile != null) {
                        DraneZo.Text.FontSubstitution systemResult = new DraneZo.Text.FontSubstitution();
                        systemResult.SetFontFile(fontFile);
                        return systemResult;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Covers the whole string. For an empty string the range ends at -1, so the coverage loop
    /// never runs and the first font that loads is accepted.
    /// </summary>
    public static IDocumentNode3 FindFont(string text, ElementKind6 style) {
        return FindFontInRange(text, style, 0, text.Length - 1);
    }
    /// <summary>
    /// Tries ten fixed catalog names in order, adding the style suffix to the first, fourth and
    /// fifth, and returns the first that loads and covers text[start..end] inclusive. If none
    /// covers it, it returns the node for the second name if that name loaded, otherwise the first
    /// candidate's node. Either may be a font that cannot encode the range, or null.
    /// </summary>
    public static IDocumentNode3 FindFontInRange(string text, ElementKind6 style, int start, int end) {
        IDocumentNode3 preferred;
        if (TryLoadFontForRange(StringDecoder2.GetString(1580727311) + GetStyleSuffix(style), text, start, end, out preferred)) {
            return preferred;
        }
        IDocumentNode3 defaultFont;
        if (TryLoadFontForRange(StringDecoder2.GetString(1581146754), text, start, end, out defaultFont)) {
            return defaultFont;
        }
        IDocumentNode3 candidate;
        if (TryLoadFontForRange(StringDecoder2.GetString(1580252206), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1580728209) + GetStyleSuffix(style), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1581150031) + GetStyleSuffix(style), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1580719029), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1580249627), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1581179426), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1581150045), text, start, end, out candidate)) {
            return candidate;
        }
        if (TryLoadFontForRange(StringDecoder2.GetString(1580379404), text, start, end, out candidate)) {
            return candidate;
        }
        // TryLoadFontForRange leaves the loaded node in its out value even when coverage fails. A
        // non-null defaultFont here therefore means that font exists but lacks some glyph.
        if (defaultFont == null) {
            return preferred;
        }
        return defaultFont;
    }
    /// <summary>
    /// Regular gives an empty suffix. Otherwise the bold part is appended before the italic part,
    /// so Bold|Italic yields both in that order, and a style with neither flag also gives an empty
    /// suffix.
    /// </summary>
    private static string GetStyleSuffix(ElementKind6 style) {
        string suffix = string.Empty;
        if (style == ElementKind6.Regular) {
            suffix = string.Empty;
        } else {
            if ((style & ElementKind6.Bold) != 0) {
                suffix += StringDecoder2.GetString(1580570268);
            }
            if ((style & ElementKind6.Italic) != 0) {
                suffix += StringDecoder2.GetString(1580665426);
            }
        }
        return suffix;
    }
    /// <summary>
    /// The out node is set to whatever loaded, even when the coverage check then fails. Callers
    /// rely on this to keep a last-resort font.
    /// </summary>
    private static bool TryLoadFontForRange(string fontName, string text, int start, int end, out IDocumentNode3 node) {
        node = null;
        FontFile2 fontFile = FontCatalog.GetInstance().FindFont(fontName);
        if (fontFile != null) {
            node = PdfObjectFactory.LoadFontFromCache(fontFile);
            if (node != null) {
                return CanEncodeText(node, text, start, end);
            }
        }
        return false;
    }
    /// <summary>
    /// Checks the whole string. With an empty string, end is -1 and the result is true.
    /// </summary>
    internal static bool CanEncodeText(IDocumentNode3 node, string text) {
        return CanEncodeText(node, text, 0, text.Length - 1);
    }
    /// <summary>
    /// Has a fast path: a CharacterMap encoding on a standard keyword font, other than one excluded
    /// name, accepts any printable text without per-character checks. Otherwise it visits each
    /// non-control character from start to end inclusive, joins surrogate pairs into one code
    /// point, and asks the encoding for a glyph. A lookup exception counts as a missing glyph.
    /// </summary>
    internal static bool CanEncodeText(IDocumentNode3 node, string text, int start, int end) {
        if (node.Encoding() is CharacterMap && KeywordTable2.IsKeyword(node.Author()) && node.Author() != StringDecoder2.GetString(1580665056) && KeywordTable2.IsPrintableText(text)) {
            return true;
        }
        for (int index = start; index <= end; index++) {
            char ch = text[index];
            if (!char.IsControl(ch)) {
                uint code = ch;
                // 55296 to 56319 is the high-surrogate range U+D800 to U+DBFF, and 56320 to 57343
                // below is the low-surrogate range. A lone low surrogate is therefore looked up as
                // its own code.
                if (code >= 55296u) {
                    if (code <= 56319u) {
                        // At the last index there is nothing to advance to, so the high surrogate
                        // is read again, fails the low-surrogate test, and the method returns
                        // false.
                        if (index < text.Length - 1) {
                            // This may step one past end while still inside the string, so a pair
                            // that straddles end is still checked as a whole.
                            index++;
                        }
                        ch = text[index];
                        if (ch >= 56320u && ch <= 57343u) {
                            code = CombineSurrogates(code, (uint)ch);
                        } else {
                            return false;
                        }
                    }
                }
                try {
                    GlyphInfo glyph = node.Encoding().GetGlyph(code);
                    if (glyph is null || glyph.Equals(SymbolKey.GetEmpty()) || glyph.Equals(LabelValue2.GetEmptyInstance())) {
                        return false;
                    }
                } catch (GlyphLookupException) {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Standard UTF-16 decoding. For example, high 55357 and low 56832 give 65536 + 61*1024 + 512 =
    /// 128512, which is U+1F600.
    /// </summary>
    internal static uint CombineSurrogates(uint high, uint low) {
        int codePoint = 65536 + ((int)high - 55296) * 1024;
        codePoint += (int)low - 56320;
        return (uint)codePoint;
    }
    internal static uint CombineSurrogates(char high, char low) {
        return CombineSurrogates((uint)high, (uint)low);
    }
    /// <summary>
    /// Returns null for every input.
    /// </summary>
    public static DraneZo.Text.FontSubstitution TryCreateSubstitution(string fontName, bool isSubset, FontFile2 fontFile) {
        return null;
    }
    /// <summary>
    /// Walks the text and groups consecutive characters into runs with inclusive start and end
    /// indices. Characters the given font covers extend, or start, a run of that font. An uncovered
    /// character first tries to extend an adjacent fallback run, then reuses a fallback font found
    /// earlier, and only then asks FindFontInRange. Control characters are skipped: they never
    /// split a base-font run, but they do break the adjacency needed to extend a fallback run.
    /// </summary>
    public static System.Collections.Generic.List<FontResolver8.FontRun> SplitByFontCoverage(IDocumentNode3 font, string text) {
        FontResolver8.FontRun current;
        int index;
        IDocumentNode3 candidate;
        bool handled;
        System.Collections.Generic.List<FontResolver8.FontRun> runs = new System.Collections.Generic.List<FontResolver8.FontRun>();
        System.Collections.Generic.Dictionary<string, IDocumentNode3> usedFonts = new System.Collections.Generic.Dictionary<string, IDocumentNode3>();
        current = null;
        for (index = 0; index < text.Length; index++) {
            char ch = text[index];
            int extra;
            // Only the high surrogate of a pair is tested against the font. A pair that needs a
            // fallback is resolved as two units, and the low surrogate is then skipped.
            bool isSurrogatePair = char.IsSurrogatePair(text, index);
            extra = 0;
            if (isSurrogatePair) {
                extra = 1;
            }
            if (!char.IsControl(ch)) {
                if (!HasGlyph(font, ch)) {
                    handled = false;
                    candidate = null;
                    // An adjacent fallback run is extended only when it ends at the previous index
                    // and its font also covers this character. Surrogate pairs never take this
                    // path.
                    if (!isSurrogatePair && current != null && current.GetFont() != font && current.GetEnd() == index - 1 && HasGlyph(current.GetFont(), ch)) {
                        current.SetEnd(index);
                        handled = true;
                    }
                    if (!isSurrogatePair && !handled) {
                        // Earlier fallback fonts are tried in dictionary order, and a match always
                        // opens a new one-character run.
                        foreach (string name in usedFonts.Keys) {
                            candidate = usedFonts[name];
                            if (HasGlyph(candidate, ch)) {
                                current = new FontResolver8.FontRun(text, candidate);
                                runs.Add(current);
                                current.SetStart(index);
                                current.SetEnd(index);
                                handled = true;
                                break;
                            }
                        }
                    }
                    if (!handled) {
                        // The search covers the character, or both halves of a pair. The result
                        // can be null when the catalog yields nothing, and the run is still
                        // created with it.
                        candidate = FindFontInRange(text, ElementKind6.Regular, index, index + extra);
                        current = new FontResolver8.FontRun(text, candidate);
                        runs.Add(current);
                        current.SetStart(index);
                        current.SetEnd(index + extra);
                        handled = true;
                        // Skips the low surrogate that the new run already covers.
                        index += extra;
                    }
                    // Fallback fonts are keyed by author name, so a second node with the same name
                    // does not replace the first.
                    if (candidate != null && !usedFonts.ContainsKey(candidate.Author())) {
                        usedFonts.Add(candidate.Author(), candidate);
                    }
                } else {
                    // A new base-font run starts whenever the current run belongs to another font.
                    // After that, covered characters just move its end forward.
                    if (current == null || current.GetFont() != font) {
                        current = new FontResolver8.FontRun(text, font);
                        runs.Add(current);
                        current.SetStart(index);
                    }
                    current.SetEnd(index);
                }
            }
        }
        return runs;
    }
    /// <summary>
    /// Uses the same null-or-sentinel test as GetFontForText, with sentinels compared by reference
    /// and not with Equals.
    /// </summary>
    private static bool HasGlyph(IDocumentNode3 font, char ch) {
        GlyphInfo glyph = font.Encoding().GetGlyph(ch);
        if (!(glyph is null)) {
            if (!ReferenceEquals(glyph, SymbolKey.GetEmpty())) {
                return !ReferenceEquals(glyph, LabelValue2.GetEmptyInstance());
            }
        }
        return false;
    }
    /// <summary>
    /// Fonts that are not BoundElement, or that have no child list, always pass. Otherwise the
    /// bound must have at least as many children as its character range is wide, and every
    /// character of the text must lie between the start and end indices inclusive.
    /// </summary>
    private static bool IsWithinCharRange(IFontHost font, string text) {
        BoundElement bound = font as BoundElement;
        if (bound == null || bound.GetChildren() == null) {
            return true;
        }
        // The child count is compared against end minus start plus 1, the size of the char range.
        if (bound.GetChildren().Count < bound.GetEndIndex() - bound.GetStartIndex() + 1) {
            return false;
        }
        string chars = text;
        // For example, with a range of 32 to 126, a tilde (126) passes but a character at 160
        // fails.
        for (int index = 0; index < chars.Length; index++) {
            char ch = chars[index];
            if (ch < bound.GetStartIndex() || ch > bound.GetEndIndex()) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Holds the full source text and not a slice, plus inclusive start and end indices into it and
    /// the font chosen for that span.
    /// </summary>
    internal sealed class FontRun {
        private string text;
        /// <summary>
        /// start and end both default to 0 until set. SplitByFontCoverage always sets start and
        /// then end to the last covered index.
        /// </summary>
        private int start;
        private int end;
        private IDocumentNode3 font;
        public FontRun(string text, IDocumentNode3 font) {
            SetText(text);
            SetFont(font);
        }
        public string GetText() {
            return text;
        }
        public void SetText(string value) {
            text = value;
        }
        public int GetStart() {
            return start;
        }
        public void SetStart(int value) {
            start = value;
        }
        public int GetEnd() {
            return end;
        }
        public void SetEnd(int value) {
            end = value;
        }
        public IDocumentNode3 GetFont() {
            return font;
        }
        public void SetFont(IDocumentNode3 value) {
            font = value;
        }
    }
}
