/*
 * Reads fixed-layout binary records, holds small value and settings types, and writes a font
 * object as a chain of named output sections. ExportJob is the main path: its constructor derives
 * a TextFont and a cmap table from the given FontWrapper. ResetState writes the top section and
 * then calls OnWritten for the descendant section, the descriptor and a code-to-glyph summary
 * stream, and EndRender later writes the font bytes. Sections refer to each other by names built
 * from GetName2 plus a StringDecoder2 suffix, so a reference can be written before the section it
 * names. PathCommandWriter turns path commands into text lines, and the IGlyphTables classes
 * expose their fields as named entries and child nodes in a fixed order.
 */
using System;
using System.IO;

/// <summary>
/// Fills its fields from one binary record, read strictly in sequence: the owner header first, then
/// 412 bytes of fixed layout.
/// </summary>
internal sealed class DocumentPart : BinaryRecord10
{
    private ushort id;
    private byte[] block1;
    private byte[] block2;
    private short level;
    private bool flag5;
    private bool flag6;
    private bool flag7;
    private bool flag8;
    private bool flag9;
    private bool flag11;
    private bool flag12;
    private bool flag13;
    private bool flag14;
    private bool flag15;
    private bool extraFlag0;
    private bool extraFlag1;
    private byte[] block3;
    internal int RecordCount;
    private int value1;
    private int value2;
    private bool option0;
    private bool option1;
    private int optionValue;
    private int value3;
    private int value4;
    private short shortB;
    private short shortA;
    private short shortC;
    private short shortD;
    /// <summary>
    /// Starts as a fresh DataRecord2 so ReadContent can call ReadFrom on it without a null check;
    /// SetOwner swaps which object receives the header.
    /// </summary>
    private DataRecord2 owner = new DataRecord2();

    public DataRecord2 GetOwner()
    {
        return owner;
    }

    public void SetOwner(DataRecord2 value)
    {
        owner = value;
    }

    /// <summary>
    /// Each read advances the reader, so moving, adding or dropping any read shifts every later
    /// field; the unnamed ReadBytes(38) and ReadUInt32 calls exist only to skip those bytes.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        GetOwner().ReadFrom(reader);
        id = reader.ReadUInt16();
        block1 = reader.ReadBytes(310);
        block2 = reader.ReadBytes(10);
        // The first 16-bit word feeds level through BitHelper.dmbh with arguments 1 and 4, and ten
        // flags through BitHelper.dmbg with indices 5 to 9 and 11 to 15; indices 0 and 10 are not
        // read here.
        uint bits = reader.ReadUInt16();
        level = (short)BitHelper.dmbh(bits, 1, 4);
        flag5 = BitHelper.dmbg(bits, 5);
        flag6 = BitHelper.dmbg(bits, 6);
        flag7 = BitHelper.dmbg(bits, 7);
        flag8 = BitHelper.dmbg(bits, 8);
        flag9 = BitHelper.dmbg(bits, 9);
        flag11 = BitHelper.dmbg(bits, 11);
        flag12 = BitHelper.dmbg(bits, 12);
        flag13 = BitHelper.dmbg(bits, 13);
        flag14 = BitHelper.dmbg(bits, 14);
        flag15 = BitHelper.dmbg(bits, 15);
        // A second 16-bit word supplies only indices 0 and 1.
        bits = reader.ReadUInt16();
        extraFlag0 = BitHelper.dmbg(bits, 0);
        extraFlag1 = BitHelper.dmbg(bits, 1);
        block3 = reader.ReadBytes(12);
        RecordCount = reader.ReadInt32();
        value1 = reader.ReadInt32();
        value2 = reader.ReadInt32();
        // This 32-bit word gives two flags at indices 0 and 1, and optionValue comes from dmbh
        // with arguments 2 and 30.
        bits = reader.ReadUInt32();
        option0 = BitHelper.dmbg(bits, 0);
        option1 = BitHelper.dmbg(bits, 1);
        optionValue = (int)BitHelper.dmbh(bits, 2, 30);
        reader.ReadBytes(38);
        value3 = reader.ReadInt32();
        value4 = reader.ReadInt32();
        reader.ReadUInt32();
        // Read order is shortA, shortB, shortC, shortD, which differs from the declaration order
        // of these fields, so reorder by this sequence, not by the declarations.
        shortA = reader.ReadInt16();
        shortB = reader.ReadInt16();
        shortC = reader.ReadInt16();
        shortD = reader.ReadInt16();
    }
}

