/// <summary>
/// Turns character codes from a font's text strings into characters and glyph codes. Forward
/// mapping goes through GetChars. When ShouldUseToUnicode holds, the amnx table answers; otherwise
/// MapCode tries the symbolic font's cmap, then glyph names via the CharTable and fallback mapper,
/// then amnx, then the code itself. Normalize and BuildLayout run this per character, and
/// BuildLayout also records a GlyphPosition2 per character, optionally cached per font.
/// MapToUnicode(string) maps through amnx or glyph names; if every result is zero, it falls back to
/// the lowest font code whose glyph matches each character.
/// </summary>
internal abstract class TextGlyphMapper : GlyphMapperBase
{
    /// <summary>
    /// Maps each glyph code to every code in the font's first-to-last character range that maps to
    /// it, in ascending order. It is built once by EnsureGlyphCodes and not reset afterwards.
    /// </summary>
    private System.Collections.Generic.Dictionary<GlyphCode, System.Collections.Generic.List<int>> glyphCodes;
    private CharTable charTable;
    /// <summary>
    /// Set only by EnsureFallback. TryMapByGlyphName dereferences it whenever a glyph name gives no
    /// direct character, so EnsureFallback has to run before such lookups.
    /// </summary>
    private FallbackMapper fallbackMapper;
    protected bool hasDirectCmap;
    protected EncodingMode encodingMode = EncodingMode.Ignore;
    /// <summary>
    /// While this is true, CanMapThroughFontCmap is false, which turns off both the cmap branch of
    /// MapCode and TryMapThroughGlyphs.
    /// </summary>
    protected bool useGlyphFallback = true;
    public TextGlyphMapper(IContentNode2 content) : base(content)
    {
    }
    public void EnsureFallback()
    {
        // Repeated calls keep the first mapper.
        if (fallbackMapper != null)
        {
            return;
        }
        fallbackMapper = new FallbackMapper(this);
    }
    internal CharTable GetCharTable()
    {
        return charTable;
    }
    internal void SetCharTable(CharTable table)
    {
        charTable = table;
    }
    public EncodingMode GetEncodingMode()
    {
        return encodingMode;
    }
    public bool GetHasDirectCmap()
    {
        return hasDirectCmap;
    }
    public override GlyphCode[] MapToKeys(IDocumentNode node, bool flag)
    {
        System.Collections.Generic.List<GlyphCode> keys = new System.Collections.Generic.List<GlyphCode>();
        string text = node.GetName();
        // Adds one key per character of the node's name, using the character value as the code.
        for (int i = 0, count = text.Length; i < count; i++)
        {
            keys.Add(__n8ca3c220a50bad3e9b4773a8((int)text[i], flag));
        }
        return keys.ToArray();
    }
    public override string Normalize(string text, bool decodeHex, bool flag)
    {
        // The first pass honours the amnx preference. If it yields an empty string or only '\0'
        // characters, the loop falls through and the text is mapped again through MapCode alone.
        // For example, if amnx maps codes 1 and 2 to zero, "\x01\x02" becomes "\0\0" and is
        // redone.
        bool useToUnicode = ShouldUseToUnicode();
        string result = Normalize(text, decodeHex, flag, useToUnicode);
        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] != 0) {
                return result;
            }
        }
        return Normalize(text, decodeHex, flag, false);
    }
    private string Normalize(string text, bool decodeHex, bool flag, bool useToUnicode)
    {
        string original = text;
        if (decodeHex)
        {
            text = DecodeHexIfNeeded(original);
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            GlyphCode glyph;
            builder.Append(GetChars((int)text[i], flag, useToUnicode, out glyph));
        }
        BufferHelper.euxs(builder);
        return builder.ToString();
    }
    private string DecodeHexIfNeeded(string text)
    {
        if (!ByteConverter.gsgm(text)) {
            return text;
        }
        // The angle brackets are stripped even when the second check then fails, so the trimmed
        // text is returned in that case. Once both checks pass, each two hex digits become one
        // character and an odd trailing digit stands alone, so "<414>" becomes 'A' followed by
        // '\x04'.
        text = text.TrimStart('<').TrimEnd('>');
        if (!ByteConverter.gsgn(text)) {
            return text;
        }
        int position = 0;
        int width = 1;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        while (position < text.Length) {
            string part;
            if (text.Length - position > width * 2)
            {
                part = text.Substring(position, width * 2);
            }
            else
            {
                part = text.Substring(position);
            }
            position += width * 2;
            builder.Append((char)int.Parse(part, System.Globalization.NumberStyles.HexNumber));
        }
        return builder.ToString();
    }
    public override char GetChar(int code, bool flag)
    {
        // Only the first character of a multi-character mapping is returned.
        return GetChars(code, flag)[0];
    }
    private bool ShouldUseToUnicode()
    {
        // True only when amnx exists and holds entries, and also one of these holds: the nested
        // __n0e40… object is null, its flags differ from FixedPitch, or RequiresFallback() is
        // false. Because the base RequiresFallback returns true, a FixedPitch font skips amnx
        // here.
        return amnx != null && amnx.ezhl().cduz().GetCount() > 0 && (amnw.__n34a35bae0892907dd72cfa0a().__n0e4086eb00b34844b9df8c5c() == null || amnw.__n34a35bae0892907dd72cfa0a().__n0e4086eb00b34844b9df8c5c().gwbu().__nf30fcaeacaef8752d3ab4a55() != FontFlags.FixedPitch || !this.RequiresFallback());
    }
    public override char[] GetChars(int code, bool flag)
    {
        bool useToUnicode = ShouldUseToUnicode();
        GlyphCode glyph;
        return GetChars(code, flag, useToUnicode, out glyph);
    }
    private char[] GetChars(int code, bool flag, bool useToUnicode, out GlyphCode glyph)
    {
        glyph = null;
        if (useToUnicode)
        {
            return ByteHelper.gjtn(amnx.__n11258ea4b77dc6711bfe3dbe((char)code), flag);
        }
        return MapCode(code, flag, out glyph);
    }
    private bool CanMapThroughFontCmap()
    {
        // All of these must hold: glyph fallback is off, GetLeftMargin() is a SimpleFont, the
        // content carries the Symbolic flag, and biqm() exists. In addition, either bqav() is not
        // 3.0 or gshm accepts the font's value.
        return !useGlyphFallback && __nbffd4688f27e3c0d7b2f961c().GetLeftMargin() is SimpleFont && __nbffd4688f27e3c0d7b2f961c().GetContent() != null && (__nbffd4688f27e3c0d7b2f961c().GetContent().__n4173db548522f86a7f1bcf19() & DescriptorFlags.Symbolic) != 0 && ((SimpleFont)__nbffd4688f27e3c0d7b2f961c().GetLeftMargin()).__n390b3bd5dba8f869ea75857b().biqm() != null && (((SimpleFont)__nbffd4688f27e3c0d7b2f961c().GetLeftMargin()).__n390b3bd5dba8f869ea75857b().biqm().bqav() != 3.0f || ByteConverter.gshm(__nbffd4688f27e3c0d7b2f961c().GetLeftMargin().__n94696c69426a75515255410f()));
    }
    private char[] MapCode(int code, bool flag, out GlyphCode glyph)
    {
        glyph = null;
        if (CanMapThroughFontCmap())
        {
            glyph = __n8ca3c220a50bad3e9b4773a8(code);
            char mapped = (char)((SimpleFont)__nbffd4688f27e3c0d7b2f961c().GetLeftMargin()).__n4ab913aeb78d8ff34f8b8e96().__na65500875ed603e0476a049c(glyph);
            // A '\0' from the cmap is not returned; it falls through to the glyph-name lookup.
            if (mapped != 0) {
                return new char[] { mapped };
            }
        }
        char[] chars;
        if (TryMapByGlyphName(code, out chars)) {
            return chars;
        }
        // amnx is tried only after the glyph-name lookup fails; as a last resort, the code itself
        // becomes the character.
        if (amnx != null) {
            return ByteHelper.gjtn(amnx.__n11258ea4b77dc6711bfe3dbe((char)code), flag);
        }
        return new char[] { (char)code };
    }
    private bool TryMapByGlyphName(int code, out char[] chars)
    {
        chars = null;
        if (GetCharTable() == null)
        {
            return false;
        }
        string glyphName = GetCharTable().__nc953a71a10994fd16107152f(code);
        char c = CharStringHelper.fyzk(glyphName);
        if (c != 0)
        {
            if (ByteConverter.gsiq(c))
            {
                for (int length = CharStringHelper.fyzl(glyphName), i = 1; i < length; i++)
                {
                    c = CharStringHelper.fyzk(glyphName, i);
                    if (c == ' ') {
                        break;
                    }
                }
            }
        }
        else
        {
            // A name with no direct character goes to the fallback mapper. chars is filled even
            // when the result is '\0', but the false return makes MapCode move on.
            c = fallbackMapper.__nc74f25be94bb1f0899e733c4(glyphName);
        }
        chars = new char[] { c };
        return c != 0;
    }
    public override TextLayout BuildLayout(IDocumentNode node, bool flag)
    {
        string text;
        if (node.IsEnabled())
        {
            // Enabled nodes are cast to IdTreeNode and their raw hex string is decoded; other
            // nodes use their name as is. The list capacity below comes from the name, so it is
            // only a sizing hint.
            text = DecodeHexString(((IdTreeNode)node).flnj().TrimStart('<').TrimEnd('>'));
        }
        else
        {
            text = node.GetName();
        }
        TextLayout layout = new TextLayout();
        System.Collections.Generic.List<GlyphPosition2> positions = new System.Collections.Generic.List<GlyphPosition2>(node.GetName().Length);
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            GlyphPosition2 position = new GlyphPosition2();
            position.ecfx(i);
            position.ecfw(text[i]);
            GlyphCode glyph;
            char[] chars = GetChars((int)text[i], flag, out glyph);
            // A mapping to several characters, or to none, is stored as an array and flags the
            // layout through fmmd(true). A mapping to exactly one character is stored as a single
            // char.
            if (chars.Length != 1)
            {
                position.ecfz(chars);
                layout.fmmd(true);
            }
            else
            {
                position.ecfs(chars[0]);
            }
            if (glyph != null)
            {
                position.ecft(glyph);
            }
            else
            {
                position.ecft(__n8ca3c220a50bad3e9b4773a8((int)text[i]));
            }
            builder.Append(chars);
            positions.Add(position);
        }
        BufferHelper.euxs(builder);
        layout.fmmb(builder.ToString());
        layout.fmlz(positions);
        return layout;
    }
    public override TextLayout BuildLayout(IDocumentNode node, bool flag, LayoutOptions options)
    {
        string text;
        if (node.IsEnabled())
        {
            text = DecodeHexString(((IdTreeNode)node).flnj().TrimStart('<').TrimEnd('>'));
        }
        else
        {
            text = node.GetName();
        }
        TextLayout layout = new TextLayout();
        System.Collections.Generic.List<GlyphPosition2> positions = new System.Collections.Generic.List<GlyphPosition2>(node.GetName().Length);
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            GlyphPosition2 position = new GlyphPosition2();
            position.ecfx(i);
            position.ecfw(text[i]);
            // The cache is taken from options per font. It is keyed by a value read from the
            // position after its index and source character are set, and a hit copies every mapped
            // field instead of recomputing them.
            GlyphCache<int, GlyphPosition2> cache = options.avga(__nbffd4688f27e3c0d7b2f961c());
            if (cache.csgw().eucd(position.__naa841f7baa0f57ada9b78a0c()))
            {
                GlyphPosition2 cached = cache.csgw()[position.__naa841f7baa0f57ada9b78a0c()];
                position.ecfu(cached.__nd67d4ff62ebade874fbdc21b());
                position.ecft(cached.__n8aac6286f8e8f28c0c36af87());
                position.ecfv(cached.__n37f4c512e1c16fba977587a6());
                position.ecfs(cached.__ne53ae80c8ff2d2c488140e25());
                // A null ecfy() on the cached entry means a single-character mapping; otherwise
                // its array is reused and the layout is flagged.
                if (cached.ecfy() == null)
                {
                    builder.Append(position.__ne53ae80c8ff2d2c488140e25());
                }
                else
                {
                    layout.fmmd(true);
                    position.ecfz(cached.ecfy());
                    builder.Append(position.ecfy());
                }
            }
            else
            {
                GlyphCode glyph;
                char[] chars = GetChars((int)text[i], flag, out glyph);
                if (chars.Length != 1)
                {
                    position.ecfz(chars);
                    layout.fmmd(true);
                }
                else
                {
                    position.ecfs(chars[0]);
                }
                glyph = glyph != null ? glyph : __n8ca3c220a50bad3e9b4773a8((int)text[i]);
                NamedGlyph namedGlyph = glyph as NamedGlyph;
                // A NamedGlyph whose dqnm() is 0 is replaced by the font's lookup of the first
                // mapped character before being cached.
                if (namedGlyph != null && namedGlyph.dqnm() == 0u)
                {
                    glyph = __nbffd4688f27e3c0d7b2f961c().GetLeftMargin().__n4ab913aeb78d8ff34f8b8e96().__n43e832faf76fd8781f5f8e14(chars[0]);
                }
                position.ecft(glyph);
                builder.Append(chars);
                // Storing the position here lets later strings in the same font reuse it.
                cache.__nf03d4b669ac8321d06e1ae50(position.__naa841f7baa0f57ada9b78a0c(), position);
            }
            positions.Add(position);
        }
        BufferHelper.euxs(builder);
        layout.fmmb(builder.ToString());
        layout.fmlz(positions);
        return layout;
    }
    public override string MapToUnicode(string text)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        bool hasSource = false;
        bool hasMapped = false;
        for (int i = 0; i < text.Length; i++)
        {
            char source = text[i];
            int mapped = MapToUnicode(source);
            builder.Append((char)mapped);
            if (source != 0)
            {
                hasSource = true;
            }
            if (mapped != 0)
            {
                hasMapped = true;
            }
        }
        // Glyph inversion is tried only when the text is non-empty, contains a nonzero character
        // and every mapping gave zero. Otherwise the direct result stands, including for all-'\0'
        // input.
        if (!(text.Length > 0 && hasSource && !hasMapped))
        {
            return builder.ToString();
        }
        string result;
        if (TryMapThroughGlyphs(text, out result))
        {
            return result;
        }
        return builder.ToString();
    }
    private void EnsureGlyphCodes()
    {
        if (glyphCodes != null)
        {
            return;
        }
        glyphCodes = new System.Collections.Generic.Dictionary<GlyphCode, System.Collections.Generic.List<int>>();
        // The font is cast to TrueTypeFont and the range is inclusive. For example, a range of
        // 32..34 in which codes 32 and 34 share a glyph gives that glyph the list [32, 34].
        int firstChar = ((TrueTypeFont)__nbffd4688f27e3c0d7b2f961c()).__na90f929411bd911030603a9f();
        int lastChar = ((TrueTypeFont)__nbffd4688f27e3c0d7b2f961c()).__n17fd58aa1e1e8e3f82598e90();
        for (int code = firstChar; code <= lastChar; code++)
        {
            GlyphCode glyph = __n8ca3c220a50bad3e9b4773a8(code);
            if (!glyphCodes.ContainsKey(glyph))
            {
                glyphCodes[glyph] = new System.Collections.Generic.List<int>();
            }
            glyphCodes[glyph].Add(code);
        }
    }
    private bool TryMapThroughGlyphs(string text, out string result)
    {
        result = string.Empty;
        // This requires the same conditions as the cmap branch of MapCode.
        if (!CanMapThroughFontCmap())
        {
            return false;
        }
        EnsureGlyphCodes();
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        SimpleFont font = (SimpleFont)__nbffd4688f27e3c0d7b2f961c().GetLeftMargin();
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            GlyphCode glyph = font.__n4ab913aeb78d8ff34f8b8e96().__n74c7985b076bdf5d77d1f9ea(c);
            // Any character whose glyph is missing or not indexed aborts the call and discards the
            // partial output. Otherwise the lowest code for that glyph is appended.
            if (glyph == null || !glyphCodes.TryGetValue(glyph, out System.Collections.Generic.List<int> codes))
            {
                return false;
            }
            builder.Append((char)codes[0]);
        }
        result = builder.ToString();
        return true;
    }
    public override char MapToUnicode(char c)
    {
        if (amnx != null)
        {
            // This is the same test as ShouldUseToUnicode, except that it does not check the entry
            // count.
            if (amnw.__n34a35bae0892907dd72cfa0a().__n0e4086eb00b34844b9df8c5c() == null || amnw.__n34a35bae0892907dd72cfa0a().__n0e4086eb00b34844b9df8c5c().gwbu().__nf30fcaeacaef8752d3ab4a55() != FontFlags.FixedPitch || !this.RequiresFallback())
            {
                return amnx.bzeu(c, __nbffd4688f27e3c0d7b2f961c());
            }
        }
        if (GetCharTable() != null)
        {
            // Each candidate glyph name for c from CharStringHelper is looked up in the char
            // table, skipping one excluded name, and the first nonzero result wins.
            int count = CharStringHelper.fyzh(c);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string glyphName = CharStringHelper.fyzi(c, i);
                    if (glyphName != StringTable.bjbg(391557925))
                    {
                        char mapped = (char)GetCharTable().__nf9f58e201ccbc479c3a8726e(glyphName);
                        if (mapped != 0)
                        {
                            return mapped;
                        }
                    }
                }
            }
        }
        // amnx is asked again here without the font-flag test, so it answers whenever it exists.
        if (amnx != null)
        {
            return amnx.bzeu(c, __nbffd4688f27e3c0d7b2f961c());
        }
        return '\0';
    }
    internal static void ReadFontDescriptor(FontResource font, out string name, out IItemList3 items)
    {
        name = null;
        items = null;
        // Both outputs stay null unless the font's dictionary holds this key.
        if (font.dhtm().__ndf1191080ab93dae8c29be98(StringTable.bjbg(391394420)))
        {
            IDomElement element = font.dhtm().__n22f44048394d6f3eba6e35da(StringTable.bjbg(391394420));
            // A multiple element is replaced by the parent of its owner node before it is
            // examined.
            if (element.IsMultiple())
            {
                element = element.GetOwnerNode().Parent();
            }
            // A disabled element supplies the name from its style. A checked element supplies the
            // name and items from two keys of its class map. Any other element passing the last
            // test supplies items directly.
            if (element.IsDisabled())
            {
                name = element.GetStyle().GetName();
            }
            else if (element.IsChecked())
            {
                IStyleMap map = element.GetClassList();
                if (map.__ndf1191080ab93dae8c29be98(StringTable.bjbg(392120181)))
                {
                    name = map.__n22f44048394d6f3eba6e35da(StringTable.bjbg(392120181)).GetStyle().GetName();
                }
                if (map.__ndf1191080ab93dae8c29be98(StringTable.bjbg(391223594)))
                {
                    items = map.__n22f44048394d6f3eba6e35da(StringTable.bjbg(391223594)).GetOwnerDocument();
                }
            }
            else if (element.__naf1dd3603ff2670eb9ceea31())
            {
                items = element.GetOwnerDocument();
            }
        }
    }
    protected virtual bool RequiresFallback()
    {
        // The base answer is true. It feeds ShouldUseToUnicode and MapToUnicode(char), where true
        // lets the FixedPitch test exclude amnx.
        return true;
    }
    internal static bool RequiresFallback(FontResource font, EncodingMode mode, CharTable table)
    {
        // True only for a TrueTypeFont with one of these three modes; the table argument is not
        // read.
        return font is TrueTypeFont && (mode == EncodingMode.Type2CIDFontType || mode == EncodingMode.NonSymbolic || mode == EncodingMode.Symbolic);
    }
    protected string DecodeHexString(string text)
    {
        // Uses the same pairwise hex decoding as DecodeHexIfNeeded, but without checks or bracket
        // stripping. For example, "48656C" becomes "Hel", and non-hex digits make int.Parse throw
        // FormatException.
        int position = 0;
        int width = 1;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        while (position < text.Length) {
            string part;
            if (text.Length - position > width * 2)
            {
                part = text.Substring(position, width * 2);
            }
            else
            {
                part = text.Substring(position);
            }
            position += width * 2;
            builder.Append((char)int.Parse(part, System.Globalization.NumberStyles.HexNumber));
        }
        return builder.ToString();
    }
    protected virtual char[] GetChars(int code, bool flag, out GlyphCode glyph)
    {
        // This is the overridable hook that both BuildLayout overloads call, and it re-evaluates
        // ShouldUseToUnicode on every call.
        bool useToUnicode = ShouldUseToUnicode();
        return GetChars(code, flag, useToUnicode, out glyph);
    }
}
