/*
 * Holds one font's naming, metric and style values and measures text with them: advances come from
 * summing unscaled widths, either per character through the origin record list or per glyph index
 * through the host's encoder, and then scaling by the requested size against the left value.
 * Tables such as the encoder, form, formatter, tokenizer and entry table live on the
 * ParserServices host, so SetHost must run before any method that calls Host(). LoadSettings must
 * run before HasGlyph, and origin must be set before character widths are read. Built glyph paths
 * are cached per index for concurrent callers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;

internal sealed class TextLayout2 : IDocumentStyle, IFontMetrics
{
    private IEnumerable<EntryTable2.EntryRecord> visibleItems;
    private Binding transform;
    private FontWeight2 encoding;
    private bool isSerif;
    private bool isSymbolic;
    private bool isFixedPitch;
    private string[] familyNames;
    private string familyName;
    private string locale;
    private string version;
    private string postScriptName;
    private string path;
    private IRecordList origin;
    private FontStyle3 bounds;
    private int left;
    private int top;
    private int right;
    private int minX;
    private int minY;
    private int descent;
    private int maxX;
    private int maxY;
    private int weight;
    private int ascent;
    private int lineGap;
    private int capHeight;
    private int xHeight;
    private int stemV;
    private int stemH;
    private int flags;
    private float italicAngle;
    private IPayloadSource fontFile;
    private byte[] fontData;
    private short glyphCode;
    private short? fallbackGlyphCode;
    private short? optionalGlyphCode;
    private ParserServices host;
    /// <summary>
    /// Cache of built glyph paths keyed by glyph index; concurrent so several threads can request
    /// paths for the same font at once.
    /// </summary>
    private readonly ConcurrentDictionary<int, ScaledPathRenderer> glyphPaths = new ConcurrentDictionary<int, ScaledPathRenderer>();

    public string GetFamilyName() => familyName;

    public string GetLocale() => locale;

    public string GetVersion() => version;

    public string GetPostScriptName() => postScriptName;

    public string Path() => path;

    /// <summary>
    /// Returns null when there is no font file, defers to the source's own key when it is
    /// file-backed, and otherwise derives a key from the family name and bounds.
    /// </summary>
    public string GetUniqueKey()
    {
        if (GetFontFile() == null)
        {
            return null;
        }
        if (GetFontFile() is FileContentSource source)
        {
            return source.GetUniqueKey();
        }
        return CreateUniqueKey();
    }

    public IRecordList GetOrigin() => origin;

    public void SetOrigin(IRecordList a) => origin = a;

    internal EntryTable2 GetConfig() => Host().GetErrorHandler();

    internal void SetConfig(EntryTable2 a) => Host().SetErrorHandler(a);

    /// <summary>
    /// Built once and cached, including the empty result when no entry table exists, so a later
    /// SetConfig does not change what this returns. Only entries that are enabled and not read-only
    /// are kept.
    /// </summary>
    public IEnumerable<EntryTable2.EntryRecord> VisibleItems()
    {
        if (visibleItems != null)
        {
            return visibleItems;
        }
        if (GetConfig() == null)
        {
            visibleItems = Enumerable.Empty<EntryTable2.EntryRecord>();
            return visibleItems;
        }
        var list = new List<EntryTable2.EntryRecord>();
        foreach (var item in GetConfig().GetEntries())
        {
            if (item.GetEnabled() && !item.GetReadOnly())
            {
                list.Add(item);
            }
        }
        visibleItems = list;
        return visibleItems;
    }

    public FontStyle3 GetBounds() => bounds;

    public void SetBounds(FontStyle3 a) => bounds = a;

    public int GetLeft() => left;

    public void SetLeft(int a) => left = a;

    public Binding GetTransform() => transform;

    public void SetTransform(Binding a) => transform = a;

    public FontWeight2 GetEncoding() => encoding;

    public void SetEncoding(FontWeight2 a) => encoding = a;

    public int GetTop() => top;

    public void SetTop(int a) => top = a;

    public int GetRight() => right;

    public void SetRight(int a) => right = a;

    public int GetBottom() => top + right;

    public int GetMinX() => minX;

    public void SetMinX(int a) => minX = a;

    public int GetMinY() => minY;

    public void SetMinY(int a) => minY = a;

    public int GetMaxX() => maxX;

    public void SetMaxX(int a) => maxX = a;

    public int GetMaxY() => maxY;

    public void SetMaxY(int a) => maxY = a;

    public int GetWeight() => weight;

    public void SetWeight(int a) => weight = a;

    public int GetAscent() => ascent;

    public void SetAscent(int a) => ascent = a;

    public int GetDescent() => descent;

    public void SetDescent(int a) => descent = a;

    public int GetLineGap() => lineGap;

    public void SetLineGap(int a) => lineGap = a;

    public int GetCapHeight() => capHeight;

    public void SetCapHeight(int a) => capHeight = a;

    public int GetXHeight() => xHeight;

    public void SetXHeight(int a) => xHeight = a;

    public int GetStemV() => stemV;

    public void SetStemV(int a) => stemV = a;

    public int GetStemH() => stemH;

    public void SetStemH(int a) => stemH = a;

    public int GetFlags() => flags;

    public void SetFlags(int a) => flags = a;

    public float GetItalicAngle() => italicAngle;

    public void SetItalicAngle(float a) => italicAngle = a;

    public float GetAdvance(string a, float b) => GetAdvance(a, 0, a.Length, b);

    public float MeasureItems(IList<LayoutRun2> a, float b) => MeasureItems(a, 0, a.Count, b);

    /// <summary>
    /// Sums unscaled widths for c characters starting at b, clamping the end to the string length,
    /// then scales once. For example "abc" with b=1 and c=5 gives an end of 6, clamped to 3, so
    /// only characters 1 and 2 are summed. The start index itself is not clamped.
    /// </summary>
    public float GetAdvance(string a, int b, int c, float d)
    {
        int num = b + c;
        if (num > a.Length)
        {
            num = a.Length;
        }
        int num2 = 0;
        for (int i = b; i < num; i++)
        {
            num2 += GetCharWidth(a[i]);
        }
        return GetScaledAdvance(num2, d);
    }

    /// <summary>
    /// Same clamping as the string overload, but each run's offset is used as a glyph index into
    /// the host encoder's entry table.
    /// </summary>
    public float MeasureItems(IList<LayoutRun2> a, int b, int c, float d)
    {
        int num = b + c;
        if (num > a.Count)
        {
            num = a.Count;
        }
        int num2 = 0;
        for (int i = b; i < num; i++)
        {
            num2 += GetIndexWidth(a[i].GetOffset());
        }
        return GetScaledAdvance(num2, d);
    }

    public float GetCharAdvance(char a, float b) => GetScaledAdvance(GetCharWidth(a), b);

    public float GetIndexAdvance(int a, float b) => GetScaledAdvance(GetIndexWidth(a), b);

    private int GetCharWidth(char a) => origin.GetAt(a).GetAdvanceWidth();

    private int GetIndexWidth(int a) => Host().GetEncoder().GetEntry(a).Width;

    /// <summary>
    /// Works out to a * b / left, so left acts as the units-per-size divisor: with left 1000, size
    /// 12 and width 500, num is 1000/12 ≈ 83.33 and the result is 6. A zero left makes num zero,
    /// and float division then yields infinity or NaN instead of throwing.
    /// </summary>
    public float GetScaledAdvance(float a, float b)
    {
        float num = (float)GetLeft() / b;
        return (float)a / num;
    }

    /// <summary>
    /// Copies name-table strings into the fields: locale receives the subfamily name, version the
    /// full name and path the typographic family name. familyNames keeps every family-name string
    /// so that HasGlyph can match any of them.
    /// </summary>
    public void LoadSettings(ResourceCatalog a)
    {
        familyName = a.GetName(NameId.FamilyName);
        locale = a.GetName(NameId.SubfamilyName);
        version = a.GetName(NameId.FullName);
        path = a.GetName(NameId.TypographicFamilyName);
        postScriptName = a.GetDefaultString(NameId.PostScriptName);
        familyNames = a.GetAllStrings(NameId.FamilyName);
    }

    /// <summary>
    /// Compares the argument against each stored family name with DataHelpers.EqualsText;
    /// familyNames is only filled by LoadSettings.
    /// </summary>
    public bool HasGlyph(string a)
    {
        string[] array = familyNames;
        foreach (string item in array)
        {
            if (DataHelpers.EqualsText(item, a))
            {
                return true;
            }
        }
        return false;
    }

    public EntryTable7 Session() => Host().GetTokenizer();

    public void SetSession(EntryTable7 a) => Host().SetTokenizer(a);

    public bool IsFixedPitch() => isFixedPitch;

    public void SetFixedPitch(bool a) => isFixedPitch = a;

    public bool IsSerif() => isSerif;

    public void SetSerif(bool a) => isSerif = a;

    public bool IsSymbolic() => isSymbolic;

    public void SetSymbolic(bool a) => isSymbolic = a;

    public IPayloadSource GetFontFile() => fontFile;

    public void SetFontFile(IPayloadSource a) => fontFile = a;

    public bool HasEmbeddedData() => Host().GetTokenizer().HasEntries();

    public byte[] GetFontData() => fontData;

    public void SetFontData(byte[] a) => fontData = a;

    public short GetGlyphCode() => glyphCode;

    public void SetGlyphCode(short a) => glyphCode = a;

    /// <summary>
    /// Packs the family-name hash into bytes 0–3 and the bounds value into bytes 4–7 of a 16-byte
    /// buffer; the remaining eight bytes stay zero. The result is formatted as a Guid and combined
    /// with a marker chosen by the serif flag.
    /// </summary>
    private string CreateUniqueKey()
    {
        var bytes = new byte[16];
        DataHelpers.WriteInt32LittleEndian(GetFamilyName().GetHashCode(), bytes, 0);
        DataHelpers.WriteInt32LittleEndian((int)GetBounds(), bytes, 4);
        var guid = new Guid(bytes);
        string text = guid.ToString(StringDecoder2.GetString(1580717241));
        string text2 = isSerif ? StringDecoder2.GetString(1580469627) : StringDecoder2.GetString(1580698067);
        return string.Format(StringDecoder2.GetString(1580364280), text, text2);
    }

    public ICodeTable CreateKerning(bool a, bool b) => new GlyphMap(this, a, b);

    public ICodeTable CreateKerning(bool a) => new GlyphMap(this, a);

    /// <summary>
    /// A fast lookup avoids building a path that is already cached. When two threads miss at once,
    /// both build a path, but GetOrAdd stores the first one added and returns it to both callers,
    /// so the extra one is discarded.
    /// </summary>
    public IShapeDrawer GetGlyphPath(int a)
    {
        if (glyphPaths.TryGetValue(a, out ScaledPathRenderer value))
        {
            return value;
        }
        var loader = new DocumentLoader7();
        value = loader.GetPageGlyphs(this, a);
        return glyphPaths.GetOrAdd(a, value);
    }

    /// <summary>
    /// The checks run in this order: an encoder with a single entry supplies that width for every
    /// index; otherwise an index inside the entry array uses its own width; an index past the array
    /// but below the form's glyph count gets the encoder's GetPosition value; anything else returns
    /// 0. For example, with 3 entries, index 5 and 10 glyphs, the result comes from GetPosition.
    /// The formatter's default width is used only when there is no encoder.
    /// </summary>
    public double GetWidth(int a)
    {
        double num = 0.0;
        if (Host().GetEncoder() != null)
        {
            if (Host().GetEncoder().Entries.Length == 1)
            {
                return Host().GetEncoder().Entries[0].Width;
            }
        }
        if (Host().GetEncoder() != null)
        {
            if (a <= Host().GetEncoder().Entries.Length - 1)
            {
                return Host().GetEncoder().Entries[a].Width;
            }
            if (a < Host().GetForm().GlyphCount)
            {
                return Host().GetEncoder().GetPosition();
            }
            return num;
        }
        if (Host().GetFormatter() != null)
        {
            return Host().GetFormatter().DefaultWidth;
        }
        return num;
    }

    public short? GetOptionalGlyphCode() => optionalGlyphCode;

    public void SetOptionalGlyphCode(short? a) => optionalGlyphCode = a;

    public short? GetFallbackGlyphCode() => fallbackGlyphCode;

    public void SetFallbackGlyphCode(short? a) => fallbackGlyphCode = a;

    /// <summary>
    /// Returns 0 when the host has no form, so callers can treat it as an upper bound on glyph
    /// indices without checking for null.
    /// </summary>
    internal int GetMaxOffset()
    {
        if (Host().GetForm() == null)
        {
            return 0;
        }
        return Host().GetForm().GlyphCount;
    }

    public ParserServices Host() => host;

    public void SetHost(ParserServices a) => host = a;
}
