/*
 * Describes one font: its names from a name table, alias family names, a glyph map used to measure
 * widths, paragraph-style metrics, and flags and tables attached by callers. LoadFromRecord fills
 * the names and aliases; every other field is set through a getter and setter pair that share one
 * name. MeasureText and MeasureSpan add up glyph widths and scale them with ScaleValue against
 * Size. DisplayName derives an identifier from the attached content and falls back to a GUID built
 * from the name hash and style when the content is not a file.
 */
using System.Drawing;

internal sealed class FontFace
{
    private FontHeader2 palette;

    protected ChunkHeader3 Fill;

    protected ChunkHeader3 Line;

    protected RecordTable3 Text;

    protected bool Hidden;

    protected CellTable Geom;

    protected int Seq;

    protected ushort Rev;

    private bool locked;

    private bool alternate;

    private bool dirty;

    private bool compressed;

    private ColorTable layout;

    /// <summary>
    /// 系列字体名称。
    /// </summary>
    private string[] aliases;

    private string name;

    private string label;

    private string description;

    private string tag;

    private GlyphMap glyphs;

    private FontStyle style;

    private int size;

    private int leftIndent;

    private int rightIndent;

    private int spaceBefore;

    private int spaceAfter;

    private int alignment;

    private int lineSpacing;

    private int weight;

    private int kerning;

    private int baseline;

    private int spacing;

    private int angle;

    private int offset;

    private int padding;

    private int margin;

    private float leading;

    private StreamSource content;

    public FontFace()
    {

    }

    public string Name()
    {
        return name;
    }

    public void Name(string name)
    {
        this.name = name;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string label)
    {
        this.label = label;
    }

    public string Description()
    {
        return description;
    }

    public void Description(string description)
    {
        this.description = description;
    }

    public string Tag()
    {
        return tag;
    }

    public void Tag(string tag)
    {
        this.tag = tag;
    }

    public string DisplayName()
    {
        // With no content attached there is no display name at all.
        if (Content() == null)
            return null;
        // Content that is not file-based gets a synthetic name, so only FileStreamSource content
        // yields a path.
        if (!(Content() is FileStreamSource))
            return BuildSyntheticName();
        return (((FileStreamSource)Content()).GetPath());
    }

    public GlyphMap FontFace2()
    {
        return glyphs;
    }

    public void FontFace2(GlyphMap glyphs)
    {
        this.glyphs = glyphs;
    }

    public FontStyle Style()
    {
        return style;
    }

    public void Style(FontStyle style)
    {
        this.style = style;
    }

    public int Size()
    {
        return size;
    }

    public void Size(int size)
    {
        this.size = size;
    }

    public int LeftIndent()
    {
        return leftIndent;
    }

    public void LeftIndent(int leftIndent)
    {
        this.leftIndent = leftIndent;
    }

    public int RightIndent()
    {
        return rightIndent;
    }

    public void RightIndent(int rightIndent)
    {
        this.rightIndent = rightIndent;
    }

    /// <summary>
    /// Sum of the left and right indents, in the same units as the stored values.
    /// </summary>
    public int TotalIndent()
    {
        return leftIndent + rightIndent;
    }

    public int SpaceBefore()
    {
        return spaceBefore;
    }

    public void SpaceBefore(int spaceBefore)
    {
        this.spaceBefore = spaceBefore;
    }

    public int SpaceAfter()
    {
        return spaceAfter;
    }

    public void SpaceAfter(int spaceAfter)
    {
        this.spaceAfter = spaceAfter;
    }

    public int LineSpacing()
    {
        return lineSpacing;
    }

    public void LineSpacing(int lineSpacing)
    {
        this.lineSpacing = lineSpacing;
    }

    public int Weight()
    {
        return weight;
    }

    public void Weight(int weight)
    {
        this.weight = weight;
    }

    public int Kerning()
    {
        return kerning;
    }

    public void Kerning(int kerning)
    {
        this.kerning = kerning;
    }

    public int Baseline()
    {
        return baseline;
    }

    public void Baseline(int baseline)
    {
        this.baseline = baseline;
    }

    public int Alignment()
    {
        return alignment;
    }

    public void Alignment(int alignment)
    {
        this.alignment = alignment;
    }

    public int Spacing()
    {
        return spacing;
    }

    public void Spacing(int spacing)
    {
        this.spacing = spacing;
    }

    public int Angle()
    {
        return angle;
    }

    public void Angle(int angle)
    {
        this.angle = angle;
    }

    public int Offset()
    {
        return offset;
    }

    public void Offset(int offset)
    {
        this.offset = offset;
    }

    public int Padding()
    {
        return padding;
    }

    public void Padding(int padding)
    {
        this.padding = padding;
    }

    public int Margin()
    {
        return margin;
    }

    public void Margin(int margin)
    {
        this.margin = margin;
    }

    public float Leading()
    {
        return leading;
    }

    public void Leading(float leading)
    {
        this.leading = leading;
    }

    public float MeasureText(string str, float nEmsHeight)
    {
        // Measures the whole string, so str must be non-null.
        return MeasureSpan(str, 0, str.Length, nEmsHeight);
    }