/// <summary>
/// Holds a count and an array of colors read from a stream; the base receives the fixed arguments 5
/// and 34.
/// </summary>
internal sealed class ColorPalette2 : Pair6
{
    private int count;
    private System.Drawing.Color[] colors;

    public ColorPalette2(int count, System.Drawing.Color[] colors)
        : base(5, 34)
    {
        this.count = count;
        this.colors = colors;
    }

    public int GetCount()
    {
        return count;
    }

    public System.Drawing.Color[] GetColors()
    {
        return colors;
    }

    /// <summary>
    /// The count comes from a BlockStream over the reader's buffer and context, and colors are then
    /// read one ColorImage at a time until the reader reports its end. The loop ends only once the
    /// reader reaches its end, so each ColorImage must advance it. If the reader is already at its
    /// end, the palette gets an empty array.
    /// </summary>
    public static ColorPalette2 Read(ReaderStream reader)
    {
        int num = new BlockStream(reader.GetBuffer(), reader.GetContext()).GetChunkSize();
        System.Collections.Generic.List<System.Drawing.Color> list = new System.Collections.Generic.List<System.Drawing.Color>();
        while (!reader.IsAtEnd())
        {
            list.Add(new ColorImage(reader.GetBuffer(), reader.GetContext()).GetColor());
        }
        return new ColorPalette2(num, list.ToArray());
    }
}

/// <summary>
/// Plain holder for one float scale, read and written through the accessors.
/// </summary>
internal sealed class ScaleValue : TreeNode7, IResizable
{
    private float scale;

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }
}

/// <summary>
/// Four-part key compared field by field, for use where two tuples must match on all of First to
/// Fourth.
/// </summary>
internal struct KeyTuple : IEquatable<KeyTuple>
{
    public CssValue First;
    public CssValue Second;
    public CssValue Third;
    public CssValue Fourth;

    public KeyTuple(KeyTuple other)
    {
        First = other.First;
        Second = other.Second;
        Third = other.Third;
        Fourth = other.Fourth;
    }

    /// <summary>
    /// Each part is compared with CssValue's == operator, and all four must match.
    /// </summary>
    public bool Equals(KeyTuple other)
    {
        if (First == other.First && Second == other.Second && Third == other.Third)
        {
            return Fourth == other.Fourth;
        }

        return false;
    }

    /// <summary>
    /// Mixes the four hashes in order, multiplying the running value by 397 before each XOR, so the
    /// same parts in a different order usually hash differently. Equal tuples get equal hashes only
    /// if CssValue's hash agrees with its == operator.
    /// </summary>
    public override int GetHashCode()
    {
        int num = ((First.GetHashCode() * 397) ^ Second.GetHashCode()) * 397;
        return ((num ^ Third.GetHashCode()) * 397) ^ Fourth.GetHashCode();
    }
}

internal sealed class ObjectCaster
{
    /// <summary>
    /// Looks up the IEventLogger component on the provider; a null result passes through the cast
    /// as null, while a component of another type makes the cast throw InvalidCastException.
    /// </summary>
    public static IEventLogger CastTo(ServiceProvider provider)
    {
        return (IEventLogger)provider.GetComponent(typeof(IEventLogger));
    }
}

internal sealed class ExportJob : DocumentObject
{
    private byte[] fontData;
    internal FontWrapper source;
    private TextFont textFont;
    private CmapFormat4Table cmapTable;

    /// <summary>
    /// textFont must be set before the lookup set is taken from it, and cmapTable is built from
    /// both, so these three lines keep their order.
    /// </summary>
    public ExportJob(PdfDocumentWriter writer, string name, byte[] data, CallbackRegistry callbacks, ConfigTable config, FontWrapper font) : base(writer, name, callbacks, config)
    {
        fontData = data;
        source = font;
        textFont = FontSubsetter3.EnsureFontMetrics(font);
        LookupSet lookup = textFont.GetFont().fvap();
        cmapTable = FontSubsetter3.GetFontFile(textFont, lookup);
    }

