/*
 * Holds the settings of one item: metadata strings loaded from a StringCatalog, integer layout
 * values, flags, a glyph map and a stream session. Text measuring sums per-character widths taken
 * from the SymbolMap and then rescales the total from the stored size to the requested font size.
 * ResolveDisplayName returns the session's path when the session is a FileStreamSource2, and
 * otherwise builds a name from the item name's hash code and its style. SetGlyphs must be called
 * before any measuring, and LoadFrom must be called before HasTag, or these methods throw on a
 * null field.
 */
using System;
using System.Drawing;

internal sealed class ItemSettings
{
    private bool isPublic;
    private bool isLocked;
    private bool isEnabled;
    private LookupSet owner;
    /// <summary>
    /// Filled only by LoadFrom; HasTag enumerates it, so it must not be null at that point.
    /// </summary>
    private string[] tags;
    private string name;
    private string description;
    private string author;
    private string version;
    /// <summary>
    /// Every measuring method reads widths from this map through GetGlyphWidth.
    /// </summary>
    private SymbolMap glyphs;
    private FontStyle style;
    /// <summary>
    /// Reference size that ScaleByRatio divides by the requested font size.
    /// </summary>
    private int size;
    private int width;
    private int height;
    private int ascent;
    private int descent;
    private int baseline;
    private int padding;
    private int margin;
    private int indent;
    private int tracking;
    private int weight;
    private int offset;
    private int anchor;
    private int limit;
    private int cursor;
    private int marker;
    private float scale;
    private StreamSourceBase session;
    private byte[] payload;
    private short flags;
    private short priority;
    private short level;

    public string GetName() {
        return name;
    }

    public string GetDescription() {
        return description;
    }

    public string GetAuthor() {
        return author;
    }

    public string GetVersion() {
        return version;
    }

    /// <summary>
    /// Returns null when no session is set, the session's path for a FileStreamSource2, and a name
    /// from BuildSyntheticName for any other session type.
    /// </summary>
    public string ResolveDisplayName() {
        if (GetSession() == null)
        {
            return null;
        }
        if (GetSession() is FileStreamSource2)
        {
            return ((FileStreamSource2)GetSession()).GetPath();
        }
        return BuildSyntheticName();
    }

    public SymbolMap GetGlyphs() {
        return glyphs;
    }

    public void SetGlyphs(SymbolMap value) {
        glyphs = value;
    }

    public FontStyle GetStyle() {
        return style;
    }

    public void SetStyle(FontStyle value) {
        style = value;
    }

    public int GetSize() {
        return size;
    }

    public void SetSize(int value) {
        size = value;
    }

    public int GetWidth() {
        return width;
    }

    public void SetWidth(int value) {
        width = value;
    }

    public int GetHeight() {
        return height;
    }

    public void SetHeight(int value) {
        height = value;
    }

    /// <summary>
    /// Sum of width and height, for example 10 and 4 give 14; this is integer addition, so very
    /// large values wrap instead of throwing unless the build checks overflow.
    /// </summary>
    public int GetExtent() {
        return width + height;
    }

    public int GetAscent() {
        return ascent;
    }

    public void SetAscent(int value) {
        ascent = value;
    }

    public int GetDescent() {
        return descent;
    }

    public void SetDescent(int value) {
        descent = value;
    }

    public int GetPadding() {
        return padding;
    }

    public void SetPadding(int value) {
        padding = value;
    }

    public int GetMargin() {
        return margin;
    }

    public void SetMargin(int value) {
        margin = value;
    }

    public int GetIndent() {
        return indent;
    }

    public void SetIndent(int value) {
        indent = value;
    }

    public int GetTracking() {
        return tracking;
    }

    public void SetTracking(int value) {
        tracking = value;
    }

    public int GetBaseline() {
        return baseline;
    }

    public void SetBaseline(int value) {
        baseline = value;
    }

    public int GetWeight() {
        return weight;
    }

    public void SetWeight(int value) {
        weight = value;
    }

    public int GetOffset() {
        return offset;
    }

    public void SetOffset(int value) {
        offset = value;
    }

    public int GetAnchor() {
        return anchor;
    }

    public void SetAnchor(int value) {
        anchor = value;
    }

    public int GetLimit() {
        return limit;
    }

    public void SetLimit(int value) {
        limit = value;
    }

    public int GetCursor() {
        return cursor;
    }

    public void SetCursor(int value) {
        cursor = value;
    }

    public int GetMarker() {
        return marker;
    }

    public void SetMarker(int value) {
        marker = value;
    }

    public float GetScale() {
        return scale;
    }

    public void SetScale(float value) {
        scale = value;
    }

    /// <summary>
    /// Measures the whole string through MeasureSpan; a null text throws when its Length is read.
    /// </summary>
    public float MeasureText(string text, float fontSize)
    {
        return MeasureSpan(text, 0, text.Length, fontSize);
    }

