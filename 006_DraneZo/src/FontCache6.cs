/// <summary>
/// Process-wide cache of fonts, glyph outlines, glyph widths, default widths and glyph-to-code
/// maps, keyed by font setting. Reads and writes take syncRoot.
/// </summary>
internal sealed class FontCache6 {
    /// <summary>
    /// Shared instance, created on the first GetInstance call and kept for the process; Clear
    /// empties its maps but keeps the object.
    /// </summary>
    private static FontCache6 instance;
    private readonly System.Collections.Generic.Dictionary<ItemSettings, PdfElement> fonts = new System.Collections.Generic.Dictionary<ItemSettings, PdfElement>();
    /// <summary>
    /// Glyph outlines keyed by the font object and then by glyph id, so settings that resolve to
    /// one font object share outlines.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<PdfElement, System.Collections.Generic.Dictionary<int, GraphicsPath2>> glyphs = new System.Collections.Generic.Dictionary<PdfElement, System.Collections.Generic.Dictionary<int, GraphicsPath2>>();
    /// <summary>
    /// Per setting, maps glyph id to its code and width; BuildDocuments turns each setting here
    /// into one rebuilt font and then empties this map.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<ItemSettings, System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry>> widths = new System.Collections.Generic.Dictionary<ItemSettings, System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry>>();
    /// <summary>
    /// Default width per setting; GetDefaultWidth reads an absent setting as 0.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<ItemSettings, uint> defaultWidths = new System.Collections.Generic.Dictionary<ItemSettings, uint>();
    /// <summary>
    /// Per setting, maps glyph id to the distinct 16-bit codes the font's Unicode cmap maps to it,
    /// built in full on the first GetGlyphIds call.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<ItemSettings, System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<uint>>> glyphCodes = new System.Collections.Generic.Dictionary<ItemSettings, System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<uint>>>();

    public FontCache6() {
    }

    /// <summary>
    /// One static lock guards every map and the instance field, so it is shared even by instances
    /// made through the public constructor.
    /// </summary>
    private static object syncRoot = new object();

    /// <summary>
    /// Lazily creates the shared instance under syncRoot, so only one instance is ever built.
    /// </summary>
    internal static FontCache6 GetInstance() {
        lock (syncRoot) {
        FontCache6 current = instance;
        if (current == null) {
            current = new FontCache6();

            instance = current;
        }

        return current;
        }
    }

    /// <summary>
    /// Returns false with font null when the setting has no cached font; unlike LoadFont it never
    /// opens the font source.
    /// </summary>
    internal bool TryGetFont(ItemSettings settings, out PdfElement font) {
        bool found;

        lock (syncRoot) {
            found = fonts.TryGetValue(settings, out font);
        }

        return found;
    }

    /// <summary>
    /// Checks once and again inside a second lock, so only the first font added for a setting
    /// is kept and later ones are dropped without an error.
    /// </summary>
    internal void AddFont(ItemSettings settings, PdfElement font) {
        bool exists;

        lock (syncRoot) {
            exists = fonts.ContainsKey(settings);
        }

        if (!exists) {
            lock (syncRoot) {
                // Rechecked because another thread may have added the setting between the two
                // locks, and Dictionary.Add would throw on that duplicate key.
                if (fonts.ContainsKey(settings)) {
                    return;
                }

                fonts.Add(settings, font);
            }
        }
    }

    /// <summary>
    /// Reports false with path null if the font has no cached glyphs or lacks this id; a stored
    /// null path still reports true.
    /// </summary>
    internal bool TryGetGlyph(PdfElement font, int glyphId, out GraphicsPath2 path) {
        path = null;

        System.Collections.Generic.Dictionary<int, GraphicsPath2> fontGlyphs = null;

        bool found;

        lock (syncRoot) {
        if (!glyphs.TryGetValue(font, out fontGlyphs)) {
            found = false;
        } else {
            found = fontGlyphs.TryGetValue(glyphId, out path);
        }
        }

        return found;
    }

