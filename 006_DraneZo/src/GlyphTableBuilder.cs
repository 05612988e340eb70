using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

internal class GlyphTableBuilder : TtfFontBuilder
{

    protected ScriptSession session;

    /// <summary>
    /// Every settings index and charset value below is turned into text through GetNameAt on this
    /// table.
    /// </summary>
    protected NameTable7 names;

    public GlyphTableBuilder(PdfElement element) : base(element)
    {
        // The source must be a ScriptSession: a failed `as` cast leaves session null, and the next
        // line dereferences it.
        session = (object)source as ScriptSession;
        names = (object)session.Encoding() as NameTable7;
    }

    /// <summary>
    /// Used by ApplyTrack, which converts the text of one named group to a UInt16.
    /// </summary>
    private static Regex trackPattern = new Regex(StringDecoder2.GetString(1580568854));

    /// <summary>
    /// Used by ApplyDefaults when the version text is not a plain number; two named groups supply
    /// the whole and fractional parts of the revision.
    /// </summary>
    private static Regex versionPattern = new Regex(StringDecoder2.GetString(1580569036));

    /// <summary>
    /// ApplyGlyphs fills the cmap that ApplyHints reads. StoreGlyphMap carries over the post-table
    /// fields that ApplyMetrics set before it replaces that table, so these steps run in this
    /// order.
    /// </summary>
    public override OpenTypeFont CreateFont()
    {
        var cache = CreateTtfFont();
        ApplyBaseProperties(cache);
        ApplyFlags(cache);
        ApplyMetrics(cache);
        ApplyGlyphs(cache);
        ApplyHints(cache);
        return cache;
    }

