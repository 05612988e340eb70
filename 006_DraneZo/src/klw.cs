/*
 * Gathers several small internal helpers that share no state. TextBlockBuilder groups positioned
 * text segments into line windows, records where words and spaces sit in each window, and then
 * drops duplicate words and empty positions. ActionDispatcher sends four accepted keys to provider
 * slots on the context's text settings. ScaleOptions and AxisOptions are filled from an XML node,
 * children first and attributes second. BinaryRecord2 reads and writes a fixed 28-byte layout with
 * a packed flags byte, MemberInvoker binds and calls string members by name, and ContentBlock
 * stores the text its ASCII sink produces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Builds ValueWindow blocks from text segments. Layout must run first, because Blocks returns null
/// until then.
/// </summary>
internal sealed class TextBlockBuilder
{
    /// <summary>
    /// Set by Layout and ordered from the largest window key to the smallest.
    /// </summary>
    private ValueWindow[] blocks;

    /// <summary>
    /// Returns the array held by this instance rather than a copy, so changes made by a caller show
    /// up in later calls.
    /// </summary>
    internal ValueWindow[] Blocks()
    {
        return blocks;
    }

    /// <summary>
    /// Walks the lines in ascending Y order and opens, reuses or widens a window for each segment.
    /// It then adds one position entry per character: each space gets its own entry at its x, and
    /// each run of non-space characters gets a single word entry at the x of its first character.
    /// </summary>
    public void Layout(List<TextSegment3> segments)
    {
        ValueWindow current;
        double lineTop;
        TextMeasurer6 word;
        SortedList<double, ValueWindow> windows;
        int charIndex;
        bool inWord;
        int i, j;
        double lineBottom;
        int l;
        char ch;
        double x;
        // Segments land on the same line only when the Y offset of their first character matches
        // exactly, so a difference of 0.001 gives two separate lines.
        SortedList<double, List<TextSegment3>> lines = GroupByLine(segments);
        current = null;
        windows = new SortedList<double, ValueWindow>();
        inWord = false;
        word = new TextMeasurer6();
        double lineMiddle;
        string text;
        ValueWindow window;
        for (j = 0; j < lines.Count; j++)
        {
            lineTop = lines.Keys[j];
            foreach (TextSegment3 segment in lines[lineTop])
            {
                double height = segment.TransformHeight(segment.GetGraphicsState().GetFontSize());
                // Applies only once a window exists. A segment that is empty after trimming spaces
                // and then underscores is capped at the window's range. For example "  __" becomes
                // "" and is capped, while "_ _" leaves " " and is not.
                if (current != null)
                {
                    if (segment.GetCharacters().ToText().Trim(' ').Trim('_').Length == 0)
                    {
                        height = Math.Min(height, current.GetRange());
                    }
                }
                lineBottom = lineTop + height;
                lineMiddle = lineTop + (lineBottom - lineTop) / 2d;
                // Starts a new window when none exists, or when the line's top is past the
                // midpoint and its middle is past high. It also starts one when the middle lies
                // more than one window height past high and the top is past low. For example, with
                // low 100 and high 110, a line with top 118 and middle 123 passes the second test,
                // since 123 > 110 + 10.
                if (current == null || (lineTop > current.GetMidpoint() && lineMiddle > current.GetHigh() || lineMiddle > current.GetHigh() + (current.GetHigh() - current.GetLow()) && lineTop > current.GetLow()))
                {
                    bool created;
                    // Adds spacer windows across a large vertical gap. The range != 0 test stops
                    // this from firing for zero-height windows.
                    if (current != null && current.GetRange() != 0d && lineTop > current.GetHigh() + current.GetRange())
                    {
                        // With range 10 and high 110, a top of 150 lies past 140, so spacer keys
                        // 146.67 and 143.33 are added. A top of 125 lies past 120 but not past
                        // 140, so a single spacer key of 120 is added. Spacers take the line's top
                        // and differ from it only in their key.
                        if (lineTop > current.GetHigh() + current.GetRange() * 3d)
                        {
                            GetOrAddWindow(lineTop, windows, lineTop - current.GetRange() / 3d, out created);
                            GetOrAddWindow(lineTop, windows, lineTop - current.GetRange() / 3d * 2d, out created);
                        }
                        else
                        {
                            GetOrAddWindow(lineTop, windows, lineTop - current.GetRange() / 2d, out created);
                        }
                    }
                    // A window already stored under this key is reused, and its high stays as it
                    // was. Only a freshly created window takes this line's bottom as its high.
                    current = GetOrAddWindow(lineTop, windows, lineTop, out created);
                    if (created)
                    {
                        current.SetHigh(lineBottom);
                    }
                    // Clearing the word stops characters in the new window from extending a word
                    // that was started in the previous one.
                    word = null;
                    inWord = false;
                }
                else if (lineBottom < current.GetHigh())
                {
                    current.SetHigh(lineBottom);
                }
                text = segment.GetCharacters().ToText();
                // charIndex advances once per character, so it always equals l. The x positions
                // are rounded to two decimals before they are used as keys.
                charIndex = 0;
                for (l = 0; l < text.Length; l++)
                {
                    ch = text[l];
                    x = Math.Round(segment.GetOffsetX(charIndex), 2);
                    if (inWord)
                    {
                        // A space ends the current word and gets its own position entry at the
                        // space's x.
                        if (ch == ' ')
                        {
                            inWord = false;
                            word = null;
                            current.GetPoints().AddItem(x, new ColorSpaceInstance(segment, charIndex));
                        }
                        else
                        {
                            // Each further character moves the word's offset to the latest
                            // character index and appends that character.
                            word.SetOffset(charIndex);
                            word.AppendChar(ch);
                        }
                    }
                    else if (ch != ' ')
                    {
                        inWord = true;
                        // Creates the word entry at the x of its first character, so the whole
                        // word is keyed by where it starts.
                        if (word == null)
                        {
                            word = new TextMeasurer6();
                            word.SetFontSize(charIndex);
                            word.SetOffset(charIndex);
                            current.GetPoints().AddItem(x, word);
                            word.AppendChar(ch);
                        }
                        // Registers the x and segment with the word's font at the start of each
                        // word.
                        word.GetFont().Register(x, segment);
                    }
                    else
                    {
                        current.GetPoints().AddItem(x, new ColorSpaceInstance(segment, charIndex));
                    }
                    charIndex++;
                }
                // Words never carry across segments: the end of a segment always closes the word.
                if (inWord)
                {
                    inWord = false;
                    word = null;
                }
            }
        }
        // Duplicate removal has to run first, because it can leave position lists empty, and the
        // second pass then deletes those positions.
        RemoveDuplicateWords(windows);
        RemoveEmptyPositions(windows);
        blocks = new ValueWindow[windows.Count];
        // Copies the windows in reverse, so blocks[0] is the window with the largest key.
        for (i = windows.Count - 1; i >= 0; i--)
        {
            window = windows.Values[i];
            blocks[windows.Count - 1 - i] = window;
        }
    }

    /// <summary>
    /// Within each window, compares every entry against every entry at all positions. Another entry
    /// counts as a duplicate when its width is within 1 unit of this one, also within a fifth of a
    /// width measured on its font's first segment, and its text is equal by ordinal comparison. An
    /// entry that is already marked is never used as the outer entry. The earliest copy in position
    /// order therefore survives and later copies are removed.
    /// </summary>
    private static void RemoveDuplicateWords(SortedList<double, ValueWindow> windows)
    {
        {
            TextMeasurer6 other, word;
            for (int w = 0; w < windows.Count; w++)
            {
                ValueWindow window = windows.Values[w];
                DefaultValueDictionary<TextMeasurer6, NodeList> duplicates = new DefaultValueDictionary<TextMeasurer6, NodeList>();
                for (int g = 0; g < window.GetPoints().Count; g++)
                {
                    int h, i, j;
                    NodeList candidates;
                    NodeList items = window.GetPoints().GetValueAt(g);
                    for (h = 0; h < items.Count; h++)
                    {
                        word = items[h];
                        if (!duplicates.ContainsKey(word))
                        {
                            for (i = 0; i < window.GetPoints().Count; i++)
                            {
                                candidates = window.GetPoints().GetValueAt(i);
                                for (j = 0; j < candidates.Count; j++)
                                {
                                    other = candidates[j];
                                    if (!ReferenceEquals(other, word) && PdfUtility.AreEqualWithinTolerance(other.GetWidth(), word.GetWidth(), 1d) && PdfUtility.AreEqualWithinTolerance(other.GetWidth(), word.GetWidth(), other.GetFont().GetFirstSegment().MeasureWidth(0, 0, false) / 5d) && string.CompareOrdinal(other.GetText(), word.GetText()) == 0)
                                    {
                                        duplicates[other] = candidates;
                                    }
                                }
                            }
                        }
                    }
                }
                // Removal waits until the scan has finished, so no list is changed while it is
                // still being walked.
                foreach (TextMeasurer6 duplicate in duplicates.Keys)
                {
                    duplicates[duplicate].Remove(duplicate);
                }
            }
        }
    }

    /// <summary>
    /// Deletes positions whose lists ended up empty. The keys are collected first and removed
    /// afterwards, so the points collection is not changed while it is being enumerated.
    /// </summary>
    private static void RemoveEmptyPositions(SortedList<double, ValueWindow> windows)
    {
        for (int b = 0; b < windows.Count; b++)
        {
            ValueWindow window = windows.Values[b];
            DefaultValueDictionary<double, ValueWindow> empty = new DefaultValueDictionary<double, ValueWindow>();
            foreach (KeyValuePair<double, NodeList> entry in window.GetPoints())
            {
                if (entry.Value.Count == 0)
                {
                    empty.Add(entry.Key, window);
                }
            }
            foreach (double position in empty.Keys)
            {
                window.GetPoints().Remove(position);
            }
        }
    }

    /// <summary>
    /// Looks the window up by key. The top passed to a new window can differ from its key, as it
    /// does for spacers. The created flag tells Layout whether it still has to set high.
    /// </summary>
    private ValueWindow GetOrAddWindow(double top, SortedList<double, ValueWindow> windows, double key, out bool created)
    {
        if (!windows.TryGetValue(key, out ValueWindow window))
        {
            window = null;
        }
        if (window != null)
        {
            created = false;
        }
        else
        {
            window = new ValueWindow(top);
            windows.Add(key, window);
            created = true;
        }
        return window;
    }

    /// <summary>
    /// Groups segments by the exact Y of their first character. Segments keep their input order
    /// within each line.
    /// </summary>
    private SortedList<double, List<TextSegment3>> GroupByLine(List<TextSegment3> segments)
    {
        SortedList<double, List<TextSegment3>> lines = new SortedList<double, List<TextSegment3>>();
        foreach (TextSegment3 segment in segments)
        {
            double y = segment.GetOffsetY(0);
            if (!lines.ContainsKey(y))
            {
                lines.Add(y, new List<TextSegment3>());
            }
            lines[y].Add(segment);
        }
        return lines;
    }
}

/// <summary>
/// Maps four accepted keys to the four provider slots on the context's text settings. The value can
/// be a named numbering formatter or a label taken from a parsed layout.
/// </summary>
internal sealed class ActionDispatcher : IKeyValueStore2
{
    private Context5 context;

    public ActionDispatcher(Context5 context)
    {
        this.context = context;
        // formatters is static, so every instance shares it, and each construction writes the same
        // five entries again.
        formatters[StringDecoder2.GetString(1579452341)] = NumberingFormatter2.Decimal;
        formatters[StringDecoder2.GetString(1579451979)] = NumberingFormatter2.LowerLetter;
        formatters[StringDecoder2.GetString(1579451999)] = NumberingFormatter2.UpperLetter;
        formatters[StringDecoder2.GetString(1579451987)] = NumberingFormatter2.LowerNumber;
        formatters[StringDecoder2.GetString(1579452006)] = NumberingFormatter2.UpperNumber;
    }

    /// <summary>
    /// The same four keys that ApplyFormatter routes. ContainsKey checks against this list.
    /// </summary>
    private static readonly string[] supportedKeys = { StringDecoder2.GetString(1579452021), StringDecoder2.GetString(1579451911), StringDecoder2.GetString(1579451920), StringDecoder2.GetString(1579451964) };

    private static readonly Dictionary<string, IStringFormatter> formatters = new Dictionary<string, IStringFormatter>();

    /// <summary>
    /// A string is read as a control word by RtfParser and looked up by name. A ParseResult is
    /// searched for its first BoxLayout, itself or a child, which is then wrapped. Any other value,
    /// null included, throws ArgumentException with the value's text.
    /// </summary>
    public void SetValue(string key, object value)
    {
        if (value is string text)
        {
            IStringFormatter formatter = FindFormatter(RtfParser.ReadControlWord(text));
            ApplyFormatter(key, formatter);
            return;
        }
        if (!(value is ParseResult result))
        {
            throw new ArgumentException(StringDecoder2.GetString(1579452105) + ((value != null) ? value.ToString() : null));
        }
        IStringFormatter wrapped = new WrappedValue((BoxLayout)LayoutUtils.FindFirstOfType(LayoutUtils.GetChildrenOrSelf(result), typeof(BoxLayout)));
        ApplyFormatter(key, wrapped);
    }

    /// <summary>
    /// A linear scan using ordinal, case-sensitive string equality.
    /// </summary>
    public bool ContainsKey(string key)
    {
        foreach (string supported in supportedKeys)
        {
            if (supported.Equals(key))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A linear scan over the five registered names. An unknown name throws ArgumentException, and
    /// no default is ever returned.
    /// </summary>
    private static IStringFormatter FindFormatter(string name)
    {
        foreach (KeyValuePair<string, IStringFormatter> entry in formatters)
        {
            if (name.Equals(entry.Key))
            {
                return entry.Value;
            }
        }
        throw new ArgumentException(StringDecoder2.GetString(1579452157) + name);
    }

    /// <summary>
    /// Each accepted key sets exactly one provider slot. An unaccepted key throws after nothing has
    /// been set.
    /// </summary>
    private void ApplyFormatter(string key, IStringFormatter formatter)
    {
        IEventDispatcher dispatcher = context.textSettings;
        if (key == StringDecoder2.GetString(1579452021))
        {
            dispatcher.SetFirstProvider(formatter);
            return;
        }
        if (key == StringDecoder2.GetString(1579451911))
        {
            dispatcher.SetSecondProvider(formatter);
            return;
        }
        if (key == StringDecoder2.GetString(1579451920))
        {
            dispatcher.SetThirdProvider(formatter);
            return;
        }
        if (key == StringDecoder2.GetString(1579451964))
        {
            dispatcher.SetFourthProvider(formatter);
            return;
        }
        throw new ArgumentException(StringDecoder2.GetString(1579452073) + key);
    }

    /// <summary>
    /// Ignores the value it is given and always returns the wrapped layout's label. GetFormatInfo
    /// always throws InvalidOperationException.
    /// </summary>
    private sealed class WrappedValue : IStringFormatter
    {
        private readonly BoxLayout label;

        public WrappedValue(BoxLayout label)
        {
            this.label = label;
        }

        public string Format(object value)
        {
            return label.GetLabel();
        }

        public OperandKind3 GetFormatInfo()
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579452405));
        }
    }
}

/// <summary>
/// A mutable page-state holder. Every number starts at zero, both quads start at zero, and all four
/// flags start false.
/// </summary>
internal sealed class PageState
{
    public FlagSet7 Flags;
    public int Index;
    public Quad Padding;
    public Quad Margins;
    public int Column;
    public int Level;
    public int Depth;
    public int Rank;

    public PageState()
    {
        Flags = new FlagSet7(false, false, false, false);
        Padding = new Quad(0, 0, 0, 0);
        Margins = new Quad(0, 0, 0, 0);
        Index = 0;
        Column = 0;
        Level = 0;
        Depth = 0;
        Rank = 0;
    }
}

/// <summary>
/// Plain casts between the two enums by their underlying number. No range check is made, so any
/// value passes through both ways.
/// </summary>
internal static class InterpolationModeExtensions
{
    internal static InterpolationMode ToInterpolationMode(this InterpolationKind kind)
    {
        InterpolationMode mode = (InterpolationMode)kind;
        return mode;
    }

    internal static InterpolationKind ToPps(this InterpolationMode mode)
    {
        InterpolationKind kind = (InterpolationKind)mode;
        return kind;
    }
}

/// <summary>
/// Draws each cubic segment as a four-point polygon made of its start point, both control points
/// and its end point. The context must be a BezierPath, and all four arrays need at least as many
/// entries as the start points.
/// </summary>
internal sealed class ShapeRenderer : GuardedOperation
{
    protected override void Execute()
    {
        BezierPath path = GetContext() as BezierPath;
        for (int i = 0; i < path.GetStartPoints().Length; i++)
        {
            GraphicsPath2 shape = ShapeGeometry.CreatePolygon(new PointF[] { path.GetStartPoints()[i], path.GetFirstControls()[i], path.GetSecondControls()[i], path.GetEndPoints()[i] });
            // Every shape gets the current fill paint. FillStroke also adds a solid stroke brush
            // in the current stroke color.
            if (path.GetKind() == PathKind.FillStroke)
            {
                shape.SetFillPaint(GetState().GetFillPaint());
                shape.SetStrokePaint(new SolidFillBrush(GetState().GetStrokeColor()));
            }
            else
            {
                shape.SetFillPaint(GetState().GetFillPaint());
            }
            GetState().DrawPath(shape);
        }
    }
}

/// <summary>
/// A fixed binary record: Int32 length, version byte, flags byte, 9 payload bytes, checksum byte,
/// Int32 offset, 4 reserved bytes and 4 extra bytes, 28 bytes in all.
/// </summary>
internal sealed class BinaryRecord2 : BinaryRecord10
{
    private int length;
    private byte version;
    private byte flags2;
    private bool isHidden;
    private bool isLocked;
    private bool isVisible;
    private bool isSelected;
    private bool isReadOnly;
    private byte[] payload;
    private byte checksum;
    private int offset;
    private byte extra1;
    private byte extra2;
    private byte extra3;
    private byte extra4;

    public int GetLength()
    {
        return length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }
    public void SetIsHidden(bool value)
    {
        isHidden = value;
    }
    public bool GetIsLocked()
    {
        return isLocked;
    }
    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }
    public bool GetIsVisible()
    {
        return isVisible;
    }
    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }
    public bool GetIsSelected()
    {
        return isSelected;
    }

    public void SetIsSelected(bool value)
    {
        isSelected = value;
    }
    public bool GetIsReadOnly()
    {
        return isReadOnly;
    }

    public void SetIsReadOnly(bool value)
    {
        isReadOnly = value;
    }
    public int GetOffset()
    {
        return offset;
    }
    public void SetOffset(int value)
    {
        offset = value;
    }

    public byte GetExtra3()
    {
        return extra3;
    }
    public void SetExtra3(byte value)
    {
        extra3 = value;
    }

    public byte GetExtra4()
    {
        return extra4;
    }
    public void SetExtra4(byte value)
    {
        extra4 = value;
    }
    public byte[] GetPayload()
    {
        return payload;
    }

    public void SetPayload(byte[] value)
    {
        payload = value;
    }
    /// <summary>
    /// Reads and writes the same field as GetLength and SetLength.
    /// </summary>
    public int GetLengthValue()
    {
        return length;
    }
    public void SetLengthValue(int value)
    {
        length = value;
    }
    public byte GetVersion()
    {
        return version;
    }
    public void SetVersion(byte value)
    {
        version = value;
    }
    public byte GetFlags2()
    {
        return flags2;
    }
    public void SetFlags2(byte value)
    {
        flags2 = value;
    }
    public byte GetChecksum()
    {
        return checksum;
    }
    public void SetChecksum(byte value)
    {
        checksum = value;
    }

    public byte GetExtra1()
    {
        return extra1;
    }
    public void SetExtra1(byte value)
    {
        extra1 = value;
    }
    public byte GetExtra2()
    {
        return extra2;
    }
    public void SetExtra2(byte value)
    {
        extra2 = value;
    }
    protected override void ReadContent(BinaryReader reader)
    {
        length = reader.ReadInt32();
        version = reader.ReadByte();
        // The low two bits go into flags2, and bits 2 to 6 become the five booleans. For example,
        // 0x4D gives flags2 = 1 with hidden, locked and read-only set. Bit 7 is dropped.
        int bits = reader.ReadByte();
        flags2 = (byte)(bits & 3);
        isHidden = (bits & 4) == 4;
        isLocked = (bits & 8) == 8;
        isVisible = (bits & 16) == 16;
        isSelected = (bits & 32) == 32;
        isReadOnly = (bits & 64) == 64;
        // Always reads exactly nine payload bytes.
        payload = new byte[9];
        for (int i = 0; i < payload.Length; i++)
        {
            payload[i] = reader.ReadByte();
        }
        checksum = reader.ReadByte();
        offset = reader.ReadInt32();
        // Reads the four reserved bytes and discards them. WriteContent writes zeros in their
        // place.
        reader.ReadInt32();
        extra1 = reader.ReadByte();
        extra2 = reader.ReadByte();
        extra3 = reader.ReadByte();
        extra4 = reader.ReadByte();
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(length);
        writer.Write(version);
        // flags2 is ORed in without a mask, so any bits above its low two also end up in the
        // packed byte.
        writer.Write((byte)(flags2 | (isHidden ? 4 : 0) | (isLocked ? 8 : 0) | (isVisible ? 16 : 0) | (isSelected ? 32 : 0) | (isReadOnly ? 64 : 0)));
        // Writes whatever length the payload has, while ReadContent always expects nine bytes.
        foreach (byte value in payload)
        {
            writer.Write(value);
        }
        writer.Write(checksum);
        writer.Write(offset);
        // The literal 0 is an int, so this writes four zero bytes for the reserved field.
        writer.Write(0);
        writer.Write(extra1);
        writer.Write(extra2);
        writer.Write(extra3);
        writer.Write(extra4);
    }
}

internal sealed class ScaleOptions
{
    private ParsedAttributes target;
    private double? tolerance;

    internal ParsedAttributes GetTarget()
    {
        return target;
    }

    internal void SetTarget(ParsedAttributes value)
    {
        target = value;
    }
    internal double? GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(double? value)
    {
        tolerance = value;
    }

    /// <summary>
    /// Reads the child elements first and the attributes second.
    /// </summary>
    internal static ScaleOptions FromXml(XmlNode node)
    {
        ScaleOptions options = new ScaleOptions();
        ReadChildren(node, options);
        ReadAttributes(node, options);
        return options;
    }

    /// <summary>
    /// Element names are compared case-insensitively. When several children match, the last one
    /// sets the target.
    /// </summary>
    private static void ReadChildren(XmlNode node, ScaleOptions options)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580723133), StringComparison.OrdinalIgnoreCase))
            {
                options.SetTarget(ParsedAttributes.Parse(child));
            }
        }
    }

    private static void ReadAttributes(XmlNode node, ScaleOptions options)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950262), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint on its own accepts "1.5" but rejects a sign, exponent,
                // thousands separator or surrounding whitespace. A failed parse leaves the
                // tolerance null.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double value))
                {
                    options.SetTolerance(value);
                }
            }
        }
    }
}

internal sealed class AxisOptions
{
    private AxisEntry[] entries;
    private ParsedAttributes source;
    private int? priority;

    internal AxisEntry[] GetEntries()
    {
        return entries;
    }

    internal void SetEntries(AxisEntry[] value)
    {
        entries = value;
    }
    internal ParsedAttributes GetSource()
    {
        return source;
    }

    internal void SetSource(ParsedAttributes value)
    {
        source = value;
    }

    internal int? GetPriority()
    {
        return priority;
    }
    internal void SetPriority(int? value)
    {
        priority = value;
    }

    internal static AxisOptions FromXml(XmlNode node)
    {
        AxisOptions options = new AxisOptions();
        ReadChildren(node, options);
        ReadAttributes(node, options);
        return options;
    }

    /// <summary>
    /// Matching entry elements are collected in document order. The entries are always set, to an
    /// empty array when nothing matches, and the last matching source element wins.
    /// </summary>
    private static void ReadChildren(XmlNode node, AxisOptions options)
    {
        var list = new List<AxisEntry>();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1581227311), StringComparison.OrdinalIgnoreCase))
            {
                list.Add(AxisEntry.FromXml(child));
                continue;
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950151), StringComparison.OrdinalIgnoreCase))
            {
                options.SetSource(ParsedAttributes.Parse(child));
            }
        }
        options.SetEntries(list.ToArray());
    }

    private static void ReadAttributes(XmlNode node, AxisOptions options)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231850), StringComparison.OrdinalIgnoreCase))
            {
                // Parsed with int.TryParse's default style and current culture. A failed parse
                // leaves the priority null.
                if (int.TryParse(attribute.Value, out int value))
                {
                    options.SetPriority(value);
                }
            }
        }
    }
}

internal sealed class MemberInvoker
{
    /// <summary>
    /// The ten member names BindMember recognises, in the same order it tests them.
    /// </summary>
    public static DynamicArray<string> SupportedMembers = new DynamicArray<string>(new string[]{
        StringDecoder2.GetString(1580726757),
        StringDecoder2.GetString(1580838838),
        StringDecoder2.GetString(1580838812),
        StringDecoder2.GetString(1580838910),
        StringDecoder2.GetString(1580838797),
        StringDecoder2.GetString(1580888378),
        StringDecoder2.GetString(1580888520),
        StringDecoder2.GetString(1580838715),
        StringDecoder2.GetString(1580838891),
        StringDecoder2.GetString(1580838875)
   });

    /// <summary>
    /// The first name returns the target's length at once. The other nine return a binding for
    /// later invocation. A null or unknown name throws when throwIfMissing is set and otherwise
    /// returns null.
    /// </summary>
    public static object BindMember(string target, string memberName, bool throwIfMissing)
    {
        if (memberName != null)
        {
            if (memberName == StringDecoder2.GetString(1580726757))
            {
                return target.Length;
            }
            if (memberName == StringDecoder2.GetString(1580838838)
                || memberName == StringDecoder2.GetString(1580838812)
                || memberName == StringDecoder2.GetString(1580838910)
                || memberName == StringDecoder2.GetString(1580838797)
                || memberName == StringDecoder2.GetString(1580888378)
                || memberName == StringDecoder2.GetString(1580888520)
                || memberName == StringDecoder2.GetString(1580838715)
                || memberName == StringDecoder2.GetString(1580838891)
                || memberName == StringDecoder2.GetString(1580838875))
            {
                return new TargetMethodBinding(target, memberName, 0);
            }
        }
        if (throwIfMissing)
        {
            throw (Exception)WrappedException.Unwrap(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579335295), memberName), StringDecoder2.GetString(1579335174)));
        }
        return null;
    }
    /// <summary>
    /// Puts the target first in the argument list before the static call by name. For example,
    /// target "ab" with arguments [1, 2] becomes ["ab", 1, 2], and null arguments become just
    /// ["ab"].
    /// </summary>
    public static object InvokeMember(string target, string memberName, object[] arguments)
    {
        object[] allArguments = null;
        if (arguments == null)
        {
            object[] single = new string[] { target };
            allArguments = single;
        }
        else
        {
            allArguments = new object[arguments.Length + 1];
            for (int i = 0; i < arguments.Length; i++)
            {
                allArguments[i + 1] = arguments[i];
            }
            allArguments[0] = target;
        }
        return StringOps.InvokeStatic(typeof(StringFunctions), memberName, allArguments);
    }
}

/// <summary>
/// Byte matcher with one end sequence, three start sequences and a single AsciiTextSink child.
/// </summary>
internal sealed class ContentBlock : ParentBase
{
    /// <summary>
    /// Null until ResetState or SetContentStore assigns it.
    /// </summary>
    private StateHolder2 contentStore;

    public ContentBlock(BufferState buffer, ParentBase parent) : base(buffer, parent)
    {
        endSequences = new[] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470627)) };
        startSequences = new[] {
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470723)),
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470760)),
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470774))
        };
        SetChildren(new ByteMatcher[] { new AsciiTextSink(buffer, this) });
    }

    public StateHolder2 GetContentStore()
    {
        return contentStore;
    }

    public void SetContentStore(StateHolder2 value)
    {
        contentStore = value;
    }

    /// <summary>
    /// A fresh store is made before the base reset, so each reset starts with no collected values.
    /// </summary>
    public override void ResetState()
    {
        contentStore = new StateHolder2();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        base.AdvanceIndex(index);
    }

    /// <summary>
    /// When the item is this block's sink, its text is added to the store with FormatFlags.None
    /// before base handling. Every other item goes straight to the base.
    /// </summary>
    public override void Accept(object item)
    {
        AsciiTextSink sink = item as AsciiTextSink;
        if (sink != null)
        {
            NamedValue5 value = new NamedValue5();
            value.SetValue(sink.GetText());
            value.SetContext(FormatFlags.None);
            GetContentStore().State().Add(value);
        }
        base.Accept(item);
    }
}

internal sealed class PdfExportHandler : DocumentEncryptor
{
    /// <summary>
    /// Returns true whatever the base Initialize returns.
    /// </summary>
    public override bool Initialize(XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction errorAction)
    {
        base.Initialize(writer, format, document, flag, errorAction);
        return true;
    }
}