    /// <summary>
    /// Only the end is clamped to the text length, not the start. For "abc" with start 1 and length
    /// 5, end becomes 6 and is clamped to 3, so only 'b' and 'c' are summed. A negative start
    /// throws on indexing. Widths are summed as an int before a single scaling step.
    /// </summary>
    public float MeasureSpan(string text, int start, int length, float fontSize)
    {
        var end = start + length;
        if (end > text.Length)
        {
            end = text.Length;
        }
        var total = 0;
        for (var i = start; i < end; i++)
        {
            total += GetGlyphWidth(text[i]);
        }
        return ScaleByRatio(total, fontSize);
    }

    public float MeasureChar(char character, float fontSize) {
        return ScaleByRatio(GetGlyphWidth(character), fontSize);
    }

    /// <summary>
    /// Looks up the character's entry in glyphs with GetEntryOrFallback and returns its bdjv value;
    /// glyphs must have been set.
    /// </summary>
    private int GetGlyphWidth(char character) {
        return glyphs.GetEntryOrFallback(character).bdjv();
    }

    /// <summary>
    /// Computes value * fontSize / size in two steps. With size 1000, fontSize 12 and value 500,
    /// ratio is 83.33 and the result is 6. A fontSize of 0 makes the ratio infinite and the result
    /// 0; a size of 0 makes the ratio 0 and the result infinite.
    /// </summary>
    public float ScaleByRatio(float value, float fontSize)
    {
        var ratio = GetSize() / fontSize;
        return value / ratio;
    }

    /// <summary>
    /// Tags are read from the same FieldKey.Name key as the name, through GetAllStrings rather than
    /// GetName. Version uses GetDefaultString instead.
    /// </summary>
    public void LoadFrom(StringCatalog catalog) {
        name = catalog.GetName(FieldKey.Name);
        description = catalog.GetName(FieldKey.Description);
        author = catalog.GetName(FieldKey.Author);
        version = catalog.GetDefaultString(FieldKey.Version);
        tags = catalog.GetAllStrings(FieldKey.Name);
    }

    /// <summary>
    /// Linear scan that compares each tag with UtilityHelpers.AreEqual and stops at the first
    /// match; it throws if LoadFrom has not filled tags.
    /// </summary>
    public bool HasTag(string tag)
    {
        string[] array = tags;
        foreach (var text in array)
        {
            if (UtilityHelpers.AreEqual(text, tag))
            {
                return true;
            }
        }
        return false;
    }

    internal LookupSet GetOwner() {
        return owner;
    }

    internal void SetOwner(LookupSet value) {
        owner = value;
    }

    internal bool GetIsEnabled() {
        return isEnabled;
    }

    internal void SetIsEnabled(bool value) {
        isEnabled = value;
    }

    public bool GetIsPublic() {
        return isPublic;
    }

    internal void SetIsPublic(bool value) {
        isPublic = value;
    }

    internal bool GetIsLocked() {
        return isLocked;
    }

    internal void SetIsLocked(bool value) {
        isLocked = value;
    }

    public StreamSourceBase GetSession() {
        return session;
    }

    public void SetSession(StreamSourceBase value) {
        session = value;
    }

    /// <summary>
    /// Delegates to the owner's HasVerticalSubtables, so it throws when no owner has been set.
    /// </summary>
    public bool HasActiveOwner() {
        return owner.HasVerticalSubtables();
    }

    public byte[] GetPayload() {
        return payload;
    }

    public void SetPayload(byte[] value) {
        payload = value;
    }

    public short GetFlags() {
        return flags;
    }

    public void SetFlags(short value) {
        flags = value;
    }

    /// <summary>
    /// Fills the first 4 bytes of a zeroed 16-byte buffer with the name's hash code and the next 4
    /// with the style, both little-endian, and turns the buffer into a Guid. The Guid text is then
    /// combined with one of two strings chosen by isPublic. string.GetHashCode can differ between
    /// processes on .NET Core, so the result may change from run to run. A null name throws.
    /// </summary>
    private string BuildSyntheticName() {
        var buffer = new byte[16];
        UtilityHelpers.WriteInt32LittleEndian(GetName().GetHashCode(), buffer, 0);
        UtilityHelpers.WriteInt32LittleEndian((int)GetStyle(), buffer, 4);
        var guid = new Guid(buffer);
        var text = guid.ToString(StringDecoder2.GetString(1580717241));
        var text2 = isPublic ? StringDecoder2.GetString(1580469627) : StringDecoder2.GetString(1580698067);
        return string.Format(StringDecoder2.GetString(1580364280), text, text2);
    }

    public short GetLevel() {
        return level;
    }

    public void SetLevel(short value) {
        level = value;
    }

    public short GetPriority() {
        return priority;
    }

    public void SetPriority(short value) {
        priority = value;
    }
}