    /// <summary>
    /// Creates the per-font map on the first glyph; after that, a glyph id already present keeps
    /// its first path and later paths are ignored.
    /// </summary>
    internal void AddGlyph(PdfElement font, int glyphId, GraphicsPath2 path) {
        lock (syncRoot) {
            System.Collections.Generic.Dictionary<int, GraphicsPath2> fontGlyphs = null;

            if (!glyphs.TryGetValue(font, out fontGlyphs)) {
                fontGlyphs = new System.Collections.Generic.Dictionary<int, GraphicsPath2>();

                glyphs.Add(font, fontGlyphs);

                fontGlyphs.Add(glyphId, path);

                return;
            }

            if (!fontGlyphs.ContainsKey(glyphId)) {
                fontGlyphs.Add(glyphId, path);
            }
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the same glyph id is added twice for one setting
    /// before BuildDocuments clears the map.
    /// </summary>
    internal void AddWidth(ItemSettings settings, uint glyphId, uint code, double width) {
        lock (syncRoot) {
            System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry> fontWidths;

            if (!widths.TryGetValue(settings, out fontWidths)) {
                widths.Add(settings, fontWidths = new System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry>());
            }

            fontWidths.Add(glyphId, new FontCache6.WidthEntry(code, width));
        }
    }

    internal FontCache6.WidthEntry GetWidth(ItemSettings settings, uint glyphId) {
        FontCache6.WidthEntry result;

        System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry> fontWidths;

        lock (syncRoot) {
        if (!widths.TryGetValue(settings, out fontWidths)) {
            result = null;
        } else {
            FontCache6.WidthEntry entry;

            if (!fontWidths.TryGetValue(glyphId, out entry)) {
                result = null;
            } else {
                result = entry;
            }
        }
        }

        return result;
    }

    internal void SetDefaultWidth(ItemSettings settings, uint width) {
        lock (syncRoot) {
            defaultWidths[settings] = width;
        }
    }

    /// <summary>
    /// Returns 0 for an unknown setting, so a stored 0 and a missing entry read the same.
    /// </summary>
    internal uint GetDefaultWidth(ItemSettings settings) {
        uint width;

        uint result;

        lock (syncRoot) {
        if (!defaultWidths.TryGetValue(settings, out width)) {
            result = 0u;
        } else {
            result = width;
        }
        }

        return result;
    }

    /// <summary>
    /// Rebuilds one TrueType font for each setting that has recorded widths and returns them keyed
    /// by setting. LoadFont and GetGlyphIds take syncRoot again while it is held, and Monitor locks
    /// are reentrant, so this thread does not block, while other callers wait for the whole build.
    /// </summary>
    internal System.Collections.Generic.Dictionary<ItemSettings, ItemSettings> BuildDocuments() {
        System.Collections.Generic.Dictionary<ItemSettings, ItemSettings> result = new System.Collections.Generic.Dictionary<ItemSettings, ItemSettings>();

        lock (syncRoot) {
        foreach (System.Collections.Generic.KeyValuePair<ItemSettings, System.Collections.Generic.Dictionary<uint, FontCache6.WidthEntry>> entry in widths) {
            PdfElement source = LoadFont(entry.Key);

            OpenTypeFont subset = PdfElement.Wrap(FontFormat.TrueType, source, (ConversionOptions3)new ToggleState4(true)) as OpenTypeFont;

            subset.FontSet().SetAscent(source.FontSet().GetAscent());

            subset.FontSet().SetDescent(source.FontSet().GetDescent());

            subset.FontSet().SetLineGap(source.FontSet().GetLineGap());

            subset.FontSet().SetItalicAngle(source.FontSet().GetItalicAngle());

            subset.FontSet().SetWeight(source.FontSet().GetWeight());

            // The source's Author value also becomes the family name, unique id and description in
            // the name table.
            subset.SetAuthor(source.Author());

            subset.GetTables().NameTable().SetResource(ResourceTable3.ResourceId.FamilyName, subset.Author());

            subset.GetTables().NameTable().SetResource(ResourceTable3.ResourceId.UniqueId, subset.Author());

            subset.GetTables().NameTable().SetResource(ResourceTable3.ResourceId.Description, subset.Author());

            subset.GetTables().GlyphTable().Clear();

            subset.CopyGlyphs(source);

            // For each glyph id below Depth, re-adds every code the source's Unicode cmap maps to
            // that glyph, cut to 16 bits; glyphs with no codes add nothing.
            for (uint glyphId = 0u; glyphId < (uint)subset.Depth(); glyphId++) {
                System.Collections.Generic.List<uint> codes = GetGlyphIds(entry.Key, new SymbolKey(glyphId));

                if (codes != null) {
                    foreach (uint code in codes) {
                        subset.Encoding().AddMapping(glyphId, (ushort)code);
                    }
                }
            }

            foreach (System.Collections.Generic.KeyValuePair<uint, FontCache6.WidthEntry> width in entry.Value) {
                // Glyph ids above 65535 are skipped, so for example id 70000 never reaches the
                // encoding.
                if (width.Key > 65535u) {
                    continue;
                }

                // Glyph 0 is not mapped directly: a copy of it is appended as a new glyph record
                // and the code maps to that new id, since in TrueType a cmap entry to glyph 0
                // reads as unmapped.
                if (width.Key == 0u) {
                    subset.Encoding().AddMapping(subset.AddGlyphRecord(subset.GetGlyph(new SymbolKey(0u))), width.Value.Code);
                } else {
                    subset.Encoding().AddMapping(width.Key, width.Value.Code);
                }
            }

            // The font is saved to memory and read back through TrueTypeFontReader, so each result
            // is built from the saved bytes rather than from the edited wrapper.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            try {
                subset.Save(stream);

                result.Add(entry.Key, new TrueTypeFontReader().Read3(new ByteArrayStream(stream.ToArray()), subset.Author()));
            } finally {
                if (null != stream) {
                    stream.Dispose();
                }
            }
        }

        // Cleared only after all settings are built, so a later call rebuilds just the settings
        // whose widths were added since; fonts, glyphs and glyph codes stay cached.
        widths.Clear();

        defaultWidths.Clear();
        }

        return result;
    }

    /// <summary>
    /// Opens the setting's font source the first time it is needed and caches it. The cache write
    /// takes the lock, and if another thread added the same setting in the meantime, that font is
    /// kept.
    /// </summary>
    private PdfElement LoadFont(ItemSettings settings) {
        PdfElement font;

        PdfElement result;

        if (TryGetFont(settings, out font)) {
            result = font;
        } else {
            using (System.IO.Stream stream = settings.GetSession().OpenStream()) {
                // Stream.Length throws NotSupportedException for a stream that cannot seek. The
                // read runs outside the lock, so two threads may both load one setting and the
                // later result is dropped.
                font = PdfElement.FromSource(new FontFile2(FontFormat.TrueType, (StreamSource2)new ByteArrayStream2(new System.IO.BinaryReader(stream).ReadBytes((int)stream.Length))));

                lock (syncRoot) {
                    PdfElement existing;

                    if (fonts.TryGetValue(settings, out existing)) {
                        font = existing;
                    } else {
                        fonts.Add(settings, font);
                    }
                }

                result = font;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the distinct codes that the setting's Unicode cmap maps to the glyph, or null when
    /// the font has no Unicode cmap, the id is at or past the maxp glyph count, or no code maps to
    /// it.
    /// </summary>
    internal System.Collections.Generic.List<uint> GetGlyphIds(ItemSettings settings, SymbolKey glyph) {
        OpenTypeFont font = LoadFont(settings) as OpenTypeFont;

        ComponentRecord2 cmap = font.GetTables().CmapTable().GetUnicodeMap();

        if (cmap == null) {
            return null;
        }

        System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<uint>> codesByGlyph;

        lock (syncRoot) {
        // Built once per setting from every cmap code; codes that translate to glyph 0 are
        // skipped, and each code is kept once per glyph. For example, if codes 65 and 97 both
        // translate to glyph 36, glyph 36 lists 65 and 97.
        if (!glyphCodes.TryGetValue(settings, out codesByGlyph)) {
            glyphCodes.Add(settings, codesByGlyph = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<uint>>());

            System.Collections.Generic.List<uint> codes = cmap.GetOffsets();

            foreach (uint code in codes) {
                uint glyphId = cmap.Translate((ushort)code);

                if (glyphId == 0u) {
                    continue;
                }

                System.Collections.Generic.List<uint> list;

                if (!codesByGlyph.TryGetValue(glyphId, out list)) {
                    codesByGlyph.Add(glyphId, list = new System.Collections.Generic.List<uint>());
                }

                if (!list.Contains((uint)(ushort)code)) {
                    list.Add((uint)(ushort)code);
                }
            }
        }
        }

        System.Collections.Generic.List<uint> result;

        if (glyph.GetRawValue() >= 0u && glyph.GetRawValue() < font.GetTables().MaxpTable().GlyphCount()) {
            System.Collections.Generic.List<uint> found;

            if (!codesByGlyph.TryGetValue(glyph.GetRawValue(), out found)) {
                result = null;
            } else {
                result = found;
            }
        } else {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Drops every cached entry under the lock, so reads and writes wait until it is done.
    /// </summary>
    internal void Clear() {
        lock (syncRoot) {
        fonts.Clear();

        glyphs.Clear();

        widths.Clear();

        defaultWidths.Clear();

        glyphCodes.Clear();
        }
    }

    /// <summary>
    /// Code is the character code BuildDocuments maps the glyph to; Width is the width passed to
    /// AddWidth.
    /// </summary>
    internal sealed class WidthEntry {
        internal uint Code;
        internal double Width;

        internal WidthEntry(uint code, double width) {
            Code = code;

            Width = width;
        }
    }
}