    /// <summary>
    /// Writes the top-level section, whose list entry and final entry are references to the
    /// descendant section and the summary stream by their suffixed names; OnWritten then writes
    /// those sections after this one is closed.
    /// </summary>
    protected internal override void ResetState()
    {
        SectionWriter5 section = Context.__n6abeb56fcec36c9c1ec634ec(GetName2());
        section.Write(StringDecoder2.GetString(1580725613), Context.CreateName(StringDecoder2.GetString(1580727635)));
        section.Write(StringDecoder2.GetString(1580230355), Context.CreateName(GetTypeName()));
        section.Write(StringDecoder2.GetString(1580230312), Context.CreateName(GetName()));
        section.Write(StringDecoder2.GetString(1580571784), Context.CreateName(StringDecoder2.GetString(1580229075)));
        section.WriteList(StringDecoder2.GetString(1580229090), new object[1] { Context.GetOrAddEntry(GetName2() + StringDecoder2.GetString(1580229000)) });
        section.Write(StringDecoder2.GetString(1580228946), Context.GetOrAddEntry(GetName2() + StringDecoder2.GetString(1580228946)));
        Context.Close3(section);
        OnWritten();
    }

    protected internal override void __n7898b5b19bfb2687bdad0898(SectionWriter5 section)
    {
    }

    /// <summary>
    /// Order of output: descendant section, font descriptor, then the summary stream that
    /// ResetState already referenced by name.
    /// </summary>
    protected internal override void OnWritten()
    {
        WriteDescendantFont();
        FontResourceWriter.WriteFontDescriptor(Context, GetName2(), textFont, GetName(), GetBounds());
        WriteSummary(Context, GetName2(), cmapTable);
    }

    /// <summary>
    /// Writes the descendant section under GetName2 plus the same suffix that ResetState listed. It
    /// holds 1000 as the default width and a width array from BuildPreview(1000); these two values
    /// must stay equal, because BuildPreview leaves out every entry that matches its argument. A
    /// nested sub-stream is written and closed before the outer section is closed.
    /// </summary>
    private void WriteDescendantFont()
    {
        SectionWriter5 section = Context.__n6abeb56fcec36c9c1ec634ec(GetName2() + StringDecoder2.GetString(1580229000));
        section.Write(StringDecoder2.GetString(1580725613), Context.CreateName(StringDecoder2.GetString(1580727635)));
        section.Write(StringDecoder2.GetString(1580230355), Context.CreateName(StringDecoder2.GetString(1580229009)));
        section.Write(StringDecoder2.GetString(1580230312), Context.CreateName(GetName()));
        section.Write(StringDecoder2.GetString(1580229026), Context.CreateName(StringDecoder2.GetString(1580293211)));
        section.Write(StringDecoder2.GetString(1580228935), Context.GetOrAddEntry(GetName2() + StringDecoder2.GetString(1580228935)));
        section.Write(StringDecoder2.GetString(1580228684), 1000);
        section.WriteKeyValue(StringDecoder2.GetString(1580565906), BuildPreview(1000));
        section.Write(StringDecoder2.GetString(1580228679));
        SectionWriter5 subSection = Context.CreateSubStream(section);
        subSection.Write(StringDecoder2.GetString(1580228691), StringDecoder2.GetString(1580293211));
        subSection.Write(StringDecoder2.GetString(1580228704), StringDecoder2.GetString(1580293240));
        subSection.Write(StringDecoder2.GetString(1580228721), 0);
        Context.Close3(subSection);
        Context.Close3(section);
    }