    protected void ApplyBaseProperties(OpenTypeFont font)
    {

        font.SetAuthor(source.Author());
        // The family name comes from the source's subject, otherwise from the font's own subject,
        // and stays unchanged if both are null. The unique id is always set from the font's
        // subject.
        if (source.Subject() != null)
        {
            font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FamilyName, source.Subject());
        }
        else if (font.Subject() != null)
        {
            font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FamilyName, font.Subject());
        }
        font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.UniqueId, font.Subject());

        // Each getter returns a name-table index, and -1 means unset.
        var cache = session.GetCurrentCell().GetSettings();

        if (cache.GetStartColumn() != -1 || cache.GetEndRow() != -1)
        {
            string text = string.Empty;
            if (cache.GetEndRow() != -1)
            {
                text = names.GetNameAt(cache.GetEndRow());
            }
            if (cache.GetStartColumn() != -1)
            {
                text += names.GetNameAt(cache.GetStartColumn());
            }
            font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Copyright, text);
        }
        // ApplyDefaults later parses the same name into the numeric font revision.
        if (cache.GetStartRow() != -1)
            font.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Version, names.GetNameAt(cache.GetStartRow()));
        if (cache.GetRowOffset() != -1)
            ApplyTrack(names.GetNameAt(cache.GetRowOffset()), font);
        // A tier code that parses to 0 is skipped, so the OS/2 threshold keeps its previous value.
        if (cache.GetEndChannel() != -1)
        {
            var num = CellHelper.ParseTierCode(names.GetNameAt(cache.GetEndChannel()));
            if (num != 0)
            {
                font.GetTables().GetOs2Table().SetThreshold(num);
            }
        }
    }

    protected void ApplyFlags(OpenTypeFont font)
    {
        font.SetTitle(source.Title());

        // Each update passes the table's current value through SetBit. A bold italic font
        // therefore gets head bits 0 and 1 and OS/2 bits 5 and 0 applied.
        if ((font.Kind() & ElementKind6.Bold) != 0)
        {
            font.GetTables().GetHeadTable().SetMacStyle((ushort) ValueHelpers2.SetBit(font.GetTables().GetHeadTable().GetMacStyle(), 0));
            font.GetTables().GetOs2Table().SetFlags((ushort) ValueHelpers2.SetBit(font.GetTables().GetOs2Table().GetFlags(), 5));
        }
        if ((font.Kind() & ElementKind6.Italic) != 0)
        {
            font.GetTables().GetHeadTable().SetMacStyle((ushort) ValueHelpers2.SetBit(font.GetTables().GetHeadTable().GetMacStyle(), 1));
            font.GetTables().GetOs2Table().SetFlags((ushort) ValueHelpers2.SetBit(font.GetTables().GetOs2Table().GetFlags(), 0));
        }
    }

    /// <summary>
    /// Base metrics come first. A session bounding box that differs from SharedDefaults.ZeroMargins
    /// then overrides the head extents, each cast to short, so the values must fit that range.
    /// </summary>
    protected override void ApplyMetrics(OpenTypeFont font)
    {
        base.ApplyMetrics(font);
        if (!session.FontSet().GetBoundingBox().IsSameAs(SharedDefaults.ZeroMargins))
        {
            var cache = session.FontSet().GetBoundingBox();
            font.GetTables().GetHeadTable().SetMinX((short) cache.GetMinX());
            font.GetTables().GetHeadTable().SetMaxX((short) cache.GetMaxX());
            font.GetTables().GetHeadTable().SetMinY((short) cache.GetMinY());
            font.GetTables().GetHeadTable().SetMaxY((short) cache.GetMaxY());
        }

        var cache2 = session.GetCurrentCell().GetSettings();
        // Each post-table field is overwritten only when its setting differs from 50, -100, false
        // and 0 respectively; at those values the table keeps what it already had.
        if (cache2.GetMaximumTime() != 50L)
            font.GetTables().GetPostTable().SetTop((short) cache2.GetMaximumTime());
        if (cache2.GetMinimumTime() != -100L)
            font.GetTables().GetPostTable().SetLeft((short) cache2.GetMinimumTime());
        if (cache2.GetIsEnabled())
            font.GetTables().GetPostTable().SetId(1u);
        if (cache2.GetPosition() != 0L)
            font.GetTables().GetPostTable().SetScale(cache2.GetPosition());
    }

    /// <summary>
    /// Text that does not match, or whose named group is empty, leaves the block size unchanged. A
    /// group value that is not numeric or exceeds 65535 makes Convert.ToUInt16 throw.
    /// </summary>
    protected void ApplyTrack(string text, OpenTypeFont font)
    {
        var match = trackPattern.Match(text);
        if (match.Success)
        {
            var value = match.Groups[StringDecoder2.GetString(1580569067)].Value;
            if (string.IsNullOrEmpty(value) == false)
            {
                font.GetTables().GetOs2Table().SetBlockSize(System.Convert.ToUInt16(value));
            }
        }
    }

    /// <summary>
    /// An unlocked session gets cmap entries and a glyph-name map. A locked one gets only the glyph
    /// records and the mapping for glyph 0.
    /// </summary>
    protected virtual void ApplyGlyphs(OpenTypeFont font)
    {
        if (!session.IsLocked())
        {
            AddEncodedGlyphs(font);
            return;
        }
        AddAllGlyphs(font);
    }

    private void AddEncodedGlyphs(OpenTypeFont font)
    {
        var dictionary2 = new SortedDictionary<uint, uint>();
        var cache = session.GetCurrentCell().GetEncoding();
        uint key;
        var cache2 = session.GetCurrentCell().GetCharset();
        ushort num;
        string text;

        // Maps each nonzero encoding byte to its code; if two codes share one byte value, the
        // first code is kept.
        for (key = 0; key < cache.lowBytes.Length; key++)
        {

            if (cache.lowBytes[key] != 0 && !dictionary2.ContainsKey((uint)cache.lowBytes[key]))
            {
                dictionary2.Add((uint)cache.lowBytes[key], key);
            }
        }
        // Glyph indexes run from 0 to Depth - 1. Glyph 0 is handled separately so that it receives
        // code 65535 and the empty label as its name.
        int num2 = source.Depth();
        TtfFontBuilder.ResetTables(font);
        var dictionary = new Dictionary<string, uint>();
        ShapeContainer record = ResolveFontInfo(new SymbolKey(0u), font);
        num = font.AddGlyphRecord(record);
        font.GetTables().GetCmapTable().AddMapping(65535u, num);
        dictionary.Add(LabelValue2.GetEmptyInstance().GetText(), num);
        text = null;
        // For each later glyph, the name map keeps the first glyph that has a given name. The cmap
        // entry comes from the encoding map when the glyph index is a key there (for example,
        // lowBytes[65] == 3 maps glyph 3 to code 65). Only otherwise is it taken from parsing the
        // glyph name, and a parsed code of 0 adds no entry.
        for (key = 1u; key < num2; key++)
        {
            record = ResolveFontInfo(new SymbolKey(key), font);
            // The cmap and the name map use the index returned by AddGlyphRecord, not the loop
            // key.
            num = font.AddGlyphRecord(record);
            if (key < cache2.GetValues().Length)
            {
                text = names.GetNameAt(cache2.GetValues()[key]);
                if (!dictionary.ContainsKey(text))
                {
                    dictionary.Add(text, num);
                }
            }
            else
            {
                // Cleared so that a glyph beyond the charset never reuses the previous glyph's
                // name for code parsing.
                text = null;
            }
            if (dictionary2.ContainsKey(key))
            {
                font.GetTables().GetCmapTable().AddMapping(dictionary2[key], num);
                continue;
            }
            if (text != null)
            {
                uint code = CharacterClassifier2.GetInstance().ParseCode(text);
                if (code != 0)
                {
                    font.GetTables().GetCmapTable().AddMapping(code, num);
                }
            }
        }
        StoreGlyphMap(font, dictionary);
    }

    /// <summary>
    /// The glyph table and the code-65535 mapping are cleared first, so glyph 0 is re-added at a
    /// fresh index and mapped again. Later glyphs get no cmap entries, and the post table is left
    /// as it was.
    /// </summary>
    private void AddAllGlyphs(OpenTypeFont font)
    {

        var num = source.Depth();
        font.GetTables().GetGlyphTable().Clear();
        font.GetTables().GetCmapTable().RemoveMapping(65535u);
        ShapeContainer glyph = ResolveFontInfo(new SymbolKey(0u), font);
        ushort num2 = font.AddGlyphRecord(glyph);
        font.GetTables().GetCmapTable().AddMapping(65535u, num2);
        for (uint num3 = 1u; num3 < num; num3++)
        {
            glyph = ResolveFontInfo(new SymbolKey(num3), font);
            font.AddGlyphRecord(glyph);
        }
    }

    /// <summary>
    /// Replaces the post table with one built from the glyph-name map. When a previous table
    /// exists, its top, left, id and scale are carried over so values set by ApplyMetrics survive.
    /// </summary>
    protected void StoreGlyphMap(OpenTypeFont font, Dictionary<string, uint> glyphMap)
    {

        StringTable6 table = new StringTable6(font.GetTables(), font, glyphMap);
        if (font.GetTables().GetPostTable() != null)
        {
            StringTable6 existing = font.GetTables().GetPostTable();
            table.SetTop(existing.GetTop());
            table.SetLeft(existing.GetLeft());
            table.SetId(existing.GetId());
            table.SetScale(existing.GetScale());
        }
        font.GetTables().SetPostTable(table);
    }

    protected virtual void ApplyHints(OpenTypeFont font)
    {

        ApplyTables(font);
        ApplyDefaults(font);
    }

    /// <summary>
    /// Metrics are written only when both a cmap record and an OS/2 table exist; otherwise nothing
    /// happens.
    /// </summary>
    protected void ApplyTables(OpenTypeFont font)
    {
        var content = new FontMetricsWriter(font);
        var record = font.GetTables().GetCmapTable().GetRecord();
        var style = font.GetTables().GetOs2Table();

        if (record != null)
        {
            if (style != null)
            {
                content.ApplyMetrics(style, record, font.GetTables().GetMetricsTable());
            }
        }
    }

    protected void ApplyDefaults(OpenTypeFont font)
    {
        var cache = session.GetCurrentCell().GetSettings();

        if (cache.GetStartRow() != -1)
        {
            var cache2 = names.GetNameAt(cache.GetStartRow());
            // A plain number such as "1.5" becomes the revision directly. Thousands separators are
            // accepted in the invariant culture, so "1,000" parses as 1000.
            if (float.TryParse(cache2, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var value))
            {
                font.GetTables().GetHeadTable().SetFontRevision(value);
            }
            else
            {
                // The revision is whole + fraction / 10^(fraction digit count); for example, "2"
                // and "05" give 2 + 5 / 100 = 2.05. Text that matches neither form leaves the
                // revision unchanged, and digit strings too long for an int make Convert.ToInt32
                // throw.
                var match = versionPattern.Match(cache2);
                if (match.Success)
                {
                    string value2 = match.Groups[StringDecoder2.GetString(1580569083)].Value;
                    string value3 = match.Groups[StringDecoder2.GetString(1580568975)].Value;
                    if (string.IsNullOrEmpty(value2) != true && !string.IsNullOrEmpty(value3))
                    {
                        int num = System.Convert.ToInt32(value2);
                        int minor = System.Convert.ToInt32(value3);
                        font.GetTables().GetHeadTable().SetFontRevision((float)num + (float)(minor / System.Math.Pow(10, value3.Length)));
                    }
                }
            }
        }
        // These header values are set whether or not a version was found.
        font.GetTables().GetHeadTable().SetFlags((ushort) ValueHelpers2.SetBit(font.GetTables().GetHeadTable().GetFlags(), 12));
        font.GetTables().GetHeadTable().SetDirectionHint(2);
    }

    private float ToFraction(int value)
    {
        float num = value;
        for (; num > 0.99; num /= 10f)
        {
        }
        return num;
    }
}
