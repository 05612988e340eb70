/// <summary>
/// Caches fonts under a key built from their glyph descriptor and writes cached fonts to the stream
/// given at construction. ResolveEntry records the encoding flag before delegating to the base
/// cache, and GenerateId reads that flag to decide whether an identifier gets a subset tag and a
/// prefix. FlushEntries walks the entries and passes each unwritten entry that has code points to a
/// writer picked by the format string.
/// </summary>
internal sealed class CodeStreamWriter : FontCacheBase
{
    private System.IO.Stream stream;
    protected internal bool EncodeOutput;
    public CodeStreamWriter(System.IO.Stream a)
    {
        stream = a;
    }
    public override IStringFormatter2 GetDefaultFont()
    {
        IStringFormatter2 a = FontRegistry.GetInstance().FindByName(StringDecoder2.GetString(1580665019));
        return a;
    }
    protected internal override void InitializeEntry(FontCacheBase.CacheEntry a, bool b, string c)
    {
    }
    public override string ResolveEntry(FontWrapper a, IStringFormatter2 b, bool c, string d)
    {
        // Stored before delegating, so GenerateId uses this call's setting whenever it runs
        // afterwards.
        EncodeOutput = c;
        string e = base.ResolveEntry(a, b, c, d);
        return e;
    }
    public void FlushEntries(bool a, string b)
    {
        System.Collections.Generic.ICollection<FontCacheBase.CacheEntry> e = GetEntries();
        foreach (FontCacheBase.CacheEntry c in e)
        {
            // Only entries not yet marked dirty whose source font has at least one code point are
            // written.
            bool f = !c.IsDirty() && c.GetSourceFont().GetCodePoints().Count > 0;
            if (f)
            {
                TextLayoutBase g = null;
                // With a true, the entry is marked dirty so later calls skip it. With a false, the
                // flag is cleared and the return below ends the whole call at this first
                // qualifying entry.
                c.SetDirty(a);
                stream.Flush();
                bool h = a;
                if (h)
                {
                    // The entry's source font is replaced by its Derive(1000f) result before any
                    // writer reads it.
                    c.SourceFont = (FontWrapper)c.SourceFont.Derive(1000f);
                    // b is compared with fixed decoded values: one picks a path writer, one is
                    // rejected with ArgumentException, one picks TrueType embedding, and any other
                    // value only reads the global flag.
                    bool i = b.Equals(StringDecoder2.GetString(1580665675));
                    if (i)
                    {
                        g = new ContentPathWriter(stream);
                    }
                    else
                    {
                        bool j = b.Equals(StringDecoder2.GetString(1580665695));
                        if (j)
                        {
                            throw new System.ArgumentException(StringDecoder2.GetString(1580665683));
                        }
                        bool k = b.Equals(StringDecoder2.GetString(1580665631));
                        if (k)
                        {
                            g = new TrueTypeFontEmbedder(c.GetSourceFont(), new StreamTextWriter(stream));
                            // Names that start with the prefix GenerateId adds for encoded output
                            // lose their first two characters before embedding.
                            bool l = c.GetName().StartsWith(StringDecoder2.GetString(1580665644));
                            if (l)
                            {
                                ((TrueTypeFontEmbedder)g).SetFontName(c.GetName().Substring(2));
                            }
                        }
                        else
                        {
                            DocumentProcessor.GetGlobalFlag();
                        }
                    }
                }
                else
                {
                    return;
                }
                g.Initialize(c.GetFont(), c.GetFontProvider(), c.GetName());
                stream.Flush();
            }
        }
    }
    internal FontWrapper Lookup(FontWrapper a)
    {
        string b = BuildCacheKey(a);
        bool c = Entries.ContainsKey(b);
        FontWrapper d;
        if (c)
        {
            d = Entries[b].GetSourceFont();
        }
        else
        {
            d = null;
        }
        return d;
    }
    protected override string BuildCacheKey(FontWrapper a)
    {
        string b = BuildKey(a);
        return b;
    }
    /// <summary>
    /// Combines the descriptor name, a fixed separator and the descriptor's hash code, and Lookup
    /// and BuildCacheKey both use this key.
    /// </summary>
    public static string BuildKey(FontWrapper a)
    {
        string e = a.GetGlyphMetrics().GetDescriptor().GetName();
        string f = StringDecoder2.GetString(1580665414);
        int g = a.GetGlyphMetrics().GetDescriptor().GetHashCode();
        string h = e + f + g.ToString();
        return h;
    }
    protected internal override FontWrapper NormalizeFont(FontWrapper a)
    {
        FontWrapper b = a;
        return b;
    }
    protected internal override string GenerateId(FontReference a)
    {
        throw new System.InvalidOperationException();
    }
    protected internal override string GenerateId(FontBase3 a)
    {
        string b = GenerateId((FontWrapper)a);
        return b;
    }
    /// <summary>
    /// Strips every whitespace character from the native font name, then adds a bold suffix and an
    /// italic suffix. A separator goes before the italic suffix only when no bold suffix was added,
    /// so bold "Times New Roman" becomes "TimesNewRoman" plus the bold suffix.
    /// </summary>
    protected internal string GenerateId(FontWrapper a)
    {
        string b = a.NativeFont().Name;
        System.Text.StringBuilder c = new System.Text.StringBuilder();
        for (int d = 0; d < b.Length; d++)
        {
            char e = b[d];
            bool f = !char.IsWhiteSpace(e);
            if (f)
            {
                c.Append(e);
            }
        }
        bool h = false;
        bool i = a.GetGlyphMetrics().IsBold();
        if (i)
        {
            h = true;
            c.Append(StringDecoder2.GetString(1580665438));
        }
        bool j = a.GetGlyphMetrics().IsItalic();
        if (j)
        {
            c.Append((h ? string.Empty : StringDecoder2.GetString(1580698598)) + StringDecoder2.GetString(1580665426));
        }
        b = c.ToString();
        bool k = EncodeOutput;
        string l;
        // With EncodeOutput set, the name becomes a subset tag from FontSubsetter3 with the fixed
        // prefix in front.
        if (k)
        {
            b = FontSubsetter3.GenerateSubsetTag(b);
            l = StringDecoder2.GetString(1580665644) + b;
        }
        else
        {
            l = b;
        }
        return l;
    }
}