    /// <summary>
    /// Builds a bracketed width list from the source font tables, dividing each width by
    /// source.Size() and truncating to int. Entries whose raw width equals defaultWidth are
    /// skipped. For example, with widths 500 and 1000 for two codes, defaultWidth 1000 and a size
    /// of 2, only the first code is appended, followed by 250 in brackets.
    /// </summary>
    internal string BuildPreview(int defaultWidth)
    {
        IntKeySortedList widths = FontSubsetter3.BuildWidthMap(source.Tables());
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append('[');
        float num = 1f;
        num = source.Size();
        for (int i = 0; i < widths.Count(); i++)
        {
            int code = widths.GetKeyAt(i);
            int width = (int)widths.GetValueAt(i);
            if (width != defaultWidth)
            {
                stringBuilder.Append(ValueConverter5.FormatInteger(code));
                stringBuilder.Append('[');
                stringBuilder.Append(ValueConverter5.FormatInteger((int)((float)width / num)));
                stringBuilder.Append(']');
            }
        }

        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    internal static void WriteSummary(PdfDocumentWriter writer, string name, CmapFormat4Table cmap)
    {
        // The stream name matches the reference written in ResetState, so this is the entry that
        // the top-level section points to. The code-range block is placed between fixed header and
        // trailer lines.
        PdfContentWriter stream = writer.__nca85de61dbd5f0b7cc04b3a5(name + StringDecoder2.GetString(1580228946), new string[] { StringDecoder2.GetString(1580205282), StringDecoder2.GetString(1580205302) });
        stream.WriteLine(StringDecoder2.GetString(1580668040));
        stream.WriteLine(StringDecoder2.GetString(1580668093));
        stream.WriteLine(StringDecoder2.GetString(1580668745));
        stream.WriteLine(StringDecoder2.GetString(1580668761));
        stream.WriteLine(StringDecoder2.GetString(1580668772));
        stream.WriteLine(StringDecoder2.GetString(1580668681));
        stream.WriteLine(StringDecoder2.GetString(1580668695));
        stream.WriteLine(StringDecoder2.GetString(1580668707));
        stream.WriteLine(StringDecoder2.GetString(1580293659));
        stream.WriteLine(StringDecoder2.GetString(1580293683));
        stream.WriteLine(StringDecoder2.GetString(1580668900));
        stream.WriteLine(StringDecoder2.GetString(1580668808));
        stream.WriteLine(StringDecoder2.GetString(1580668821));
        WriteCodeRanges(stream, cmap);
        stream.WriteLine(StringDecoder2.GetString(1580668479));
        stream.WriteLine(StringDecoder2.GetString(1580668621));
        stream.WriteLine(StringDecoder2.GetString(1580668665));
        stream.WriteLine(StringDecoder2.GetString(1580668665));
        writer.Close3(stream);
    }

    /// <summary>
    /// The first line states how many pairs follow, taken from the same map that the loop walks, so
    /// the count always equals the number of pair lines written.
    /// </summary>
    private static void WriteCodeRanges(PdfContentWriter stream, CmapFormat4Table cmap)
    {
        IntKeySortedList codes = FontSubsetter3.BuildCodeMap(cmap, false);
        stream.WriteLine(string.Format(StringDecoder2.GetString(1580293849), ValueConverter5.FormatInteger(codes.Count())));
        for (int i = 0; i < codes.Count(); i++)
        {
            int code = codes.GetKeyAt(i);
            int glyph = (int)codes.GetValueAt(i);
            stream.WriteLine(string.Format(StringDecoder2.GetString(1580668444), ValueConverter5.FormatIntSigned(code), ValueConverter5.FormatIntSigned(glyph)));
        }

        stream.WriteLine(StringDecoder2.GetString(1580668463));
    }

    protected internal override void LoadFormat(IStringFormatter2 formatter)
    {
    }

    /// <summary>
    /// Runs the base end step first, then writes the embedded font bytes as a separate stream.
    /// </summary>
    protected internal override void EndRender()
    {
        base.EndRender();
        WriteFontFile();
    }

    /// <summary>
    /// The bytes written are those returned by ReadFontBytes for textFont and the stored data. The
    /// length entry is named before the stream is written and is given its value only after the
    /// stream is closed, once src.Length is known.
    /// </summary>
    private void WriteFontFile()
    {
        byte[] src = fontData;
        src = FontSubsetter3.ReadFontBytes(textFont, fontData);
        PdfContentWriter stream = Context.__nca85de61dbd5f0b7cc04b3a5(GetName2() + StringDecoder2.GetString(1580228911), new string[] { StringDecoder2.GetString(1580205282), StringDecoder2.GetString(1580205302) });
        stream.Write(StringDecoder2.GetString(1580229068), Context.GetOrAddEntry(stream.GetStreamName() + StringDecoder2.GetString(1580229058)));
        stream.WriteBytes(src);
        Context.Close3(stream);
        Context.WriteIntOperator(stream.GetStreamName() + StringDecoder2.GetString(1580229058), src.Length);
    }

    protected internal override void DrawGlyph(string text, System.Drawing.Drawing2D.GraphicsPath path, CodeRange range)
    {
    }

    /// <summary>
    /// Written as the type value in ResetState.
    /// </summary>
    protected internal override string GetTypeName()
    {
        return StringDecoder2.GetString(1580228608);
    }
}

[Serializable]
internal sealed class ExportJobDescriptor : DescriptorBase3
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1581230229);
    }
}

