/*
 * Wraps a descendant font and forwards metrics, scaling, serialization and lifecycle calls to it,
 * casting it to TrueTypeFontProgram, CidFont or FontMetrics2 as each member needs. Its main work
 * is turning a text run into a string of two-byte codes. TryGetEncodedText, or TryEncodeSymbolic
 * for symbolic fonts, resolves each character to a code through the CMap or the owner's glyph
 * tables. Along the way it records code-to-unicode mappings, CID-to-GID entries, used glyphs and
 * widths in the inner font, and caches each code's two-character pair in glyphCodes. The CMap is
 * created lazily on the first encode, and the last run's text and result are cached for repeats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Wraps a composite font and encodes text into two-byte glyph codes,
/// keeping the unicode mapping and glyph widths of the descendant font up to date.
/// </summary>
internal sealed class FontWrapper : FontBase, IContentWriter
{
    /// <summary>
    /// Set directly by the second constructor or SetInnerFont; otherwise GetInnerFont resolves it
    /// on first use from the dictionary's descendant array.
    /// </summary>
    private ITextState innerFont;
    private FontProgram fontProgram;
    /// <summary>
    /// Shared node returned for every empty run; it is created and bound to the encoding once.
    /// </summary>
    private IDocumentNode emptyText;
    /// <summary>
    /// Value of IsSymbolic, valid only once isSymbolicResolved is true.
    /// </summary>
    private bool isSymbolic;
    private bool isSymbolicResolved;
    /// <summary>
    /// Cache of the previous TryGetEncodedText call: the run text, the node produced and the value
    /// recorded for it. The finally block refreshes all three on every exit.
    /// </summary>
    private string lastText;
    private IDocumentNode lastEncodedText;
    private bool lastResult;

    /// <summary>
    /// Encoded hex pairs of glyph codes already written by this font.
    /// </summary>
    private Dictionary<uint, string> glyphCodes = new Dictionary<uint, string>();

    /// <summary>
    /// GetInnerFont needs the dictionary to resolve the descendant, so Initialize runs first; the
    /// descendant is then linked back to this wrapper.
    /// </summary>
    public FontWrapper(IContentStream2 stream)
        : base(stream)
    {
        Initialize();
        GetInnerFont().SetWrapper(this);
    }

    /// <summary>
    /// Builds a fresh font dictionary around an existing descendant font: type and subtype names,
    /// the descendant's base font name, another fixed name entry, and a one-element descendant
    /// array.
    /// </summary>
    public FontWrapper(ITextState font)
        : base(PdfObjectFactory.CreateIndirect((INodeBase)font, font.GetStyle().GetObjectTable(), 0))
    {
        SetValue(PdfObjectFactory.CreateFontDictionary((INodeBase)font, null));
        GetDictionary().Add(StringTable2.GetString(936656685), (IDocumentObject)PdfObjectFactory.CreateName(StringTable2.GetString(936650543)));
        GetDictionary().Add(StringTable2.GetString(936627509), (IDocumentObject)PdfObjectFactory.CreateName(StringTable2.GetString(936628070)));
        GetDictionary().Add(StringTable2.GetString(936627854), (IDocumentObject)PdfObjectFactory.CreateName(font.GetBaseFont().GetName()));
        GetDictionary().Add(StringTable2.GetString(936789444), (IDocumentObject)PdfObjectFactory.CreateName(StringTable2.GetString(936627765)));
        // Must be assigned before the next line: GetInnerFont would otherwise try to read the
        // descendant array entry, which is only being added there.
        innerFont = font;
        GetDictionary().Add(StringTable2.GetString(936628164), (IDocumentObject)PdfObjectFactory.CreateArray((INodeBase)font, new IDocumentObject[] { GetInnerFont() }));
        font.SetWrapper(this);
        RegisterResources();
    }

    /// <summary>
    /// Formats the registry and ordering of the descendant's CID system info into a collection
    /// name, then strips a fixed substring from it.
    /// </summary>
    public bool MatchesFontName()
    {
        string collectionName = string.Format(StringTable2.GetString(936898305), GetInnerFont().GetCidSystemInfo().GetRegistry(), GetInnerFont().GetCidSystemInfo().GetOrdering());
        collectionName = collectionName.Replace(StringTable2.GetString(936652240), string.Empty);
        collectionName = collectionName.Replace(StringTable2.GetString(936652240), string.Empty);
        // A dirty font file entry can also match by its font name. The collection check on the
        // final line covers every other case.
        if (GetFontFileEntry().IsDirty())
        {
            string fontName = GetFontFileEntry().GetAttributes().GetName();
            if (CidFontRegistry.Instance().ContainsFont(fontName) || CidFontRegistry.Instance().ContainsCollection(collectionName))
            {
                return true;
            }
        }
        return CidFontRegistry.Instance().ContainsCollection(collectionName);
    }

    /// <summary>
    /// Null when no descendant can be resolved; otherwise the descendant's parent.
    /// </summary>
    public override IDocumentModel Parent
    {
        get
        {
            if (GetInnerFont() == null)
                return null;
            return GetInnerFont().Parent;
        }
    }

    /// <summary>
    /// Resolves the descendant lazily from the first element of the descendant array, which must
    /// therefore hold at least one element.
    /// </summary>
    public ITextState GetInnerFont()
    {
        if (innerFont == null && GetDictionary() != null)
        {
            IItemList3 descendants = GetDictionary().Get(StringTable2.GetString(936628164)).GetLayout();
            // A non-string element is wrapped in a new indirect stream in this object table.
            // Otherwise the element's own document is wrapped.
            if (!descendants[0].IsString())
            {
                IContentStream2 stream = PdfObjectFactory.CreateIndirect((INodeBase)this, GetStyle().GetObjectTable(), 0, descendants[0]);
                innerFont = PdfObjectFactory.WrapTextState(stream);
            }
            else
            {
                innerFont = PdfObjectFactory.WrapTextState(descendants[0].GetDocument());
            }
        }
        return innerFont;
    }

    /// <summary>
    /// Replaces only the cached field. The dictionary entry and the font's link back to this
    /// wrapper are left as they are.
    /// </summary>
    internal void SetInnerFont(CidFont font)
    {
        innerFont = font;
    }

    /// <summary>
    /// Loads the font program once and caches it. It stays null when there is no font file entry,
    /// or when the entry is neither indirect nor dirty.
    /// </summary>
    public FontProgram GetFontEncoding()
    {
        if (fontProgram == null && GetFontFileEntry() != null)
        {
            // Indirect entries, or string entries whose value is indirect, are decoded from their
            // stream data.
            if (GetFontFileEntry().IsIndirect() || GetFontFileEntry().IsString() && GetFontFileEntry().GetDocument().GetValue().IsIndirect())
            {
                using (GetFontFileEntry().GetSettings().GetStream())
                {
                    fontProgram = (FontProgram)FontFactory.Create(IResource.ResourceKind.FontProgram, GetFontFileEntry().GetSettings().GetStream().GetDecodedData());
                }
            }
            else if (GetFontFileEntry().IsDirty())
            {
                string fontName = GetFontFileEntry().GetAttributes().GetName();
                FontProgram program;
                // Dirty entries load an installed font by name. When no font of that name is
                // installed, a new program is created instead.
                if (FontFactory.Instance().IsInstalled(fontName))
                {
                    program = (FontProgram)FontFactory.Instance().Load(fontName, IResource.ResourceKind.FontProgram);
                }
                else
                {
                    program = (FontProgram)FontFactory.Create(IResource.ResourceKind.FontProgram);
                }
                fontProgram = program;
            }
        }
        return fontProgram;
    }

    public override bool IsVisible
    {
        // Visibility lives on the descendant, so reads and writes both go there.
        get { return GetInnerFont().IsVisible; }
        set { GetInnerFont().IsVisible = value; }
    }

    internal override bool IsSubset
    {
        // This and the following members use direct casts; a descendant of another type raises
        // InvalidCastException.
        get { return ((TrueTypeFontProgram)GetInnerFont()).IsSubset; }
        set { ((TrueTypeFontProgram)GetInnerFont()).IsSubset = value; }
    }

    internal override string GetFontKey()
    {
        return ((TrueTypeFontProgram)GetInnerFont()).GetFontKey();
    }

    internal override void SetMetrics(FontMetrics2 metrics)
    {
        ((TrueTypeFontProgram)GetInnerFont()).SetMetrics(metrics);
    }

    internal override void SetSourceFont(DraneZo.Text.Font font)
    {
        ((TrueTypeFontProgram)GetInnerFont()).SetSourceFont(font);
    }

    /// <summary>
    /// Embeds only for a dirty font file entry whose lower-cased name lacks a fixed substring, and
    /// only when GetFontEncoding yields a program.
    /// </summary>
    internal override void EmbedFontProgram()
    {
        if (GetFontFileEntry() != null && GetFontFileEntry().IsDirty() && !GetFontFileEntry().GetAttributes().GetName().ToLower().Contains(StringTable2.GetString(936504020)))
        {
            FontProgram program = GetFontEncoding();
            if (program != null)
            {
                // Removed first so the key ends up holding only the new stream reference added at
                // the end.
                GetDictionary().Remove(StringTable2.GetString(936789444));
                EmbeddedFileStream fontStream;
                IContentStream2 reference;
                // The font bytes are compressed by the Deflate encoder, and the matching filter is
                // recorded on the stream with an empty parameter dictionary.
                IStreamFilter filter = DecodeParmsResolver.GetFilter(EncryptionMode.Deflate);
                IStreamFilter2 encoder = FilterFactory.CreateEncoder(EncryptionMode.Deflate);
                fontStream = new EmbeddedFileStream((INodeBase)this);
                INamedObjectCollection parameters = new PdfDictionary((INodeBase)this);
                fontStream.GetStream().Encode(filter, parameters, new MemoryStream(encoder.Process(FontFactory.Instance().GetFontData(program), null)));
                // The embedded stream is stored as a new indirect object, and the dictionary
                // refers to it by reference.
                reference = PdfObjectFactory.CreateIndirect((INodeBase)this, GetStyle().GetObjectTable(), 0);
                reference.SetValue(fontStream);
                GetDictionary().Add(StringTable2.GetString(936789444), (IDocumentObject)reference);
            }
        }
    }

    public override int Serialize()
    {
        return ((TrueTypeFontProgram)GetInnerFont()).Serialize();
    }

    protected internal override void BeforeWrite()
    {
        ((TrueTypeFontProgram)GetInnerFont()).BeforeWrite();
    }

    protected internal override void AfterWrite()
    {
        ((TrueTypeFontProgram)GetInnerFont()).AfterWrite();
    }

    public override bool IsEmbedded
    {
        get { return ((TrueTypeFontProgram)GetInnerFont()).IsEmbedded; }
    }

    /// <summary>
    /// Decided once from the owner, which is passed as null when it is not a DeflateSource, and
    /// cached in the two fields.
    /// </summary>
    public bool IsSymbolic()
    {
        if (!isSymbolicResolved)
        {
            isSymbolic = SymbolicFontHelper.IsSymbolic(Owner as DeflateSource);
            isSymbolicResolved = true;
        }
        return isSymbolic;
    }

    public override IDocumentAccessor Owner
    {
        get { return GetInnerFont().Owner; }
    }

    /// <summary>
    /// All measuring overloads forward to the descendant viewed as FontMetrics2.
    /// </summary>
    public override double GetGlyphWidth(IDocumentNode text, double fontSize)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureText(text, fontSize);
    }

    public override double GetGlyphWidth(IDocumentNode text, double fontSize, out GlyphPosition[] positions)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureText(text, fontSize, out positions);
    }

    public override void Layout(IDocumentNode text, double fontSize, out double width, out double height, out GlyphPosition[] positions, out bool complete, bool measureOnly)
    {
        ((FontMetrics2)GetInnerFont()).Layout(text, fontSize, out width, out height, out positions, out complete, measureOnly);
    }

    public override double GetGlyphWidth(IDocumentNode text, int start, int length, double fontSize)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureRange(text, start, length, fontSize);
    }

    public override double GetGlyphWidth(IDocumentNode text, int start, int length, double fontSize, out GlyphPosition[] positions)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureRange(text, start, length, fontSize, out positions);
    }

    public override double GetGlyphWidth(string text, double fontSize)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureText(text, fontSize);
    }

    public override double GetGlyphWidth(string text, double fontSize, out GlyphPosition[] positions)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureText(text, fontSize, out positions);
    }

    public override double GetGlyphWidth(IDocumentNode text, int start, int length, double fontSize, out GlyphPosition[] positions, bool measureOnly)
    {
        return ((FontMetrics2)GetInnerFont()).MeasureRange(text, start, length, fontSize, out positions, measureOnly);
    }

    public override double GetCharWidth(char character, double fontSize)
    {
        return GetInnerFont().GetCharWidth(character, fontSize);
    }

    /// <summary>
    /// Non-CID descendants are not measured: width is 0, height equals fontSize, and positions
    /// holds one empty slot per glyph in the span.
    /// </summary>
    public void Evaluate(IDocumentAccessor accessor, TextSpan span, double fontSize, out double width, out double height, out GlyphPosition[] positions, out bool complete, bool measureOnly)
    {
        CidFont cidFont = GetInnerFont() as CidFont;
        if (cidFont != null)
        {
            cidFont.Evaluate(accessor, span, fontSize, out width, out height, out positions, out complete, measureOnly);
            return;
        }
        width = 0d;
        height = fontSize;
        positions = new GlyphPosition[span.GetGlyphs().Count];
        // Completeness comes from the CMap's system info when the encoding is Type0; any other
        // encoding reports complete.
        Type0Encoding encoding = Transform() as Type0Encoding;
        if (encoding != null)
        {
            complete = encoding.GetCMap().GetSystemInfo().IsComplete();
            return;
        }
        complete = true;
    }

    /// <summary>
    /// Same as the overload above, without the measureOnly flag.
    /// </summary>
    public void Evaluate(IDocumentAccessor accessor, TextSpan span, double fontSize, out double width, out double height, out GlyphPosition[] positions, out bool complete)
    {
        CidFont cidFont = GetInnerFont() as CidFont;
        if (cidFont != null)
        {
            cidFont.Evaluate(accessor, span, fontSize, out width, out height, out positions, out complete);
            return;
        }
        width = 0d;
        height = fontSize;
        positions = new GlyphPosition[span.GetGlyphs().Count];
        Type0Encoding encoding = Transform() as Type0Encoding;
        if (encoding != null)
        {
            complete = encoding.GetCMap().GetSystemInfo().IsComplete();
            return;
        }
        complete = true;
    }

    public override double GetMissingWidth()
    {
        return GetInnerFont().GetMissingWidth();
    }

    public override double ScaleWidth(double value)
    {
        return GetInnerFont().ScaleWidth(value);
    }

    public override double ScaleHeight(double value)
    {
        return GetInnerFont().ScaleHeight(value);
    }

    public override double ScaleSize(double value)
    {
        return GetInnerFont().ScaleSize(value);
    }

    public override double ScaleOffset(double value)
    {
        return GetInnerFont().ScaleOffset(value);
    }

    /// <summary>
    /// Returns null when the encoding is not Type0 or has no map or no code table. Otherwise it
    /// wraps the table's code for the given value as a glyph.
    /// </summary>
    internal Glyph2 LookupGlyph(int code)
    {
        Type0Encoding encoding = Transform() as Type0Encoding;
        if (encoding == null || encoding.GetEncodingMap() == null)
        {
            return null;
        }
        CodeTable table = encoding.GetEncodingMap().GetCodeTable();
        if (table == null)
        {
            return null;
        }
        return new DefaultGlyphProvider(table.GetCode(code));
    }

    /// <summary>
    /// Returns true only when every character found a glyph and a nonzero width. The encoded node
    /// can still be produced when it returns false.
    /// </summary>
    public override bool TryGetEncodedText(TextRun run, out IDocumentNode encoded, EncodingContext context = null)
    {
        encoded = null;
        uint code;
        uint glyphIndex;
        Glyph2 glyph;
        bool allFound = true;
        bool result;
        CMap cmap;
        char character;
        uint codePoint;
        double width;
        char[] hexDigits;
        StringBuilder builder = new StringBuilder();
        // A hit needs a stored node, so a previous call that left encoded null, such as the
        // refusal below, is retried.
        if (lastText == run.Text)
        {
            if (lastEncodedText != null)
            {
                encoded = lastEncodedText;
                return lastResult;
            }
        }
        try
        {
            // Empty text needs no mapping work and is always reported as fully encoded.
            if (run.Text == string.Empty)
            {
                if (emptyText == null)
                {
                    emptyText = PdfObjectFactory.CreateString(string.Empty, (INodeBase)this, true);
                    emptyText.SetEncodingInfo(Transform());
                }
                encoded = emptyText;
                return true;
            }
            // Refuses, with encoded still null, when a dirty font file entry's lower-cased name
            // does not contain a fixed substring (ordinal, invariant-culture search).
            if (GetFontFileEntry().IsDirty() && CultureInfo.InvariantCulture.CompareInfo.IndexOf(GetFontFileEntry().GetAttributes().GetName().ToLower(CultureInfo.InvariantCulture), StringTable2.GetString(936504020), CompareOptions.Ordinal) == -1)
            {
                return false;
            }
            // Without an owner the text cannot be mapped, so control falls through to the plain
            // string built after this block.
            if (Owner != null)
            {
                // The symbolic path is tried first. A success returns at once; a failure returns
                // false unless the context allows falling back to the per-character path.
                if (IsSymbolic() && SymbolicFontHelper.CanEncode(run.Text, Owner as DeflateSource))
                {
                    bool encodedSymbolic = TryEncodeSymbolic(Owner as DeflateSource, run, out encoded);
                    if (encodedSymbolic)
                    {
                        return encodedSymbolic;
                    }
                    if (context == null || !context.AllowFallback())
                    {
                        allFound = encodedSymbolic;
                        return encodedSymbolic;
                    }
                }
                ITextState font = GetInnerFont();
                IIndexTable glyphTable = Owner.GetGlyphIndexTable();
                // The CMap is created on first use. Transform().Invalidate() makes the encoding
                // pick up the newly attached CMap.
                if (GetCMap() == null)
                {
                    cmap = CreateCMap(font, StringTable2.GetString(937284855));
                    SetCMap(cmap);
                    Transform().Invalidate();
                }
                cmap = GetCMap();
                WidthTable widths = GetInnerFont().GetWidths();
                bool widthsChanged = false;
                for (int index = 0; index < run.Text.Length; index++)
                {
                    character = run.Text[index];
                    codePoint = character;
                    // Control and ignorable characters are dropped and emit no bytes.
                    if (!char.IsControl(character) && !AngleHelper.IsIgnorable(character))
                    {
                        // 0xD800–0xDBFF is the high-surrogate range. The low surrogate is
                        // consumed, and the pair is combined into one code point.
                        if (codePoint >= 55296u && codePoint <= 56319u)
                        {
                            if (index < run.Text.Length - 1)
                            {
                                index++;
                            }
                            // If the high surrogate is the last character, index is not advanced,
                            // so this re-reads it. It then fails the low-surrogate test
                            // (0xDC00–0xDFFF) and the character is skipped.
                            character = run.Text[index];
                            if (character < 56320u || character > 57343u)
                            {
                                continue;
                            }
                            codePoint = FontResolver.ToCodePoint(codePoint, (uint)character);
                        }
                        code = 0u;
                        // The CMap is consulted only when the run carries no glyph indices. It is
                        // looked up by code point first, then by the run's source code at the same
                        // index. A result of 0 means not found.
                        if (run.GlyphIndices == null)
                        {
                            code = cmap.GetMappingTable().GetCode((int)codePoint);
                            if (code == 0u)
                            {
                                uint sourceCode = run.SourceCodes[index];
                                code = cmap.GetMappingTable().GetCode((int)sourceCode);
                            }
                        }
                        glyphIndex = 0u;
                        // No code yet: a glyph is taken from the run's indices when present, or
                        // else looked up in the owner's glyph index table when the owner has a
                        // character map table.
                        if (code == 0u)
                        {
                            glyph = null;
                            if (run.GlyphIndices != null && run.GlyphIndices.Length > index)
                            {
                                glyphIndex = run.GlyphIndices[index];
                                glyph = new DefaultGlyphProvider(glyphIndex);
                            }
                            else if (Owner is DeflateSource && ((DeflateSource)Owner).GetCharacterMap().GetTable() != null)
                            {
                                glyph = glyphTable.GetEntry(codePoint);
                                if (glyph is DefaultGlyphProvider)
                                {
                                    // The shared not-defined glyph counts as not found.
                                    if ((object)glyph == (object)DefaultGlyphProvider.GetNotDefined())
                                    {
                                        glyph = null;
                                    }
                                    else
                                    {
                                        glyphIndex = (ushort)((DefaultGlyphProvider)glyph).GetIndex();
                                    }
                                }
                            }
                            if ((object)glyph != null)
                            {
                                // With a non-identity CID-to-GID map on the matching subtype, the
                                // glyph is mapped back to its CID. For example, glyph 37 with no
                                // CID and no glyph behind CID 37 gets code 37.
                                if (GetInnerFont().GetCidToGidMap() != null && GetInnerFont().GetSubtype().GetName() == StringTable2.GetString(936628215) && !GetInnerFont().GetCidToGidMap().IsIdentity())
                                {
                                    code = GetInnerFont().GetCidToGidMap().GetCidForGlyph((int)glyphIndex);
                                    if (code == 0u && GetInnerFont().GetCidToGidMap().GetGlyphForCid((int)glyphIndex) == 0)
                                    {
                                        code = glyphIndex;
                                    }
                                }
                                else
                                {
                                    code = glyphIndex;
                                }
                                // Records code to code point in the unicode mapping unless that
                                // code is locked.
                                if (!cmap.GetMappingTable().IsLocked(code))
                                {
                                    cmap.GetMappingTable().AddMapping(code, codePoint);
                                }
                                // Keeps the CID-to-GID map in step with the chosen code. The
                                // ushort casts keep only the low 16 bits.
                                if (GetInnerFont().GetCidToGidMap() != null && GetInnerFont().GetSubtype().GetName() == StringTable2.GetString(936628215))
                                {
                                    GetInnerFont().GetCidToGidMap().SetMapping((ushort)code, (ushort)glyphIndex);
                                }
                                // Adds the glyph to the used set at most once.
                                INamedFieldEntry usedGlyphs = GetUsedGlyphs();
                                if (usedGlyphs != null && !usedGlyphs.GetField().Contains(glyph))
                                {
                                    usedGlyphs.GetField().Add(glyph);
                                }
                            }
                        }
                        else
                        {
                            // When the CMap supplied the code, the glyph behind that CID is still
                            // marked as used, for the matching subtype with a map.
                            INamedFieldEntry usedGlyphs = GetUsedGlyphs();
                            if (usedGlyphs != null && font.GetCidToGidMap() != null && font.GetSubtype().GetName() == StringTable2.GetString(936628215))
                            {
                                DefaultGlyphProvider mappedGlyph = new DefaultGlyphProvider((uint)font.GetCidToGidMap().GetGlyphForCid((int)code));
                                if (!usedGlyphs.GetField().Contains(mappedGlyph))
                                {
                                    usedGlyphs.GetField().Add(mappedGlyph);
                                }
                            }
                        }
                        // Widths and the byte pair are computed only the first time a code appears
                        // in this font. Later occurrences reuse the cached pair.
                        if (!glyphCodes.ContainsKey(code))
                        {
                            if (!widths.Contains((int)code))
                            {
                                // On the CMap path glyphIndex is still 0 here. Without a
                                // CID-to-GID map, or when the map has no glyph, the code itself is
                                // used as the glyph index and the run is marked incomplete.
                                if (font.GetCidToGidMap() != null && font.GetSubtype().GetName() == StringTable2.GetString(936628215))
                                {
                                    glyphIndex = (uint)font.GetCidToGidMap().GetGlyphForCid((int)code);
                                }
                                if (glyphIndex == 0u)
                                {
                                    glyphIndex = code;
                                    allFound = false;
                                }
                                width = 0d;
                                try
                                {
                                    // Advance width is scaled to a 1000-unit em.
                                    width = Owner.GetMetrics().GetAdvanceWidth(new DefaultGlyphProvider(glyphIndex)) / Owner.GetMetrics().GetUnitsPerEm() * 1000d;
                                    // Only widths above both 2048 and twice the units per em are
                                    // replaced by the missing width. With 1000 units, 2500 is
                                    // replaced. With 2048 units, 2100 is kept.
                                    if (width > 2048d && width > Owner.GetMetrics().GetUnitsPerEm() * 2u)
                                    {
                                        width = GetMissingWidth();
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    allFound = false;
                                    if (GetInnerFont().GetDefaultWidthEntry() != null && !GetInnerFont().GetDefaultWidthEntry().IsDictionary())
                                    {
                                        width = GetInnerFont().GetDefaultWidthEntry().ToDouble();
                                    }
                                }
                                catch (ArgumentOutOfRangeException)
                                {
                                    allFound = false;
                                }
                                // Stored even when measuring failed, so a failed glyph keeps width
                                // 0 (or the default) and is not measured again.
                                widths.Set((int)code, width);
                                widthsChanged = true;
                            }
                            else if (DictionaryHelper.AreClose(widths.Get((int)code), 0d, 0.1))
                            {
                                allFound = false;
                            }
                            // The code is written as four hex digits. Each pair becomes one
                            // character, so code 0x012C yields the characters 0x01 and 0x2C.
                            hexDigits = AngleHelper.ToHexDigits((int)code, 4);
                            string encodedPair = string.Concat(AngleHelper.ToByteChar(hexDigits[0], hexDigits[1]).ToString(), AngleHelper.ToByteChar(hexDigits[2], hexDigits[3]).ToString());
                            builder.Append(encodedPair);
                            glyphCodes[code] = encodedPair;
                        }
                        else
                        {
                            builder.Append(glyphCodes[code]);
                        }
                    }
                }
                // The descendant's width array is rebuilt at most once per run, and only if a
                // width was added.
                if (widthsChanged)
                {
                    ((CidFont)GetInnerFont()).UpdateWidths();
                }
                // The true flag marks the string as holding encoded bytes; the plain fallback
                // below passes false.
                encoded = PdfObjectFactory.CreateString(builder.ToString(), (INodeBase)this, true);
                encoded.SetEncodingInfo(Transform());
                // For italic or dirty fonts, the encoded string is registered with the parent's
                // subset options, which are created on first need, and the font is tracked as
                // used.
                if (IsItalic() || IsDirty2())
                {
                    if (Parent.GetOptions() == null)
                    {
                        Parent.SetOptions(new SubsetOptions((CidFont)GetInnerFont()));
                    }
                    Parent.GetOptions().Register(encoded);
                    FontUsageTracker.Get(GetReference()).Track(this);
                }
                return allFound;
            }
            // Reached only without an owner: the text is stored as-is, bound to the encoding.
            encoded = PdfObjectFactory.CreateString(run.Text, (INodeBase)this, false);
            encoded.SetEncodingInfo(Transform());
            lastText = run.Text;
            result = allFound;
        }
        finally
        {
            lastText = run.Text;
            lastEncodedText = encoded;
            lastResult = allFound;
        }
        return result;
    }

    /// <summary>
    /// Returns false, with encoded null, when the symbolic helper does not support this text.
    /// Otherwise it encodes the glyphs that the source's registered mapper produces.
    /// </summary>
    private bool TryEncodeSymbolic(DeflateSource source, TextRun run, out IDocumentNode encoded)
    {
        encoded = null;
        if (!SymbolicFontHelper.Supports(source, run.Text))
        {
            return false;
        }
        uint code;
        uint glyphIndex;
        string encodedPair;
        string text = string.Empty;
        CMap cmap;
        GlyphMetrics metrics;
        char[] hexDigits;
        bool allFound = true;
        ITextState font = GetInnerFont();
        Owner.GetGlyphIndexTable();
        if (GetCMap() == null)
        {
            cmap = CreateCMap(font, StringTable2.GetString(937284855));
            SetCMap(cmap);
            Transform().Invalidate();
        }
        cmap = GetCMap();
        WidthTable widths = GetInnerFont().GetWidths();
        bool widthsChanged = false;
        foreach (Glyph2 glyph in GlyphMapperRegistry.Instance().GetMapper(source).MapText(run.Text))
        {
            // A null glyph leaves code 0, and that code is still encoded into the output.
            code = 0u;
            glyphIndex = 0u;
            if ((object)glyph != null)
            {
                if (glyph is DefaultGlyphProvider)
                {
                    glyphIndex = (ushort)((DefaultGlyphProvider)glyph).GetIndex();
                }
                // Unlike the per-character path, a missing CID here falls straight back to the
                // glyph index.
                if (GetInnerFont().GetCidToGidMap() != null && GetInnerFont().GetSubtype().GetName() == StringTable2.GetString(936628215) && !GetInnerFont().GetCidToGidMap().IsIdentity())
                {
                    code = GetInnerFont().GetCidToGidMap().GetCidForGlyph((int)glyphIndex);
                    if (code == 0u)
                    {
                        code = glyphIndex;
                    }
                }
                else
                {
                    code = glyphIndex;
                }
                if (!cmap.GetMappingTable().IsLocked(code))
                {
                    // The unicode value comes from a reverse lookup of the glyph in the owner's
                    // glyph index table.
                    uint unicode = Owner.GetGlyphIndexTable().GetIndexOf(glyph);
                    cmap.GetMappingTable().AddMapping(code, unicode);
                }
                if (GetInnerFont().GetCidToGidMap() != null && GetInnerFont().GetSubtype().GetName() == StringTable2.GetString(936628215))
                {
                    GetInnerFont().GetCidToGidMap().SetMapping((ushort)code, (ushort)glyphIndex);
                }
                if (GetUsedGlyphs() != null && !GetUsedGlyphs().GetField().Contains(glyph))
                {
                    GetUsedGlyphs().GetField().Add(glyph);
                }
            }
            if (!glyphCodes.ContainsKey(code))
            {
                // Widths come from glyph metrics, scaled to a 1000-unit em. If the metrics are
                // missing or out of range, no width is stored and the run is not marked
                // incomplete.
                if (!widths.Contains((int)code))
                {
                    if (font.GetCidToGidMap() != null && font.GetSubtype().GetName() == StringTable2.GetString(936628215))
                    {
                        glyphIndex = (uint)font.GetCidToGidMap().GetGlyphForCid((int)code);
                    }
                    if (glyphIndex == 0u)
                    {
                        glyphIndex = code;
                    }
                    metrics = null;
                    try
                    {
                        metrics = Owner.GetGlyphMetrics().GetMetrics(new DefaultGlyphProvider(glyphIndex));
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                    if (metrics != null)
                    {
                        widths.Set((int)code, metrics.GetAdvanceWidth() / metrics.GetUnitsPerEm() * 1000d);
                        widthsChanged = true;
                    }
                }
                else if (widths.Get((int)code) == 0d)
                {
                    allFound = false;
                }
                // Same two-characters-per-code layout as in TryGetEncodedText, built by string
                // concatenation.
                hexDigits = AngleHelper.ToHexDigits((int)code, 4);
                encodedPair = string.Empty;
                encodedPair += AngleHelper.ToByteChar(hexDigits[0], hexDigits[1]).ToString();
                encodedPair += AngleHelper.ToByteChar(hexDigits[2], hexDigits[3]).ToString();
                text += encodedPair;
                glyphCodes[code] = encodedPair;
            }
            else
            {
                text += glyphCodes[code];
            }
        }
        if (widthsChanged)
        {
            ((CidFont)GetInnerFont()).UpdateWidths();
        }
        encoded = PdfObjectFactory.CreateString(text, (INodeBase)this, true);
        encoded.SetEncodingInfo(Transform());
        // Same subset registration and usage tracking as the per-character path.
        if (IsItalic() || IsDirty2())
        {
            if (Parent.GetOptions() == null)
            {
                Parent.SetOptions(new SubsetOptions((CidFont)GetInnerFont()));
            }
            Parent.GetOptions().Register(encoded);
            FontUsageTracker.Get(GetReference()).Track(this);
        }
        return allFound;
    }

    /// <summary>
    /// Creates a unicode mapping for the given font and binds it to a new stream object.
    /// </summary>
    private CMap CreateCMap(ITextState font, string cmapName)
    {
        // The CMap takes the descendant's registry, ordering and supplement, and is given the
        // requested name.
        CMap cmap = (CMap)FontFactory.Create(IResource.ResourceKind.CMap, cmapName, true, font.GetCidSystemInfo().GetRegistry().GetText(), font.GetCidSystemInfo().GetOrdering().GetText(), font.GetCidSystemInfo().GetSupplement().ToInt32());
        // The stream dictionary shares the font's CID system info object and adds three fixed
        // entries, one of them the integer 0.
        IBranchNode cmapDictionary = PdfObjectFactory.CreateDictionary((INodeBase)this);
        ((INamedObjectCollection)cmapDictionary).Add(StringTable2.GetString(936656685), (IDocumentObject)PdfObjectFactory.CreateName(StringTable2.GetString(936616201)));
        ((INamedObjectCollection)cmapDictionary).Add(StringTable2.GetString(936613000), (IDocumentObject)PdfObjectFactory.CreateName(cmapName));
        ((INamedObjectCollection)cmapDictionary).Add(StringTable2.GetString(936628129), (IDocumentObject)font.GetCidSystemInfo());
        ((INamedObjectCollection)cmapDictionary).Add(StringTable2.GetString(936616924), (IDocumentObject)PdfObjectFactory.CreateInteger(0));
        IContentStream2 cmapStream = PdfObjectFactory.CreateIndirect((INodeBase)this, GetStyle().GetObjectTable(), 0, (IDocumentObject)cmapDictionary);
        // Binding ties the CMap to the new indirect stream's settings.
        cmap.Bind(cmapStream.GetSettings());
        return cmap;
    }

    /// <summary>
    /// Returns null for a missing node or text. Otherwise it requires a Type0Encoding, which
    /// decodes the node and fills its prefix and suffix; one of the two is returned according to
    /// useSuffix.
    /// </summary>
    public override string GetTextForDisplay(IDocumentNode text, bool useSuffix)
    {
        if (text == null || text.GetText() == null)
        {
            return null;
        }
        (Transform() as Type0Encoding).Decode(text, useSuffix);
        if (useSuffix)
        {
            return text.GetSuffix();
        }
        return text.GetPrefix();
    }

    /// <summary>
    /// Both descendants must be CidFont instances. The source's descendant state is copied into
    /// this wrapper's descendant first.
    /// </summary>
    public void CopyStateFrom(FontWrapper source)
    {
        CidFont sourceFont = (CidFont)source.GetInnerFont();
        CidFont targetFont = (CidFont)GetInnerFont();
        source.GetValue().AsDictionary();
        INamedObjectCollection entries = GetValue().AsDictionary();
        targetFont.CopyFrom(sourceFont);
        // The source's font file entry replaces any existing one. It is removed first so that Add
        // does not meet an existing key.
        if (source.GetFontFileEntry() != null)
        {
            if (entries.ContainsKey(StringTable2.GetString(936789444)))
            {
                entries.Remove(StringTable2.GetString(936789444));
            }
            entries.Add(StringTable2.GetString(936789444), source.GetFontFileEntry());
        }
        if (source.GetCMap() != null)
        {
            // A missing CMap is created with a name built from the target's ordering plus a fixed
            // suffix, and the source's mappings are copied into it. An existing CMap is left as it
            // is.
            if (GetCMap() == null)
            {
                string cmapName = targetFont.GetCidSystemInfo().GetOrdering().GetText() + StringTable2.GetString(937284765);
                CMap cmap = CreateCMap(targetFont, cmapName);
                SetCMap(cmap);
                FontFactory.Instance().CopyMappings(source.GetCMap(), GetCMap());
            }
            // The CID-to-GID map is always rebuilt from the target CMap and replaces the old map.
            // Each mapped value is read as a full code point. Codes whose glyph is not a
            // DefaultGlyphProvider get no entry.
            CidToGidMap map = new CidToGidMap((CidFont)GetInnerFont());
            foreach (uint key in ((IHandleTable)GetCMap().GetMappingTable()).GetKeys())
            {
                // Each CMap key is a code. Its unicode value is resolved to a glyph through the
                // target owner's glyph index table.
                int code = (int)key;
                uint unicode = (uint)GetCMap().GetMappingTable().GetMapping((uint)code);
                Glyph2 glyph = targetFont.Owner.GetGlyphIndexTable().GetEntry(unicode);
                if (glyph is DefaultGlyphProvider)
                {
                    uint glyphIndex = ((DefaultGlyphProvider)glyph).GetIndex();
                    map.SetMapping((ushort)code, (ushort)glyphIndex);
                }
            }
            // Replaces the target's map even if no entry was added.
            targetFont.SetCidToGidMap(map);
        }
    }

    internal override void Serialize(IContentStream2 stream)
    {
        ((CidFont)GetInnerFont()).Serialize(stream);
    }

    internal override void ReleaseResources()
    {
        ((CidFont)GetInnerFont()).ReleaseResources();
    }

    internal override void ReloadResources()
    {
        ((CidFont)GetInnerFont()).ReloadResources();
    }

    /// <summary>
    /// The descendant is restored before this wrapper's base state.
    /// </summary>
    public override void Restore()
    {
        GetInnerFont().Restore();
        base.Restore();
    }

    /// <summary>
    /// Only the descendant receives the parent; nothing happens when it cannot be resolved.
    /// </summary>
    protected internal override void SetParent(IDocumentModel parent)
    {
        if (GetInnerFont() != null)
        {
            ((TrueTypeFontProgram)GetInnerFont()).SetParent(parent);
        }
    }

    /// <summary>
    /// A null descriptor makes this a no-op. Otherwise the descendant applies the state first;
    /// italic fonts then restore the base state, and the label and refresh follow in that order.
    /// </summary>
    internal override void ApplyState(FontDescriptor descriptor, ITextBlock block)
    {
        if (descriptor == null)
        {
            return;
        }
        (GetInnerFont() as TrueTypeFontProgram).ApplyState(descriptor, block);
        if (IsItalic())
        {
            base.Restore();
        }
        ApplyLabel(block);
        RefreshState();
    }

    /// <summary>
    /// True only for a DeflateSource owner whose character map has a table, the same condition that
    /// lets TryGetEncodedText look up glyphs by code point.
    /// </summary>
    internal bool HasEncodingTable()
    {
        DeflateSource source = Owner as DeflateSource;
        if (source == null)
        {
            return false;
        }
        return source.GetCharacterMap().GetTable() != null;
    }
}
