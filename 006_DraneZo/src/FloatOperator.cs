/*
 * Converts PDF font data and operands into text and glyph records, and holds small value types for
 * layout and text styles. FloatOperator keeps one float that it parses from an operand string,
 * writes to the graphics blend, and prints back through a template. ColorSpaceState rewrites the
 * footer's margin sets and then hands off to a base-class context. TextFontHandler.Clear fills the
 * encoding, isRaw and resolvedFont fields, and every decoding method reads them. Those methods
 * stream codes through a GlyphWriterBase subclass into a shared StringBuilder. TextStyleKey parses
 * a parenthesised style string and prints it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class FloatOperator : NumberFormatterBase
{
    /// <summary>
    /// The only state; Parse and SetValue overwrite it, and Accept and ToString read it.
    /// </summary>
    private float value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197415);
    }

    public float GetValue()
    {
        return value;
    }

    public void SetValue(float newValue)
    {
        value = newValue;
    }

    public override int Parse(string data)
    {
        // Skips the first two characters and drops the last one. For a 10-character operand,
        // Substring(2, 7) keeps indices 2 through 8. Operands shorter than three characters make
        // Substring throw.
        string number = data.Substring(2, data.Length - 1 - 2);
        // Parsing uses the shared ParseFormat provider so the decimal separator does not depend on
        // the current culture; a malformed number throws FormatException.
        value = float.Parse(number, NumberFormatterBase.ParseFormat);
        return 0;
    }

    public override void Accept(IGraphicsContext3 graphics)
    {
        IShape shape = graphics.GetBlend();
        // The stored value is passed through PageGeometry.DivideByTen before it reaches the blend
        // shape, so the stored value and the applied value differ in scale.
        shape.SetValue(PageGeometry.DivideByTen(value));
    }

    public override string ToString()
    {
        string text = value.ToString(NumberFormatterBase.TwoDigitFormat);
        // The formatted number replaces a placeholder inside a decoded template, and DefaultLabel
        // is prepended.
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581197433).Replace(StringDecoder2.GetString(1580711850), text));
    }
}

internal sealed class ColorSpaceState : ModifierBase
{
    /// <summary>
    /// Both state getters return the same live footer layout, so default and alternate start out
    /// identical.
    /// </summary>
    protected override PageLayout2 GetDefaultState()
    {
        return context.GetFooter().GetLayout();
    }

    protected override PageLayout2 GetAlternateState()
    {
        return context.GetFooter().GetLayout();
    }

    /// <summary>
    /// Does nothing to the layout when neither the secondary nor the tertiary set is active, and
    /// goes straight to GetActiveContext.
    /// </summary>
    public override PlotSurface GetBaseContext()
    {
        if (GetSecondary().IsSet() || GetTertiary().IsSet())
        {
            if (HasSameTransform())
            {
                // With a shared transform, only the tertiary set is applied to the live footer
                // margins, and the returned set is not stored. Any effect therefore comes from the
                // call itself.
                ApplyTransformSet(context.GetFooter().GetLayout().GetMargins(), GetTertiary());
            }
            else
            {
                // The copy lets the secondary transform change its own set without touching the
                // live margins, which the second layout keeps.
                ProfileSet first = ProfileSet.CloneExtensions.Copy(context.GetFooter().GetLayout().GetMargins());
                ProfileSet second = context.GetFooter().GetLayout().GetMargins();
                if (GetSecondary().IsSet())
                {
                    first = ApplyTransformSet(first, GetSecondary());
                }
                if (GetTertiary().IsSet())
                {
                    second = ApplyTransformSet(second, GetTertiary());
                }
                // Both layouts are built from the current footer layout before SetLayouts replaces
                // it. The first reuses the page-size object and the second gets its own copy.
                context.GetFooter().SetLayouts(new PageLayout2(context.GetFooter().GetLayout().GetPageSize(), first), new PageLayout2(LineSegment2.CloneHelper.CopyOf(context.GetFooter().GetLayout().GetPageSize()), second));
            }
        }
        return GetActiveContext();
    }

    public override PlotSurface GetOverrideContext()
    {
        // Mirrors GetBaseContext, but applies ApplyBounds instead of ApplyTransformSet and ends
        // with PrepareContext.
        if (GetSecondary().IsSet() || GetTertiary().IsSet())
        {
            if (HasSameTransform())
            {
                ApplyBounds(context.GetFooter().GetLayout().GetMargins(), GetTertiary());
            }
            else
            {
                ProfileSet first = ProfileSet.CloneExtensions.Copy(context.GetFooter().GetLayout().GetMargins());
                ProfileSet second = context.GetFooter().GetLayout().GetMargins();
                if (GetSecondary().IsSet())
                {
                    first = ApplyBounds(first, GetSecondary());
                }
                if (GetTertiary().IsSet())
                {
                    second = ApplyBounds(second, GetTertiary());
                }
                context.GetFooter().SetLayouts(new PageLayout2(context.GetFooter().GetLayout().GetPageSize(), first), new PageLayout2(LineSegment2.CloneHelper.CopyOf(context.GetFooter().GetLayout().GetPageSize()), second));
            }
        }
        return PrepareContext();
    }
}

internal abstract partial class TextFontHandler : ContentOperatorBase
{
    /// <summary>
    /// Set by Clear and read by every decoding method; it turns strings into code sequences and
    /// maps codes to characters.
    /// </summary>
    private CharacterMapAdapter encoding;
    private PdfFontWrapper font;
    /// <summary>
    /// True when the font resource dictionary has the checked entry. IsEmbedded reports this flag,
    /// and it picks the raw-code branch in MapCharacter and the writers.
    /// </summary>
    private bool isRaw;
    private bool symbolic;

    public TextFontHandler(PdfFontWrapper font) : base(font)
    {
        this.font = font;
        // Clear runs in the constructor, so encoding and resolvedFont are ready before any text is
        // decoded.
        Clear();
    }

    internal CharacterMapAdapter GetEncoding()
    {
        return encoding;
    }

    protected PdfFontWrapper GetFont()
    {
        return font;
    }

    internal bool IsSymbolic()
    {
        return symbolic;
    }

    internal void SetSymbolic(bool value)
    {
        symbolic = value;
    }

    public bool IsEmbedded()
    {
        return isRaw;
    }

    internal CharacterMapper2 GetResolvedFont()
    {
        return resolvedFont;
    }

    /// <summary>
    /// Walks the cursor's next line through the encoding and keeps only codes that map to a
    /// character; GlyphCollector.CollectCode does the filtering.
    /// </summary>
    public int[] GetCharCodes(ITextCursor cursor)
    {
        GlyphCollector collector = new GlyphCollector();
        collector.owner = this;
        collector.codes = new List<int>();
        encoding.EnumerateCodes(cursor.ReadLine(), new TextEncoding.CodeUnitHandler(collector.CollectCode));
        return collector.codes.ToArray();
    }

    public override GlyphInfo[] GetSpans(ITextCursor cursor, bool useGlyphName)
    {
        List<GlyphInfo> glyphs = new List<GlyphInfo>();
        string token;
        if (!font.IsEmbedded())
        {
            if (font.ShouldUseFallback() && !font.IsSubset() && font.IsEmbedded())
            {
                token = cursor.ReadToken();
                for (int i = 0; i < token.Length; i++)
                {
                    char character = token[i];
                    GlyphInfo glyph = GetFont().GetMetrics().Encoding().GetGlyphByChar(character);
                    glyphs.Add(glyph);
                }
            }
            else
            {
                // Each code decoded by the encoding is turned into glyph info through GetSpan, in
                // input order.
                foreach (uint code in GetEncoding().ToCodes(cursor.ReadLine()))
                {
                    glyphs.Add(GetSpan((int)code));
                }
            }
        }
        else
        {
            // On this path, each character of the token is looked up by its Unicode value in the
            // font's metrics encoding.
            token = cursor.ReadToken();
            for (int i = 0; i < token.Length; i++)
            {
                char character = token[i];
                glyphs.Add(font.GetMetrics().Encoding().GetGlyphByUnicode(character));
            }
        }
        return glyphs.ToArray();
    }

    public override void Clear()
    {
        base.Clear();
        // The resource may be the font wrapper itself or a FontFile, whose parent font is used
        // instead. If neither yields a wrapper, the fields keep the state base.Clear left them in.
        PdfFontWrapper wrapper = GetFontResource() as PdfFontWrapper;
        if (wrapper == null)
        {
            FontFile fontFile = GetFontResource() as FontFile;
            if (fontFile != null)
            {
                wrapper = fontFile.ParentFont() as PdfFontWrapper;
            }
        }
        if (wrapper != null)
        {
            encoding = ObjectWrappers.WrapGfo((INodeRange)wrapper);
            // When the resource dictionary lacks this entry, Unicode mapping is resolved from a
            // named or built CMap. Otherwise the codes are treated as raw and the owner's map is
            // used.
            if (!GetFontResource().GetResourceDict().HasEntry(StringDecoder2.GetString(1580228946)))
            {
                isRaw = false;
                if (wrapper.GetParent().HasYuv())
                {
                    string baseName = wrapper.GetParent().GetYuv().GetText();
                    // Builds a collection name from the descriptor's registry and ordering, then
                    // removes a decoded substring from it before the registry lookup.
                    string collection = string.Format(StringDecoder2.GetString(1580466637), wrapper.GetWrappedTarget().FontDescriptor().GetRegistry(), wrapper.GetWrappedTarget().FontDescriptor().GetOrdering());
                    collection = collection.Replace(StringDecoder2.GetString(1580726296), string.Empty);
                    if (ResourceKeyRegistry.GetInstance().ContainsPrimaryKey(baseName) || ResourceKeyRegistry.GetInstance().ContainsSecondaryKey(collection))
                    {
                        string cmapName = collection + StringDecoder2.GetString(1581129950);
                        // Two collection names are excluded, so for them no cached CMap is loaded
                        // and resolvedFont may stay null.
                        if (collection != StringDecoder2.GetString(1581129938) && collection != StringDecoder2.GetString(1581129977))
                        {
                            ChartHost cachedMap = CMapFactory.GetCachedCMap(cmapName);
                            resolvedFont = ObjectWrappers.WrapDoh(cachedMap);
                        }
                    }
                }
                // Fallback used only when no CMap was found: the container text must match a
                // decoded name and the font must not be a subset.
                if (resolvedFont == null && wrapper.GetWrappedTarget().GetContainer() != null && wrapper.GetWrappedTarget().GetContainer().GetText() == StringDecoder2.GetString(1580229009) && !wrapper.GetWrappedTarget().IsSubset())
                {
                    OpenTypeFont openType = wrapper.GetWrappedTarget().GetMetrics() as OpenTypeFont;
                    if (openType != null)
                    {
                        ComponentRecord2 subtable = openType.GetTables().GetCmapTable().GetDefaultSubtable();
                        if (subtable != null)
                        {
                            ChartHost builtMap = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.Identity);
                            // Inverts the font's default cmap subtable. Each glyph offset is
                            // translated to its character code, and the pair is added to an
                            // identity-based map.
                            foreach (uint glyph in subtable.GetOffsets())
                            {
                                uint code = subtable.Translate((ushort)glyph);
                                builtMap.GetContext().OnRange(code, glyph);
                            }
                            resolvedFont = ObjectWrappers.WrapBhm(builtMap);
                            // The early return skips nothing else; it only marks that resolvedFont
                            // now comes from the font's own cmap.
                            return;
                        }
                    }
                }
            }
            else
            {
                isRaw = true;
                if (wrapper.GetOwner() != null)
                {
                    resolvedFont = ObjectWrappers.WrapDoh(wrapper.GetOwner());
                }
            }
        }
    }

    public override void SetSegment(ITextCursor cursor, bool pushAndShowChar)
    {
        // A null cursor leaves the segment untouched.
        if (cursor == null)
        {
            return;
        }
        EncodedText2 text = (EncodedText2)cursor;
        // At the end of the cursor the raw operand is used and its angle brackets are removed, so
        // it is decoded by code units. Otherwise the next line is decoded as codes.
        string data = text.IsAtEnd() ? text.GetRawText() : text.ReadLine();
        if (text.IsAtEnd())
        {
            data = data.TrimStart('<').TrimEnd('>');
        }
        StringBuilder builder = new StringBuilder(data.Length);
        GlyphPositionCollector collector = null;
        try
        {
            collector = new GlyphPositionCollector(resolvedFont, encoding, isRaw, builder, IsSymbolic(), GetFont(), pushAndShowChar);
            if (text.IsAtEnd())
            {
                encoding.EnumerateCodeUnits(data, new TextEncoding.CodeUnitHandler(collector.AppendGlyph));
            }
            else
            {
                encoding.EnumerateCodes(data, new TextEncoding.CodeUnitHandler(collector.AppendGlyph));
            }
        }
        catch (IndexOutOfRangeException ex)
        {
            throw new Failure(string.Format(StringDecoder2.GetString(1581129865), DocumentAccess.GetDefaultSettings().GetFontName(font)), ex);
        }
        // Symbol substitution runs on the finished text, after the positions were collected. The
        // per-code texts in the positions therefore hold the unsubstituted characters.
        SymbolCharMap.ReplaceSymbols(builder);
        EncodedText2.SegmentCollection segments = new EncodedText2.SegmentCollection(text, collector.GetPositions());
        segments.SetSegment(builder.ToString(), pushAndShowChar);
    }

    public override string Format(string text, bool usePDFGlyphSetEncoding, bool pushAndShowChar)
    {
        // The flag plays the same role as IsAtEnd in SetSegment: it strips the brackets and
        // selects code-unit enumeration.
        if (usePDFGlyphSetEncoding)
        {
            text = text.TrimStart('<').TrimEnd('>');
        }
        StringBuilder builder = new StringBuilder();
        try
        {
            GlyphWriterBase writer = new GlyphWriterBase(resolvedFont, encoding, isRaw, builder, IsSymbolic(), GetFont(), pushAndShowChar);
            if (usePDFGlyphSetEncoding)
            {
                encoding.EnumerateCodeUnits(text, new TextEncoding.CodeUnitHandler(writer.AppendGlyph));
            }
            else
            {
                encoding.EnumerateCodes(text, new TextEncoding.CodeUnitHandler(writer.AppendGlyph));
            }
        }
        catch (IndexOutOfRangeException ex)
        {
            throw new Failure(string.Format(StringDecoder2.GetString(1581129865), DocumentAccess.GetDefaultSettings().GetFontName(font)), ex);
        }
        SymbolCharMap.ReplaceSymbols(builder);
        return builder.ToString();
    }

    public override ElementBinder CreateTextRuns(ITextCursor cursor, bool useGlyphName, TwoLevelIndex index)
    {
        return CreateTextRuns(cursor, useGlyphName);
    }

    public override ElementBinder CreateTextRuns(ITextCursor cursor, bool useGlyphName)
    {
        EncodedText2 text = (EncodedText2)cursor;
        string data = text.IsAtEnd() ? text.GetRawText() : text.ReadLine();
        if (text.IsAtEnd())
        {
            data = data.TrimStart('<').TrimEnd('>');
        }
        ElementBinder runs;
        GlyphRunWriter writer;
        StringBuilder builder = new StringBuilder();
        writer = null;
        runs = new ElementBinder();
        // Capacity is twice the input length, since one code may expand into several glyph records
        // when ligatures are split.
        runs.SetElements(new List<GlyphInfo3>(data.Length * 2));
        try
        {
            writer = new GlyphRunWriter(resolvedFont, encoding, isRaw, builder, IsSymbolic(), GetFont(), useGlyphName, runs, this);
            if (text.IsAtEnd())
            {
                encoding.EnumerateCodeUnits(data, new TextEncoding.CodeUnitHandler(writer.AppendGlyph));
            }
            else
            {
                encoding.EnumerateCodes(data, new TextEncoding.CodeUnitHandler(writer.AppendGlyph));
            }
        }
        catch (IndexOutOfRangeException ex)
        {
            throw new Failure(string.Format(StringDecoder2.GetString(1581129865), DocumentAccess.GetDefaultSettings().GetFontName(font)), ex);
        }
        // The run key is the complete decoded text, after the writer has appended every glyph.
        runs.SetKey(builder.ToString());
        return runs;
    }

    /// <summary>
    /// Maps one code to a character through the same branches as GlyphWriterBase.AppendGlyph, but
    /// returns a single char and skips ligature and surrogate handling.
    /// </summary>
    protected char MapCharacter(uint code)
    {
        char character;
        if (resolvedFont != null)
        {
            if (!isRaw)
            {
                character = encoding.MapCharacter((char)code);
                return resolvedFont.MapCharacter(character);
            }
            char mapped = resolvedFont.MapCharacter((char)code);
            if (IsSymbolic())
            {
                character = (char)GetFont().GetMetrics().Encoding().GetUnicode(new SymbolKey(code));
                // Soft hyphen (U+00AD) becomes '-' and no-break space (U+00A0) becomes ' '. These
                // replacements apply only on this raw, symbolic path.
                if (character == 173)
                {
                    character = '-';
                }
                if (character == 160)
                {
                    character = ' ';
                }
                mapped = character;
            }
            return mapped;
        }
        // Without resolvedFont the encoding maps the code, and a symbolic font overrides that with
        // its own Unicode table, without the hyphen and space replacements.
        character = encoding.MapCharacter((char)code);
        if (IsSymbolic())
        {
            character = (char)GetFont().GetMetrics().Encoding().GetUnicode(new SymbolKey(code));
        }
        return character;
    }

    /// <summary>
    /// Records one GlyphInfo3 per code in the shared ElementBinder, alongside the text written to
    /// the StringBuilder.
    /// </summary>
    private sealed class GlyphRunWriter : GlyphWriterBase
    {
        private ElementBinder runs;
        private GlyphInfo3 currentGlyph;
        private ITextLayout layout;
        /// <summary>
        /// Set by ResolveGlyphs when it has already added this code's glyphs, so AppendGlyph must
        /// not add a second record.
        /// </summary>
        private bool handled;

        public GlyphRunWriter(CharacterMapper2 fontData, CharacterMapAdapter encoding, bool isRaw, StringBuilder output, bool forceMapping, PdfFontWrapper fontProgram, bool keepSpacing, ElementBinder runs, ITextLayout layout)
            : base(fontData, encoding, isRaw, output, forceMapping, fontProgram, keepSpacing)
        {
            this.runs = runs;
            this.layout = layout;
        }

        public override void AppendGlyph(uint code, uint index)
        {
            // A new record is made for every code, and the flag is reset before the base writer
            // triggers AppendUnit or AppendChar.
            currentGlyph = new GlyphInfo3();
            handled = false;
            base.AppendGlyph(code, index);
            if (!handled)
            {
                // The fallback record stores the enumeration index as line, the code as column,
                // and the span for the code as font. This overwrites anything a failed
                // ResolveGlyphs left on the record.
                currentGlyph.SetLineIndex((int)index);
                currentGlyph.SetColumnIndex((int)code);
                currentGlyph.SetFont(layout.GetSpan((int)code));
                runs.GetElements().Add(currentGlyph);
            }
        }

        protected override void AppendUnit(CharBuffer3 buffer)
        {
            // A lone symbol is written like a plain character, so only multi-character units go
            // through symbol conversion and glyph resolution.
            if (buffer.Symbols == null)
            {
                AppendChar(buffer.Symbol);
                return;
            }
            CharBuffer3 converted = default(CharBuffer3);
            converted.Symbols = new char[buffer.Symbols.Length];
            // The lead symbol and each extra character are converted separately through the same
            // to-symbol map; characters not in the map pass through unchanged.
            if (SymbolCharMap.GetToSymbolMap().ContainsKey(buffer.Symbol))
            {
                converted.Symbol = SymbolCharMap.GetToSymbolMap()[buffer.Symbol];
            }
            else
            {
                converted.Symbol = buffer.Symbol;
            }
            for (int i = 0; i < buffer.Symbols.Length; i++)
            {
                char character = buffer.Symbols[i];
                if (SymbolCharMap.GetToSymbolMap().ContainsKey(character))
                {
                    converted.Symbols[i] = SymbolCharMap.GetToSymbolMap()[character];
                }
                else
                {
                    converted.Symbols[i] = character;
                }
            }
            ResolveGlyphs(converted);
            currentGlyph.SetKerning(new CharBuffer3?(converted));
            // Marks the run collection as holding multi-character units.
            runs.SetEnabled(true);
            output.Append(converted.Symbol);
            output.Append(converted.Symbols);
        }

        private void ResolveGlyphs(CharBuffer3 buffer)
        {
            // Only subset, non-simple fonts get per-character glyph records; other fonts keep the
            // single fallback record from AppendGlyph.
            if (!fontProgram.IsSubset() || fontProgram.IsSimpleFont())
            {
                return;
            }
            bool useCode = !fontProgram.HasFontProgram();
            // Glyphs are looked up by code when there is no font program. Under that lookup the
            // method continues only when the encoding targets Html; with a font program it always
            // continues.
            if (!(fontProgram.GetEncoding().GetTargetFormat() == DraneZo.SaveFormat.Html) & useCode)
            {
                return;
            }
            List<GlyphInfo3> glyphs = new List<GlyphInfo3>();
            GlyphInfo3 first;
            if (!TryCreateGlyph(buffer.Symbol, runs.GetElements().Count, useCode, out first))
            {
                return;
            }
            currentGlyph.SetLineIndex(first.LineIndex());
            currentGlyph.SetColumnIndex(first.ColumnIndex());
            currentGlyph.SetFont(first.Font());
            glyphs.Add(currentGlyph);
            for (int i = 0; i < buffer.Symbols.Length; i++)
            {
                GlyphInfo3 next;
                if (!TryCreateGlyph(buffer.Symbols[i], first.LineIndex() + i + 1, useCode, out next))
                {
                    // Resolution is all-or-nothing. A failure on any character returns before
                    // AddRange, so no partial records are added and AppendGlyph falls back.
                    return;
                }
                glyphs.Add(next);
            }
            runs.GetElements().AddRange(glyphs);
            handled = true;
        }

        private bool TryCreateGlyph(char character, int lineIndex, bool useCode, out GlyphInfo3 glyph)
        {
            glyph = null;
            GlyphInfo info;
            if (useCode)
            {
                info = fontProgram.GetGlyphForCode(character);
            }
            else
            {
                info = fontProgram.GetMetrics().Encoding().GetGlyphByChar(character);
            }
            // A glyph without glyph-table data, or one that GlyphHelper reports as missing or
            // blank, is rejected.
            if (fontProgram.GetMetrics().GetGlyphTable().GetGlyphData(info) == null || GlyphHelper.IsMissingOrBlank(info))
            {
                return false;
            }
            GlyphInfo3 result = new GlyphInfo3();
            result.SetLineIndex(lineIndex);
            // The column holds the glyph's raw value cut to 16 bits.
            result.SetColumnIndex((ushort)info.GetSelf().GetRawValue());
            result.SetFont(info);
            glyph = result;
            return true;
        }

        protected override void AppendChar(char character)
        {
            char symbol = ToSymbol(character);
            currentGlyph.SetCharacter(symbol);
            output.Append(symbol);
        }

        private char ToSymbol(char character)
        {
            Dictionary<char, char> map = SymbolCharMap.GetToSymbolMap();
            if (map.ContainsKey(character))
            {
                return SymbolCharMap.GetToSymbolMap()[character];
            }
            return character;
        }
    }

    private sealed class GlyphPositionCollector : GlyphWriterBase
    {
        /// <summary>
        /// Holds one entry per code, in enumeration order, pairing each code with the text it
        /// produced.
        /// </summary>
        private readonly List<CharCode> charCodes = new List<CharCode>();

        public GlyphPositionCollector(CharacterMapper2 fontData, CharacterMapAdapter encoding, bool isRaw, StringBuilder output, bool forceMapping, PdfFontWrapper fontProgram, bool keepSpacing)
            : base(fontData, encoding, isRaw, output, forceMapping, fontProgram, keepSpacing)
        {
        }

        public override void AppendGlyph(uint code, uint index)
        {
            base.AppendGlyph(code, index);
            // lastText holds the text of the most recent append, whether it went through
            // AppendUnit or AppendChar.
            charCodes.Add(new CharCode(code, lastText));
        }

        internal List<CharCode> GetPositions()
        {
            return charCodes;
        }
    }

    /// <summary>
    /// Turns one code at a time into text in the shared output; subclasses override AppendUnit and
    /// AppendChar to record extra data.
    /// </summary>
    private class GlyphWriterBase
    {
        protected CharacterMapper2 fontData;
        protected bool isRaw;
        protected CharacterMapAdapter encoding;
        protected StringBuilder output;
        protected string lastText;
        protected bool forceMapping;
        protected PdfFontWrapper fontProgram;
        protected bool keepSpacing;
        /// <summary>
        /// Starts the Private Use Area range handed out to combining marks, and counts upward for
        /// the life of one writer. For example, the first mark becomes U+E000 and the second
        /// U+E001.
        /// </summary>
        private char nextPrivateChar = '\uE000';

        public GlyphWriterBase(CharacterMapper2 fontData, CharacterMapAdapter encoding, bool isRaw, StringBuilder output, bool forceMapping, PdfFontWrapper fontProgram, bool keepSpacing)
        {
            this.fontData = fontData;
            this.encoding = encoding;
            this.isRaw = isRaw;
            this.output = output;
            this.forceMapping = forceMapping;
            this.fontProgram = fontProgram;
            this.keepSpacing = keepSpacing;
        }

        public virtual void AppendGlyph(uint code, uint index)
        {
            char character;
            string text;
            if (fontData != null)
            {
                // With a map that is not raw, the code is first mapped through the encoding and
                // then to a Unicode string.
                if (!isRaw)
                {
                    character = encoding.MapCharacter((char)code);
                    CharBuffer3 buffer = default(CharBuffer3);
                    LigatureHelper.ApplyLigature(fontData.GetUnicodeString(character), keepSpacing, ref buffer);
                    AppendUnit(buffer);
                    return;
                }
                text = fontData.GetUnicodeString((char)code);
                // Zero-width spaces in the mapped text are turned into ordinary spaces.
                text = text.Replace('\u200B', ' ');
                if (fontProgram.GetDocument().GetOptions().GetFontOptions().GetMode() == FontConfig.UseUnicodeTable)
                {
                    OpenTypeFont openType = fontProgram.GetMetrics() as OpenTypeFont;
                    // In Unicode-table mode, on Windows, an OpenType font that has a platform 3,
                    // encoding 1 cmap subtable supplies the character from its own encoding and
                    // replaces the mapped text.
                    if (openType != null && openType.GetTables().GetCmapTable() != null && !CommonHelpers.IsNotWindows() && openType.GetTables().GetCmapTable().FindSubtables(3, 1).Length != 0)
                    {
                        char mapped = (char)openType.Encoding().GetUnicode(new SymbolKey(code));
                        text = mapped.ToString();
                    }
                }
                if (text.Length == 2)
                {
                    // Two-character results go through lam-alef normalisation before ligature
                    // handling.
                    text = ArabicShaper.NormalizeLamAlef(text);
                }
                // The font's own Unicode table is consulted when mapping is forced, or when the
                // mapped text equals a decoded value. Soft hyphen and no-break space are replaced
                // as in MapCharacter.
                if (forceMapping || text == StringDecoder2.GetString(1580726296))
                {
                    if (HasUnicodeMapping(fontProgram.GetMetrics()))
                    {
                        character = (char)fontProgram.GetMetrics().Encoding().GetUnicode(new SymbolKey(code));
                        if (character == 173)
                        {
                            character = '-';
                        }
                        if (character == 160)
                        {
                            character = ' ';
                        }
                        text = character.ToString(CultureInfo.InvariantCulture);
                    }
                }
                CharBuffer3 units = default(CharBuffer3);
                LigatureHelper.ApplyLigature(text, keepSpacing, ref units);
                AppendUnit(units);
                return;
            }
            // Without a Unicode map, the encoding maps the code. At most one of the three
            // adjustments below applies, in this order of priority.
            character = encoding.MapCharacter((char)code);
            if (forceMapping)
            {
                character = (char)fontProgram.GetMetrics().Encoding().GetUnicode(new SymbolKey(code));
            }
            else if (fontProgram.ShouldUseFallback() && fontProgram.GetTextLayout().GetSpan((int)character) == null && fontProgram.GetTextLayout().GetSpan((int)code) != null)
            {
                character = (char)code;
            }
            else if (IsCombiningMark(character))
            {
                // Combining marks get a private character so they are not joined to the previous
                // character in the output.
                character = nextPrivateChar++;
            }
            AppendChar(character);
        }

        private bool IsCombiningMark(char character)
        {
            UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(character);
            return category == UnicodeCategory.NonSpacingMark || category == UnicodeCategory.EnclosingMark;
        }

        private bool HasUnicodeMapping(IDocumentNode3 node)
        {
            // A nonzero Id counts as having a mapping. Id 0 requires the node to be an
            // OpenTypeFont, and the cast throws otherwise; then the cmap table decides.
            if ((int)node.Id() != 0)
            {
                return true;
            }
            return ((OpenTypeFont)node).GetTables().GetCmapTable() != null;
        }

        protected virtual void AppendUnit(CharBuffer3 buffer)
        {
            char[] symbols = buffer.Symbols;
            if (symbols == null || symbols.Length == 0)
            {
                lastText = buffer.Symbol.ToString();
            }
            else
            {
                // The lead symbol and the extra characters are joined. For example, Symbol 'f'
                // with Symbols ['i'] gives lastText "fi".
                char[] characters = new char[symbols.Length + 1];
                characters[0] = buffer.Symbol;
                Array.Copy(symbols, 0, characters, 1, symbols.Length);
                lastText = new string(characters);
            }
            output.Append(lastText);
        }

        protected virtual void AppendChar(char character)
        {
            lastText = character.ToString();
            output.Append(character);
        }
    }

    private sealed class GlyphCollector
    {
        public TextFontHandler owner;
        public List<int> codes;

        internal void CollectCode(uint code, uint index)
        {
            // uint.MaxValue marks a code with no value and is skipped.
            if (code == uint.MaxValue)
            {
                return;
            }
            char character = (char)owner.encoding.GetSource().GetMapper().GetCharacter(code);
            // Because && binds tighter than ||, a nonzero character is always kept. A zero
            // character is kept only for code 0 when the mapper has an explicit mapping for it.
            if (character != 0 || code == 0u && owner.encoding.GetSource().GetMapper().HasMapping(code))
            {
                codes.Add(character);
            }
        }
    }
}

/// <summary>
/// Key for a text style: Equals compares font index, colour, size and variant, and ignores Context
/// and both offsets.
/// </summary>
internal sealed class TextStyleKey
{
    public int FontNameIndex;
    public System.Drawing.Color Color;
    public int Size;
    public int Variant;
    internal ColorRangeSet Context;
    internal int OffsetX;
    internal int OffsetY;

    public TextStyleKey(int fontNameIndex, int size, System.Drawing.Color color, int variant, ColorRangeSet context, int offsetX = 0, int offsetY = 0)
    {
        FontNameIndex = fontNameIndex;
        Size = size;
        Color = color;
        Variant = variant;
        Context = context;
        OffsetX = offsetX;
        OffsetY = offsetY;
    }

    /// <summary>
    /// Variant values: KindNone prints nothing, KindLeft prints the first variant word, and any
    /// other nonzero value prints the second.
    /// </summary>
    public static int KindNone = 0;
    public static int KindLeft = 1;
    public static int KindRight = 2;

    public static int GetHalfSize(TextStyleKey key)
    {
        if (key == null || key.Variant == KindNone)
        {
            return 0;
        }
        // Integer division, so a size of 11 gives 5; a null key or a key with no variant gives 0.
        return key.Size / 2;
    }

    private string GetFontName()
    {
        return ChoiceValue.Find(FontNameIndex).GetName();
    }

    private static int GetFontIndex(string name)
    {
        return ChoiceValue.Find(name).GetIndex();
    }

    public override int GetHashCode()
    {
        // Hashes the printed form, which contains the same four fields Equals compares, so equal
        // keys hash alike.
        return ToString().GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (obj == (object)this)
        {
            return true;
        }
        if (obj is TextStyleKey)
        {
            TextStyleKey other = (TextStyleKey)obj;
            if (FontNameIndex == other.FontNameIndex)
            {
                if (Color.Equals(other.Color) && Size == other.Size)
                {
                    return Variant == other.Variant;
                }
            }
            return false;
        }
        return false;
    }

    public static TextStyleKey Parse(DocumentContext2 context, string text)
    {
        if (text.StartsWith(StringDecoder2.GetString(1580704169)) && text.EndsWith(StringDecoder2.GetString(1580704161)))
        {
            // The text must start and end with the checked delimiters, or ArgumentException is
            // thrown. Only the slice between index 1 and Length - 1 is parsed.
            text = StringSlicer.Slice(text, 1, text.Length - 1);
            // The same pattern is applied again to each remainder. Group 1 holds the next field
            // and group 2 the rest, giving font name, colour, size and an optional variant in
            // turn.
            Match match = Regex.Match(text, StringDecoder2.GetString(1579537849), RegexOptions.IgnoreCase);
            string fontName = match.Groups[1].Value;
            match = Regex.Match(match.Groups[2].Value, StringDecoder2.GetString(1579537849), RegexOptions.IgnoreCase);
            string colorText = match.Groups[1].Value;
            match = Regex.Match(match.Groups[2].Value, StringDecoder2.GetString(1579537849), RegexOptions.IgnoreCase);
            // The size must be a valid integer, or int.Parse throws FormatException.
            int size = int.Parse(match.Groups[1].Value);
            match = Regex.Match(match.Groups[2].Value, StringDecoder2.GetString(1579537849), RegexOptions.IgnoreCase);
            int variant = KindNone;
            if (match.Success)
            {
                // The variant is lower-cased before comparison, and an unrecognised word leaves
                // KindNone.
                string variantText = match.Groups[1].Value.ToLower();
                if (variantText == StringDecoder2.GetString(1579537474))
                {
                    variant = KindLeft;
                }
                else if (variantText == StringDecoder2.GetString(1579537513))
                {
                    variant = KindRight;
                }
            }
            System.Drawing.Color color;
            try
            {
                color = ColorParser3.ParseColor(context, colorText);
            }
            catch (LabelledItem ex)
            {
                // Colour parse failures come back as ArgumentException, carrying the description
                // from the original exception.
                throw new ArgumentException(ex.Describe());
            }
            // The parsed key has no context and zero offsets, since the string does not carry
            // them.
            return new TextStyleKey(GetFontIndex(fontName), size, color, variant, null);
        }
        throw new ArgumentException(StringDecoder2.GetString(1579537524));
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        // Prints "(name,colour,size)", with ",variant" added before the closing parenthesis when a
        // variant is set. Parse reads the same layout back.
        builder.Append('(');
        builder.Append(GetFontName());
        builder.Append(',');
        builder.Append(ColorParser3.ToHexString(Color));
        builder.Append(',');
        builder.Append(Size);
        if (Variant != KindNone)
        {
            builder.Append(',');
            if (Variant == KindLeft)
            {
                builder.Append(StringDecoder2.GetString(1579537474));
            }
            else
            {
                builder.Append(StringDecoder2.GetString(1579537513));
            }
        }
        builder.Append(')');
        return builder.ToString();
    }
}