/// <summary>
/// Writes path commands as text lines of formatted coordinates followed by an operator, then passes
/// each call to the base so its path state stays in step.
/// </summary>
internal sealed class PathCommandWriter : PathBuilderBase
{
    private StreamTextWriter writer;
    private bool integerOutput;
    private string moveOperator;
    private string lineOperator;
    private string curveOperator;
    private string closeOperator;

    public PathCommandWriter(StreamTextWriter writer, bool alternateOperators, bool integerOutput)
    {
        this.writer = writer;
        this.integerOutput = integerOutput;
        // Picks one of two operator sets once, at construction; every later command uses the
        // chosen set.
        if (alternateOperators)
        {
            moveOperator = StringDecoder2.GetString(1580711584);
            lineOperator = StringDecoder2.GetString(1580665441);
            curveOperator = StringDecoder2.GetString(1580665465);
            closeOperator = StringDecoder2.GetString(1580719636);
        }
        else
        {
            moveOperator = StringDecoder2.GetString(1580665457);
            lineOperator = StringDecoder2.GetString(1580665348);
            curveOperator = StringDecoder2.GetString(1580665371);
            closeOperator = StringDecoder2.GetString(1580665385);
        }
    }

    /// <summary>
    /// Numbers are formatted with one fixed culture rather than the current thread culture, so
    /// output does not change with machine settings.
    /// </summary>
    private static readonly System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
    private static readonly double epsilon = System.Math.Pow(10.0, -14.0);
    public override void MoveTo(double x, double y)
    {
        writer.WriteLine(FormatNumber(x) + StringDecoder2.GetString(1580706615) + FormatNumber(y) + StringDecoder2.GetString(1580706615) + moveOperator);
        base.MoveTo(x, y);
    }

    public override void LineTo(double x, double y)
    {
        writer.WriteLine(FormatNumber(x) + StringDecoder2.GetString(1580706615) + FormatNumber(y) + StringDecoder2.GetString(1580706615) + lineOperator);
        base.LineTo(x, y);
    }

    public override void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        // The last coordinate is followed by a different StringDecoder2 string than the separator
        // used between the other coordinates, before the curve operator.
        writer.WriteLine(FormatNumber(x1) + StringDecoder2.GetString(1580706615) + FormatNumber(y1) + StringDecoder2.GetString(1580706615) + FormatNumber(x2) + StringDecoder2.GetString(1580706615) + FormatNumber(y2) + StringDecoder2.GetString(1580706615) + FormatNumber(x3) + StringDecoder2.GetString(1580706615) + FormatNumber(y3) + StringDecoder2.GetString(1580665401) + curveOperator);
        base.CubicTo(x1, y1, x2, y2, x3, y3);
    }

    public override void __n503909506a0734acbabc1e86()
    {
        writer.WriteLine(closeOperator);
        base.__n503909506a0734acbabc1e86();
    }

    /// <summary>
    /// In integer mode the cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    protected string FormatNumber(double value)
    {
        string result;
        if (integerOutput)
        {
            result = System.Convert.ToString((int)value);
        }
        else
        {
            // Nonzero values below 1e-14 in magnitude become 0, so they print as zero rather than
            // as tiny decimals.
            if (System.Math.Abs(value) > 0.0 && System.Math.Abs(value) < epsilon)
            {
                value = 0.0;
            }

            string text = System.Convert.ToString(value, numberFormat);
            // Exponent form, as for 1E-06, is rewritten with plain decimals before the cut.
            if (text.IndexOf('E') >= 0)
            {
                text = value.ToString("0.##############", numberFormat);
            }
            // When the separator string is found, the text is cut to end 7 characters after it,
            // counting the separator itself. If it is not found, the whole text is kept.
            int length = text.LastIndexOf(StringDecoder2.GetString(1580704052));
            // For example, a separator found at index 2 of an 11-character text gives Min(9, 11)
            // and keeps 9 characters, while at index 2 of a 5-character text the whole text is
            // kept.
            length = length < 0 ? text.Length : System.Math.Min(length + 7, text.Length);
            result = text.Substring(0, length);
        }

        return result;
    }
}

