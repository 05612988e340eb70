/*
 * Converts character codes from a font's text into Unicode strings and back, and defines several
 * small supporting types. In TextKeyResolver, Format, GetCharAt and both CreateTextRuns overloads
 * send each code through ResolveKey. ResolveKey takes one of two paths: the FontEncoding
 * glyph-name path, or ResolveCode, which tries a symbolic cmap lookup, then the key table, then
 * FontEncoding, then the raw code. TransliterateText and TransliterateChar run the other way, from
 * Unicode back to codes, and can fall back to a lazily built map from glyph to codes. SymbolKey is
 * a GlyphInfo compared by its numeric value. SettingsStore3 dispatches dynamic members by name
 * hash, and the remaining classes hold an offset, a context or layout spacing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Base class for resolvers that map one font's character codes to text. Subclasses can change the
/// path by overriding IsModeActive and ResolveKeyForward, and by setting UseFlag, Mode and
/// UseFallback.
/// </summary>
internal abstract class TextKeyResolver : ContentOperatorBase
{
    /// <summary>
    /// Built on first use by BuildGlyphCodeMap and never rebuilt; maps each glyph to every code in
    /// the font's index range that yields it, in ascending order.
    /// </summary>
    private Dictionary<GlyphInfo, List<int>> glyphCodes;
    /// <summary>
    /// Optional table of code-to-name entries; when it is null, key-table resolution and reverse
    /// lookup are skipped.
    /// </summary>
    private BaseMap keyTable;
    /// <summary>
    /// Stays null until EnsureFallback runs; TryResolveFromKeyTable calls ParseCharCode on it when
    /// a key-table name gives no character.
    /// </summary>
    private FontEncodingResolver encodingResolver;
    protected bool UseFlag;
    protected ImageFormat2 Mode = ImageFormat2.Auto;
    /// <summary>
    /// While this is true, IsSymbolicCmapFont returns false, so the cmap and reverse-map paths stay
    /// off.
    /// </summary>
    protected bool UseFallback = true;

    public TextKeyResolver(IFontHost font) : base(font) => this.encodingResolver = (FontEncodingResolver) null;

    /// <summary>
    /// Idempotent: it creates the resolver once and keeps the first instance.
    /// </summary>
    public void EnsureFallback()
    {
        if (this.encodingResolver != null)
            return;
        this.encodingResolver = new FontEncodingResolver((ContentOperatorBase) this);
    }

    internal BaseMap GetKeyTable() => this.keyTable;

    internal void SetKeyTable(BaseMap table) => this.keyTable = table;

    public ImageFormat2 GetResolutionMode() => this.Mode;

    public bool GetUseFlag() => this.UseFlag;

    /// <summary>
    /// Produces one GlyphInfo per char of the cursor's line, by calling GetSpan on each char code;
    /// an empty line yields an empty array.
    /// </summary>
    public override GlyphInfo[] GetSpans(ITextCursor cursor, bool flag)
    {
        string text = cursor.ReadLine();
        GlyphInfo[] spans = new GlyphInfo[text.Length];
        int index = 0;
        for (int length = text.Length; index < length; ++index)
            spans[index] = this.GetSpan((int) text[index], flag);
        return spans;
    }

    /// <summary>
    /// Resolves with the encoding map when UseEncodingMap allows it. If the result contains a NUL
    /// char, it resolves the whole text again without the encoding map, and keeps that second
    /// result even if it also has NULs.
    /// </summary>
    public override string Format(string text, bool decodeHex, bool flag)
    {
        bool useEncoding = this.UseEncodingMap();
        string result = this.Format(text, decodeHex, flag, useEncoding);
        return result.IndexOf(char.MinValue) >= 0 ? this.Format(text, decodeHex, flag, false) : result;
    }

    /// <summary>
    /// When decodeHex is set, a bracketed hex string is first turned into one char per byte. Each
    /// char is then resolved on its own, and its main Symbol plus any extra Symbols are appended in
    /// order.
    /// </summary>
    private string Format(string text, bool decodeHex, bool flag, bool useEncoding)
    {
        string source = text;
        if (decodeHex)
            text = this.DecodeAngleBracketedHex(source);
        if (text.Length == 0)
            return string.Empty;
        StringBuilder builder = new StringBuilder(text.Length);
        int index = 0;
        int last = text.Length - 1;
        while (index <= last)
        {
            CharBuffer3 buffer = new CharBuffer3();
            GlyphInfo glyph;
            this.ResolveKey((int) text[index], flag, useEncoding, ref buffer, out glyph);
            builder.Append(buffer.Symbol);
            if (buffer.Symbols != null)
                builder.Append(buffer.Symbols);
            ++index;
        }
        // Symbol replacement runs on the finished string, not per char, so it can act on sequences
        // that span several resolved chars.
        SymbolCharMap.ReplaceSymbols(builder);
        return builder.ToString();
    }

    /// <summary>
    /// Leaves the text unchanged unless it is angle-bracketed hex. If the stripped content is not
    /// hex, it returns that content without the brackets.
    /// </summary>
    private string DecodeAngleBracketedHex(string text)
    {
        if (!PdfUtility.IsAngleBracketedHex(text))
            return text;
        text = text.TrimStart('<').TrimEnd('>');
        if (!PdfUtility.IsHexString(text))
            return text;
        int position = 0;
        int bytesPerChar = 1;
        StringBuilder builder = new StringBuilder(text.Length / 2);
        while (position < text.Length)
        {
            // Takes two hex digits per char, and a trailing odd digit on its own: "4142" gives
            // "AB", and "414" gives 'A' followed by (char)4.
            string chunk = text.Length - position <= bytesPerChar * 2 ? text.Substring(position) : text.Substring(position, bytesPerChar * 2);
            position += bytesPerChar * 2;
            int code = int.Parse(chunk, NumberStyles.HexNumber);
            builder.Append((char) code);
        }
        return builder.ToString();
    }

    public override char GetCharAt(int code, bool flag)
    {
        CharBuffer3 buffer = new CharBuffer3();
        this.ReadTo(code, flag, ref buffer);
        return buffer.Symbol;
    }

    /// <summary>
    /// True only when FontEncoding exists and has at least one Differences entry. It is false when
    /// document options exist with text mode FontConfig.Enabled and IsModeActive holds, which by
    /// default it always does.
    /// </summary>
    private bool UseEncodingMap()
    {
        return this.FontEncoding != null && this.FontEncoding.GetDictionary().GetDifferences().GetCount() > 0 ? !(this.Context.GetDocument().GetOptions() != null && this.Context.GetDocument().GetOptions().GetTextOptions().GetMode() == FontConfig.Enabled && this.IsModeActive()) : false;
    }

    public override void ReadTo(int code, bool flag, ref CharBuffer3 buffer)
    {
        bool useEncoding = this.UseEncodingMap();
        GlyphInfo glyph;
        this.ResolveKey(code, flag, useEncoding, ref buffer, out glyph);
    }

    /// <summary>
    /// Sets glyph only on the ResolveCode path; the encoding-map path passes the glyph name through
    /// LigatureHelper and leaves glyph null.
    /// </summary>
    private void ResolveKey(
      int code,
      bool flag,
      bool useEncoding,
      ref CharBuffer3 buffer,
      out GlyphInfo glyph)
    {
        glyph = (GlyphInfo) null;
        if (useEncoding)
        {
            LigatureHelper.ApplyLigature(this.FontEncoding.GetGlyphName((char) code), flag, ref buffer);
        }
        else
        {
            this.ResolveCode(code, flag, ref buffer, out glyph);
        }
    }

    /// <summary>
    /// Requires all of these: the font is not embedded, UseFallback is off, the metrics are an
    /// OpenTypeFont, the descriptor carries the Symbolic flag, and a cmap exists. In addition,
    /// either the cmap platform id is not 3 or the metrics' Subject is empty.
    /// </summary>
    private bool IsSymbolicCmapFont()
    {
        return !this.GetFont().IsEmbedded() && !this.UseFallback && this.GetFont().GetMetrics() is OpenTypeFont && this.GetFont().GetDescriptor() != null && (this.GetFont().GetDescriptor().GetFlags() & FontFlags.Symbolic) != 0 && ((OpenTypeFont) this.GetFont().GetMetrics()).GetTables().GetCmap() != null && (((OpenTypeFont) this.GetFont().GetMetrics()).GetTables().GetCmap().GetPlatformId() != 3.0 || PdfUtility.IsEmptyString(this.GetFont().GetMetrics().Subject()));
    }

    private void ResolveCode(int code, bool flag, ref CharBuffer3 buffer, out GlyphInfo glyph)
    {
        glyph = (GlyphInfo) null;
        // On a symbolic cmap font the code goes to a glyph, and the glyph goes to Unicode. A NUL
        // from that lookup falls through to the later steps, with glyph still set.
        if (this.IsSymbolicCmapFont())
        {
            glyph = this.GetSpan(code);
            char symbol = (char) ((OpenTypeFont) this.GetFont().GetMetrics()).Encoding().GetUnicode(glyph);
            if (symbol != char.MinValue)
            {
                buffer.Symbol = symbol;
                return;
            }
        }
        // Key table first, then FontEncoding glyph names, and finally the code itself used as the
        // character.
        if (this.TryResolveFromKeyTable(code, ref buffer))
            return;
        if (this.FontEncoding != null)
            LigatureHelper.ApplyLigature(this.FontEncoding.GetGlyphName((char) code), flag, ref buffer);
        else
            buffer.Symbol = (char) code;
    }

    /// <summary>
    /// Returns false when there is no key table, or when neither the name lookup nor the fallback
    /// parser gives a non-NUL char. Either way, buffer.Symbol is overwritten with whatever was
    /// found.
    /// </summary>
    private bool TryResolveFromKeyTable(int code, ref CharBuffer3 buffer)
    {
        if (this.GetKeyTable() == null)
            return false;
        string name = this.GetKeyTable().GetName(code);
        char symbol = CharacterMapper3.ReadCharLocked(name);
        if (symbol != char.MinValue)
        {
            // When the name maps to a no-break-space code, the loop tries the name's other
            // characters from index 1 and stops at the first plain space. If none is a space, the
            // last one tried is kept; with a count of 1 or less, the original char stays. A name
            // that gives NUL is passed to encodingResolver.ParseCharCode instead.
            if (PdfUtility.IsNbspCode(symbol))
            {
                int count = CharacterMapper3.ClassifyKeyword(name);
                int index = 1;
                while (index < count)
                {
                    symbol = CharacterMapper3.SelectCharacter(name, index);
                    if (symbol == ' ')
                        break;
                    ++index;
                }
            }
        }
        else
            symbol = this.encodingResolver.ParseCharCode(name);
        buffer.Symbol = symbol;
        return symbol != char.MinValue;
    }

    /// <summary>
    /// Builds one GlyphInfo3 per code, recording its position and code, together with the combined
    /// string. The binder is enabled as soon as any code resolves to more than one char.
    /// </summary>
    public override ElementBinder CreateTextRuns(ITextCursor cursor, bool flag)
    {
        // At cursor end, the raw text of the EncodedText2 is stripped of its angle brackets and
        // decoded as hex; otherwise the next line is read.
        string text = cursor.IsAtEnd() ? this.DecodeHexString(((EncodedText2) cursor).GetRawText().TrimStart('<').TrimEnd('>')) : cursor.ReadLine();
        ElementBinder binder = new ElementBinder();
        List<GlyphInfo3> glyphs = new List<GlyphInfo3>(cursor.ReadLine().Length);
        StringBuilder builder = new StringBuilder(text.Length);
        int index = 0;
        int last = text.Length - 1;
        while (index <= last)
        {
            GlyphInfo3 glyph = new GlyphInfo3();
            glyph.SetLineIndex(index);
            glyph.SetColumnIndex(text[index]);
            CharBuffer3 buffer = new CharBuffer3();
            GlyphInfo font;
            this.ResolveKeyForward((int) text[index], flag, ref buffer, out font);
            builder.Append(buffer.Symbol);
            // Multi-char results are stored on the record through SetKerning instead of as a
            // single character.
            if (buffer.Symbols != null)
            {
                glyph.SetKerning(new CharBuffer3?(buffer));
                binder.SetEnabled(true);
                builder.Append(buffer.Symbols);
            }
            else
                glyph.SetCharacter(buffer.Symbol);
            // If resolution gave no glyph (the encoding-map path, or a non-cmap font), GetSpan on
            // the code supplies one.
            glyph.SetFont(font != null ? font : this.GetSpan((int) text[index]));
            glyphs.Add(glyph);
            ++index;
        }
        SymbolCharMap.ReplaceSymbols(builder);
        binder.SetKey(builder.ToString());
        binder.SetElements(glyphs);
        return binder;
    }

    /// <summary>
    /// Same as the overload above, but it reuses results from a per-font bucket of the index. Each
    /// newly resolved code is added to that bucket, so repeated codes skip resolution.
    /// </summary>
    public override ElementBinder CreateTextRuns(ITextCursor cursor, bool flag, TwoLevelIndex index)
    {
        string text = cursor.IsAtEnd() ? this.DecodeHexString(((EncodedText2) cursor).GetRawText().TrimStart('<').TrimEnd('>')) : cursor.ReadLine();
        ElementBinder binder = new ElementBinder();
        List<GlyphInfo3> glyphs = new List<GlyphInfo3>(cursor.ReadLine().Length);
        StringBuilder builder = new StringBuilder(text.Length);
        int position = 0;
        int last = text.Length - 1;
        while (position <= last)
        {
            GlyphInfo3 glyph = new GlyphInfo3();
            glyph.SetLineIndex(position);
            glyph.SetColumnIndex(text[position]);
            MinimumCountFilter<int, GlyphInfo3> bucket = index.GetBucket(this.GetFont());
            // A cache hit copies fill, font, size, character and any multi-char value from the
            // stored record, without calling ResolveKeyForward.
            if (bucket.GetEntries().ContainsKey(glyph.GetCode()))
            {
                GlyphInfo3 cached = bucket.GetEntries()[glyph.GetCode()];
                glyph.SetFill(cached.Fill());
                glyph.SetFont(cached.GetFont());
                glyph.SetFontSize(cached.GetScale());
                glyph.SetCharacter(cached.GetComponentChar());
                if (!cached.GetKerning().HasValue)
                {
                    builder.Append(glyph.GetComponentChar());
                }
                else
                {
                    binder.SetEnabled(true);
                    glyph.SetKerning(cached.GetKerning());
                    builder.Append((object) glyph.GetKerning().Value);
                }
            }
            else
            {
                CharBuffer3 buffer = new CharBuffer3();
                GlyphInfo font;
                this.ResolveKeyForward((int) text[position], flag, ref buffer, out font);
                if (buffer.Symbols != null)
                {
                    glyph.SetKerning(new CharBuffer3?(buffer));
                    binder.SetEnabled(true);
                }
                else
                    glyph.SetCharacter(buffer.Symbol);
                GlyphInfo resolved = font != null ? font : this.GetSpan((int) text[position]);
                // A SymbolKey with value 0, the same value as SymbolKey.GetEmpty(), is replaced by
                // a glyph looked up from the resolved Unicode symbol through the font's encoding.
                if (resolved is SymbolKey && ((SymbolKey) resolved).GetRawValue() == 0U)
                    resolved = this.GetFont().GetMetrics().Encoding().FindGlyph(buffer.Symbol);
                glyph.SetFont(resolved);
                builder.Append(buffer.Symbol);
                if (buffer.Symbols != null)
                {
                    builder.Append(buffer.Symbols);
                }
                bucket.Add(glyph.GetCode(), glyph);
            }
            glyphs.Add(glyph);
            ++position;
        }
        SymbolCharMap.ReplaceSymbols(builder);
        binder.SetKey(builder.ToString());
        binder.SetElements(glyphs);
        return binder;
    }

    /// <summary>
    /// Maps Unicode back to codes one char at a time. The reverse glyph map is tried only when the
    /// input has some non-NUL char and every char maps to NUL; for example, "ab" giving "\0\0"
    /// triggers it.
    /// </summary>
    public override string TransliterateText(string text)
    {
        StringBuilder builder = new StringBuilder(text.Length);
        bool hasSource = false;
        bool hasResult = false;
        int index = 0;
        int last = text.Length - 1;
        while (index <= last)
        {
            char source = text[index];
            char result = this.TransliterateChar(source);
            builder.Append(result);
            if ((int) source != 0)
                hasSource = true;
            if ((int) result != 0)
                hasResult = true;
            ++index;
        }
        if (!(text.Length > 0 && hasSource && !hasResult))
            return builder.ToString();
        string mapped;
        // If TryReverseMap fails, the char-by-char result, including its NULs, is returned.
        return this.TryReverseMap(text, out mapped) ? mapped : builder.ToString();
    }

    /// <summary>
    /// Walks every code from the font's start index to its end index, both inclusive. Because codes
    /// are visited in ascending order, each list starts with the lowest code for its glyph.
    /// </summary>
    private void BuildGlyphCodeMap()
    {
        if (this.glyphCodes != null)
            return;
        this.glyphCodes = new Dictionary<GlyphInfo, List<int>>();
        int start = ((BoundElement) this.GetFont()).GetStartIndex();
        int end = ((BoundElement) this.GetFont()).GetEndIndex();
        int code = start;
        while (code <= end)
        {
            GlyphInfo glyph = this.GetSpan(code);
            // The dictionary relies on GlyphInfo equality, so for SymbolKey glyphs, separate
            // instances with the same value share one list.
            if (!this.glyphCodes.ContainsKey(glyph))
                this.glyphCodes[glyph] = new List<int>();
            this.glyphCodes[glyph].Add(code);
            ++code;
        }
    }

    /// <summary>
    /// All or nothing: one char without a glyph, or with a glyph that no code maps to, makes the
    /// whole call return false with mapped empty.
    /// </summary>
    private bool TryReverseMap(string text, out string mapped)
    {
        mapped = string.Empty;
        if (!this.IsSymbolicCmapFont())
            return false;
        this.BuildGlyphCodeMap();
        StringBuilder builder = new StringBuilder(text.Length);
        OpenTypeFont font = (OpenTypeFont) this.GetFont().GetMetrics();
        int index = 0;
        int last = text.Length - 1;
        while (index <= last)
        {
            char symbol = text[index];
            GlyphInfo glyph = font.Encoding().GetGlyph(symbol);
            List<int> codes;
            if (glyph == null || !this.glyphCodes.TryGetValue(glyph, out codes))
                return false;
            // A glyph reachable from several codes always maps back to its lowest code.
            builder.Append((char) codes[0]);
            ++index;
        }
        mapped = builder.ToString();
        return true;
    }

    public override char TransliterateChar(char symbol)
    {
        // FontEncoding's reverse map takes priority unless document options are present with text
        // mode Enabled and IsModeActive holds; this is the same condition that enables the
        // encoding map in UseEncodingMap.
        if (this.FontEncoding != null && (this.Context.GetDocument().GetOptions() == null || this.Context.GetDocument().GetOptions().GetTextOptions().GetMode() != FontConfig.Enabled || !this.IsModeActive()))
            return this.FontEncoding.ReverseMap(symbol, this.GetFont());
        // Tries each name the mapper lists for the symbol and returns the first that the key table
        // turns into a non-NUL code. One particular name is skipped.
        if (this.GetKeyTable() != null)
        {
            int count = CharacterMapper3.GetCharacterWidth(symbol);
            if (count > 0)
            {
                int index = 0;
                int last = count - 1;
                while (index <= last)
                {
                    string name = CharacterMapper3.GetCharacterName(symbol, index);
                    if (name != StringDecoder2.GetString(1580668227))
                    {
                        char code = (char) this.GetKeyTable().GetCode(name);
                        if (code != char.MinValue)
                            return code;
                    }
                    ++index;
                }
            }
        }
        // If the key table gives nothing, FontEncoding is tried again when present; otherwise NUL
        // signals that no code was found.
        return this.FontEncoding != null ? this.FontEncoding.ReverseMap(symbol, this.GetFont()) : char.MinValue;
    }

    /// <summary>
    /// Both outputs are null when the resource dictionary lacks the key. A text entry sets only
    /// name, a list entry sets only list, and a map entry can set either or both.
    /// </summary>
    internal static void ReadKeyNames(FontResource font, out string name, out IMutableNodeList list)
    {
        name = (string) null;
        list = (IMutableNodeList) null;
        if (!font.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580571784)))
            return;
        IStreamObject entry = font.GetResourceDict().GetChild(StringDecoder2.GetString(1580571784));
        // If the entry HasWav, it is replaced by GetWav().Value() before its kind is checked.
        if (entry.HasWav())
            entry = entry.GetWav().Value();
        if (entry.HasYuv())
            name = entry.GetYuv().GetText();
        else if (entry.HasOsu())
        {
            INamedValueMap map = entry.GetMap();
            if (map.ContainsKey(StringDecoder2.GetString(1581129906)))
                name = map.GetChild(StringDecoder2.GetString(1581129906)).GetYuv().GetText();
            if (map.ContainsKey(StringDecoder2.GetString(1580212074)))
                list = map.GetChild(StringDecoder2.GetString(1580212074)).GetSdl();
        }
        else
        {
            if (!entry.HasSdl())
                return;
            list = entry.GetSdl();
        }
    }

    protected virtual bool IsModeActive() => true;

    /// <summary>
    /// False for any font that is not a BoundElement; otherwise true only for the Plain, Raw and
    /// Flatten modes.
    /// </summary>
    internal static bool IsModeActiveFor(
      FontResource font,
      ImageFormat2 mode,
      BaseMap map)
    {
        if (!(font is BoundElement))
            return false;
        if (mode == ImageFormat2.Plain || mode == ImageFormat2.Raw)
            return true;
        return mode == ImageFormat2.Flatten;
    }

    /// <summary>
    /// Expects hex without angle brackets and decodes two digits per char, with a lone final digit
    /// on its own. int.Parse throws FormatException on a non-hex chunk.
    /// </summary>
    protected string DecodeHexString(string text)
    {
        int position = 0;
        int bytesPerChar = 1;
        StringBuilder builder = new StringBuilder(text.Length / 2);
        while (position < text.Length)
        {
            string chunk = text.Length - position <= bytesPerChar * 2 ? text.Substring(position) : text.Substring(position, bytesPerChar * 2);
            position += bytesPerChar * 2;
            int code = int.Parse(chunk, NumberStyles.HexNumber);
            builder.Append((char) code);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Hook for CreateTextRuns; by default it recomputes UseEncodingMap on every call and then
    /// resolves the code with ResolveKey.
    /// </summary>
    protected virtual void ResolveKeyForward(
      int code,
      bool flag,
      ref CharBuffer3 buffer,
      out GlyphInfo glyph)
    {
        bool useEncoding = this.UseEncodingMap();
        this.ResolveKey(code, flag, useEncoding, ref buffer, out glyph);
    }
}

/// <summary>
/// GlyphInfo identified by an unsigned value; equality and hash code both depend only on that
/// value, so it works as a dictionary key.
/// </summary>
internal sealed class SymbolKey : GlyphInfo
{
    /// <summary>
    /// Shared instance with value 0; SetRawValue on it changes it for every caller.
    /// </summary>
    private static readonly SymbolKey empty = new SymbolKey((uint) byte.MinValue);
    private uint value;

    public SymbolKey(uint value) => this.value = value;

    public static SymbolKey GetEmpty() => SymbolKey.empty;

    public uint GetRawValue() => this.value;

    public void SetRawValue(uint value) => this.value = value;

    public override string ToString() => this.value.ToString();

    public override bool Equals(object other)
    {
        SymbolKey key = other as SymbolKey;
        return (object) key != null && this.value == key.value;
    }

    /// <summary>
    /// The right operand is an object, so comparing with a non-SymbolKey is false, and null equals
    /// only null.
    /// </summary>
    public static bool operator ==(SymbolKey left, object right) => (object) left != null ? left.Equals(right) : right == null;

    public static bool operator !=(SymbolKey left, object right) => (object) left != null ? !left.Equals(right) : right != null;

    public override int GetHashCode() => this.value.GetHashCode();

    public override SymbolKey GetSelf() => this;
}

/// <summary>
/// Holds six display switches and two arrays, reached by name hash through the dynamic-member
/// overrides; hashes it does not handle go to the base class.
/// </summary>
internal sealed class SettingsStore3 : DynamicMemberBase
{
    public DynamicArray<object> Values;
    public DynamicArray<object> Labels;
    public bool ShowHeaders;
    public bool ShowFooters;
    public bool ShowBorders;
    public bool ShowGrid;
    public bool ShowLabels;
    public bool ShowLegend;

    public SettingsStore3() => SettingsStore3.InitializeDefaults(this);

    /// <summary>
    /// Every switch starts false, and both arrays start empty.
    /// </summary>
    protected static void InitializeDefaults(SettingsStore3 store)
    {
        store.ShowHeaders = false;
        store.ShowFooters = false;
        store.ShowBorders = false;
        store.ShowGrid = false;
        store.ShowLabels = false;
        store.ShowLegend = false;
        store.Values = new DynamicArray<object>();
        store.Labels = new DynamicArray<object>();
    }

    /// <summary>
    /// Booleans pass through StringOps.ToBoolean, and arrays are resolved from the given dynamic
    /// object. The incoming value is returned unchanged, not the converted one.
    /// </summary>
    public override object SetValue(
      string name,
      int hash,
      object value,
      bool flag)
    {
        switch (hash)
        {
            case 721646942:
                this.ShowLegend = StringOps.ToBoolean(value);
                return value;
            case 1684880940:
                this.ShowLabels = StringOps.ToBoolean(value);
                return value;
            case 209337520:
                this.ShowGrid = StringOps.ToBoolean(value);
                return value;
            case 1716611186:
                this.ShowBorders = StringOps.ToBoolean(value);
                return value;
            case 200911906:
                this.ShowFooters = StringOps.ToBoolean(value);
                return value;
            case 1405058752:
                this.ShowHeaders = StringOps.ToBoolean(value);
                return value;
            case 1995419992:
                // The direct cast throws InvalidCastException if value is not an IDynamicObject.
                this.Labels = (DynamicArray<object>) DynamicArray<object>.ResolveObject<object>((IDynamicObject) value);
                return value;
            case 811170342:
                this.Values = (DynamicArray<object>) DynamicArray<object>.ResolveObject<object>((IDynamicObject) value);
                return value;
            default:
                return base.SetValue(name, hash, value, flag);
        }
    }

    /// <summary>
    /// Reads the same eight hashes that SetValue writes and returns the stored member.
    /// </summary>
    public override object GetFlags(
      string name,
      int hash,
      bool flag1,
      bool flag2,
      bool flag3)
    {
        switch (hash)
        {
            case 200911906:
                return this.ShowFooters;
            case 209337520:
                return this.ShowGrid;
            case 721646942:
                return this.ShowLegend;
            case 811170342:
                return this.Values;
            case 1405058752:
                return this.ShowHeaders;
            case 1684880940:
                return this.ShowLabels;
            case 1716611186:
                return this.ShowBorders;
            case 1995419992:
                return this.Labels;
            default:
                return base.GetFlags(name, hash, flag1, flag2, flag3);
        }
    }

    /// <summary>
    /// Appends this type's eight member names before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579445047));
        names.Add(StringDecoder2.GetString(1579445190));
        names.Add(StringDecoder2.GetString(1579445201));
        names.Add(StringDecoder2.GetString(1579445130));
        names.Add(StringDecoder2.GetString(1579445158));
        names.Add(StringDecoder2.GetString(1579444827));
        names.Add(StringDecoder2.GetString(1579444855));
        names.Add(StringDecoder2.GetString(1581092035));
        base.SetHandler(names);
    }
}

/// <summary>
/// Script exception that carries an offset in addition to what the base takes from the model.
/// </summary>
internal sealed class OffsetEntry : ScriptException2
{
    public int Offset;

    public OffsetEntry(int offset, IObjectModel model) : base((IRowCounter) model) => this.Offset = offset;

    /// <summary>
    /// Builds the message from the line number resolved by the base class and the stored offset.
    /// </summary>
    public override string ToString() => StringDecoder2.GetString(1580708333) + this.ResolveLineNumber().ToString() + StringDecoder2.GetString(1580708109) + this.Offset.ToString() + StringDecoder2.GetString(1580704161);
}

/// <summary>
/// Keeps one context for the lifetime of the holder; the base Dispose does nothing, so subclasses
/// override it to release resources.
/// </summary>
internal abstract class ContextHolder4 : IDisposable
{
    private readonly Kind2 context;

    internal ContextHolder4(Kind2 context) => this.context = context;

    internal Kind2 GetContext() => this.context;

    public virtual void Dispose()
    {
    }
}

/// <summary>
/// Layout group whose width is the range's span length plus leading and trailing spacing.
/// </summary>
internal abstract class GroupLayout : ReportElement
{
    public SlotTable5 Slots;
    public TextRangeProperty Range;
    public ArrayList Items;
    public string Caption;
    public int TrailingSpace;
    public int LeadingSpace;

    /// <summary>
    /// For example, a span of 100 with leading 4 and trailing 6 gives 110.
    /// </summary>
    public virtual int GetTotalWidth() => this.Range.GetSpanLength() + this.LeadingSpace + this.TrailingSpace;

    public virtual int GetContentHeight() => this.Range.GetSpanLength2();

    public virtual void SetItems(ArrayList items) => this.Items = items;

    public virtual void SetContentSpacing(int spacing) => this.Range.SetSpan(spacing);

    /// <summary>
    /// Merges the range into the node when one is set, then reduces the node's extent by each
    /// non-zero spacing. ResetState runs last, whichever branches were taken.
    /// </summary>
    public virtual void ApplyPadding(LayoutNode6 node)
    {
        if (this.Range != null)
            node.Merge((LayoutNode6) this.Range);
        if (this.LeadingSpace != 0)
            node.AddExtent(-this.LeadingSpace);
        if (this.TrailingSpace != 0)
            node.AddExtent(-this.TrailingSpace);
        this.ResetState();
    }
}