    public float MeasureSpan(string str, int start, int len, float nEmsHeight)
    {
        // The end index is clamped to the string length, so a span that runs past the end measures
        // only the characters that exist; start itself is not clamped.
        int num = (start + len);
        if (num > str.Length)
        {
            num = str.Length;
        }

        int num2 = 0;
        for (int i = start; i < num; i++)
        {
            // Widths are added as integers in font units and scaled once at the end.
            num2 += GetCharWidth(str[i]);
        }

        return ScaleValue(num2, nEmsHeight);
    }

    public float MeasureChar(char c, float nEmsHeight)
    {
        return ScaleValue(GetCharWidth(c), nEmsHeight);
    }

    private int GetCharWidth(char c)
    {
        // The width is the third component of the glyph entry, so glyphs must be set before any
        // measuring.
        var chs = glyphs.GetGlyph(c);

        return chs.Third();
    }

    public float ScaleValue(float nFontWidthInEmUnits, float nEmsHeight)
    {
        // Size acts as the font's units per em. With Size 2048, nEmsHeight 12 and a width of 1024,
        // num is about 170.67 and the result is 6.
        float num = Size() / nEmsHeight;
        return nFontWidthInEmUnits / num;
    }

    public void LoadFromRecord(TextTable sb)
    {
        // Family, subfamily, full name and PostScript name are read from the record; the
        // PostScript name goes through hqy rather than hqx.
        name = sb.hqx(TextEncodingKind.FontFamily);
        label = sb.hqx(TextEncodingKind.FontSubfamily);
        description = sb.hqx(TextEncodingKind.FullName);
        tag = sb.hqy(TextEncodingKind.PostScriptName);
        // The alias family names come from hqz and are the only data HasAlias consults.
        aliases = (sb.hqz(TextEncodingKind.FontFamily));
    }

    /// <summary>
    /// 判断名称是否为该字体的系列字体名称之一。
    /// </summary>
    /// <param name="fontName">字体名称。</param>
    /// <returns>true匹配，false不匹配。</returns>
    public bool HasAlias(string fontName)
    {
        // aliases is assigned only by LoadFromRecord, so that must run first. Each alias is
        // compared in turn with DataConversionHelper.EqualsByTextRule.
        for (int i = 0; i < aliases.Length; ++i)
        {
            if (DataConversionHelper.EqualsByTextRule(aliases[i], fontName))
            {
                return true;
            }
        }
        return false;
    }

    internal ColorTable Layout()
    {
        return layout;
    }

    internal void Layout(ColorTable layout)
    {
        this.layout = layout;
    }

    internal bool IsCompressed()
    {
        return compressed;
    }

    internal void IsCompressed(bool compressed)
    {
        this.compressed = compressed;
    }

    internal bool UseAlternate()
    {
        return alternate;
    }

    internal void UseAlternate(bool alternate)
    {
        this.alternate = alternate;
    }

    internal bool IsLocked()
    {
        return locked;
    }

    internal void IsLocked(bool locked)
    {
        this.locked = locked;
    }

    internal bool IsDirty()
    {
        return dirty;
    }

    internal void IsDirty(bool dirty)
    {
        this.dirty = dirty;
    }

    public StreamSource Content()
    {
        return content;
    }

    public void Content(StreamSource content)
    {
        this.content = content;
    }

    public bool HasLayout()
    {
        // Delegates to the layout table's IsUnicode, so a layout must be assigned first.
        return layout.IsUnicode();
    }

    public FontHeader2 Palette()
    {
        return palette;
    }

    public void Palette(FontHeader2 palette)
    {
        this.palette = palette;
    }

    public int Order()
    {
        // Order and Revision are backed by the protected Seq and Rev fields rather than by private
        // ones.
        return Seq;
    }

    public void Order(int order)
    {
        this.Seq = order;
    }

    public ushort Revision()
    {
        return Rev;
    }

    public void Revision(ushort revision)
    {
        this.Rev = revision;
    }

    internal CellTable Geometry()
    {
        return Geom;
    }

    internal void Geometry(CellTable geometry)
    {
        this.Geom = geometry;
    }

    internal RecordTable3 TextBlock()
    {
        return Text;
    }

    internal void TextBlock(RecordTable3 textBlock)
    {
        this.Text = textBlock;
    }

    internal bool IsHidden()
    {
        return Hidden;
    }

    internal void IsHidden(bool hidden)
    {
        this.Hidden = hidden;
    }

    internal ChunkHeader3 FillStyle()
    {
        return Fill;
    }

    internal void FillStyle(ChunkHeader3 fill)
    {
        this.Fill = fill;
    }

    internal ChunkHeader3 LineStyle()
    {
        return Line;
    }

    internal void LineStyle(ChunkHeader3 line)
    {
        this.Line = line;
    }

    private string BuildSyntheticName()
    {
        // Sixteen bytes: the name's hash in bytes 0 to 3, the style value in bytes 4 to 7, and the
        // rest left zero. Name must be non-null.
        byte[] array = new byte[16];
        DataConversionHelper.WriteInt32ToBytes(Name().GetHashCode(), array, 0);
        DataConversionHelper.WriteInt32ToBytes((int)Style(), array, 4);
        System.Guid guid = new System.Guid(array);
        // The N format gives 32 hex digits with no hyphens.
        string text = guid.ToString("N");
        // The suffix depends only on the alternate flag: /Regular when it is set, /Normal
        // otherwise.
        string text2 = ((alternate) ? "/Regular" : "/Normal");

        return string.Format("{0}{1}", text, text2);
    }
}