/// <summary>
/// Exposes four field and counter pairs as eight named property entries and has no child nodes.
/// </summary>
internal sealed class FormFieldSet : IGlyphTables
{
    private IntegerValue7 firstField;
    private CounterHolder firstCounter;
    private IntegerValue7 secondField;
    private CounterHolder secondCounter;
    private IntegerValue7 thirdField;
    private CounterHolder thirdCounter;
    private IntegerValue7 fourthField;
    private CounterHolder fourthCounter;

    internal IntegerValue7 GetFirstField()
    {
        return firstField;
    }

    internal void SetFirstField(IntegerValue7 value)
    {
        firstField = value;
    }

    /// <summary>
    /// Entries alternate field, counter, in first-to-fourth order. Unset fields give null entries,
    /// and each field is cast to INameProvider, which throws if its runtime type does not implement
    /// that interface.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580725851), (INameProvider)firstField));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718101), (INameProvider)firstCounter));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719903), (INameProvider)secondField));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718117), (INameProvider)secondCounter));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718132), (INameProvider)thirdField));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718282), (INameProvider)thirdCounter));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718295), (INameProvider)fourthField));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718311), (INameProvider)fourthCounter));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}

internal sealed partial class ControlSetup : IGlyphTables
{
    private ChildContainer4 children;
    private DocumentStyle style;
    private DocumentOptions4 options;
    private DocumentOptions2 panel;
    private FrameSettings grid;
    private ControlSetup.OperatorKind operatorKind = ControlSetup.OperatorKind.Default;

    internal DocumentOptions2 GetPanel()
    {
        return panel;
    }

    internal void SetPanel(DocumentOptions2 value)
    {
        panel = value;
    }

    internal FrameSettings GetGrid()
    {
        return grid;
    }

    internal void SetGrid(FrameSettings value)
    {
        grid = value;
    }

    /// <summary>
    /// Gives a single entry, the operator name for operatorKind, which stays OperatorKind.Default
    /// unless it is changed elsewhere.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] result = new PropertyEntry2[1]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580698809), OperatorNames.ToOperatorName(operatorKind))
        };
        return result;
    }

    /// <summary>
    /// Lists five child nodes in a fixed order; a null field passes the IGlyphTables cast and
    /// yields a node with a null value.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        System.Collections.Generic.List<ConfigNode2> list = new System.Collections.Generic.List<ConfigNode2>();
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672459), (IGlyphTables)children));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672477), (IGlyphTables)style));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580663146), (IGlyphTables)options));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580663166), (IGlyphTables)panel));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580663155), (IGlyphTables)grid));
        return list.ToArray();
    }
}

/// <summary>
/// Has no property entries, only four external references as child nodes.
/// </summary>
internal sealed class EmptyControlSetup : IGlyphTables
{
    private ExternalReference firstReference;
    private ExternalReference secondReference;
    private ExternalReference thirdReference;
    private ExternalReference fourthReference;

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        // The second and fourth node names use the same StringDecoder2 ids as FormFieldSet's first
        // and second field entries.
        System.Collections.Generic.List<ConfigNode2> list = new System.Collections.Generic.List<ConfigNode2>();
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580697898), (IGlyphTables)firstReference));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580725851), (IGlyphTables)secondReference));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719880), (IGlyphTables)thirdReference));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719903), (IGlyphTables)fourthReference));
        return list.ToArray();
    }
}
