/// <summary>
/// Groups several helpers used by document and graphics code. They include a node type listing its
/// allowed child element names, a table-row model that writes its formatting and children into a
/// row container, and a two-entry name-to-code map. There is also an SVG color-matrix filter
/// element exposing its animated attributes, and a zlib decoder that parses the header and Adler-32
/// trailer around a block inflater. The rest are a text splitter into lowercase and non-lowercase
/// runs, a rectangle-distance element ordered by index, a shape group node and a 256-entry
/// interpolated curve lookup. The inflater has a required call order: InitializeStream first, then
/// Inflate repeatedly, with SetDictionary only after Inflate has returned 2.
/// </summary>
internal sealed class CharacterTable : ContainerNode2
{
    /// <summary>
    /// Returns a fresh empty instance, so callers can build a node of this kind through the base
    /// type.
    /// </summary>
    internal override ConfigNode CreateInstance() => new CharacterTable();
    internal static string ElementName() => StringDecoder2.GetString(1580919168);
    internal override string __nb54bbfe4de0a2a37b40b0702() => ElementName();
    /// <summary>
    /// Eleven allowed child names in fixed order; the list includes this type's own ElementName, so
    /// the element can contain nested copies of itself, and the name ImageElement6 reports for its
    /// element.
    /// </summary>
    internal override string[] GetChildNames() => new string[11]
    {
        StringDecoder2.GetString(1580226420),
        StringDecoder2.GetString(1580670740),
        StringDecoder2.GetString(1580460384),
        StringDecoder2.GetString(1580449328),
        StringDecoder2.GetString(1580916829),
        ElementName(),
        StringDecoder2.GetString(1580695505),
        ImageElement6.GetElementName(),
        StringDecoder2.GetString(1580340959),
        StringDecoder2.GetString(1580669769),
        StringDecoder2.GetString(1580375630)
    };
}
/// <summary>
/// One table row: table-level properties, row-level properties and child nodes, each of which must
/// be a MergeNodeBuilder when entries are built or the row is written.
/// </summary>
internal sealed class ParagraphCollection : IResources
{
    private TableProperties rowStyle;
    private TableRowProperties rowFormat;
    /// <summary>
    /// Starts as an empty list; SetChildren replaces the reference, so the caller's list is shared
    /// with this object rather than copied.
    /// </summary>
    private System.Collections.Generic.List<IResources> children = new System.Collections.Generic.List<IResources>();

    public TableProperties GetRowStyle()
    {
        return rowStyle;
    }

    public void SetRowStyle(TableProperties value)
    {
        rowStyle = value;
    }

    public TableRowProperties GetRowFormat()
    {
        return rowFormat;
    }

    public void SetRowFormat(TableRowProperties value)
    {
        rowFormat = value;
    }

    public System.Collections.Generic.List<IResources> GetChildren()
    {
        return children;
    }

    public void SetChildren(System.Collections.Generic.List<IResources> value)
    {
        children = value;
    }

    /// <summary>
    /// Reports no plain entries; everything this row holds goes through BuildLinkEntries.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() => new ItemDescriptor2[0];

    /// <summary>
    /// Emits rowStyle then rowFormat, each even when null, then one entry per child in list order;
    /// the foreach casts every child to MergeNodeBuilder, so any other IResources in the list
    /// throws InvalidCastException here.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666191), rowStyle));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663166), rowFormat));
        foreach (MergeNodeBuilder node in children)
        {
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666205), node));
        }
        return entries.ToArray();
    }

    /// <summary>
    /// Creates the row container and attaches it to parent before filling it, then writes in a
    /// fixed order: an exact row height, the catalog's default table style, the given style,
    /// rowStyle, rowFormat and finally each child, so later writers add after earlier ones.
    /// </summary>
    internal void WriteTo(RtfContainer parent, StyleCatalog2 styles, BreakElement breakElement, StyleDefinition style)
    {
        RtfContainer row = new RtfContainer(StringDecoder2.GetString(1580666196));
        parent.AddHost(row);
        // The height item is written only when the height rule is Exact; the two null checks cover
        // a missing format or a missing height.
        if (rowFormat != null && rowFormat.GetRowHeight() != null && rowFormat.GetRowHeight().hatf() == Aspose.Doc.ML.WheightRuleType.Exact)
            row.AddItem(new TextDefaults(StringDecoder2.GetString(1580725828), NumberText.FormatIntTagged(rowFormat.GetRowHeight().hatd().esmf())));
        if (styles.GetDefaultTableStyle() != null)
            styles.GetDefaultTableStyle().ApplyParagraphFormat(row, styles);
        if (style != null)
            style.ApplyParagraphFormat(row, styles);
        if (rowStyle != null)
            rowStyle.WriteProperties(row);
        if (rowFormat != null)
            rowFormat.WriteRowProperties(row);
        // Each child receives this row along with the shared styles, break element and style; the
        // cast fails for any child that is not a MergeNodeBuilder.
        System.Collections.Generic.IEnumerator<IResources> enumerator = GetChildren().GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                IResources child = enumerator.Current;
                ((MergeNodeBuilder)child).WriteMergeTags(row, styles, breakElement, this, style);
            }
        }
        finally
        {
            enumerator?.Dispose();
        }
    }
}
internal sealed class NameCodeMap2 : NameCodeMap
{
    /// <summary>
    /// Built once by the static constructor and returned to every instance, so all instances share
    /// one dictionary and any change to it is seen by all.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, ushort> entries;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so the two decoded names must differ or type
    /// initialization fails and the class cannot be used.
    /// </summary>
    static NameCodeMap2()
    {
        System.Collections.Generic.Dictionary<string, ushort> map = new System.Collections.Generic.Dictionary<string, ushort>();
        map.Add(StringDecoder2.GetString(1580336304), 1);
        map.Add(StringDecoder2.GetString(1580336989), 2);
        entries = map;
    }

    protected override System.Collections.Generic.Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424() => entries;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFEColorMatrixElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class FilterEffect : SvgElement, ISvgFilterPrimitive
{
    /// <summary>
    /// Each attribute is held in a wrapper bound to this element; the public properties only unwrap
    /// these objects and cache nothing.
    /// </summary>
    private readonly StateBuilder values;
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    private readonly NameCodeMap type;

    internal FilterEffect(QualifiedName name, DomDocument document)
        : base(name, document)
    {
        values = new StateBuilder(this, StringDecoder2.GetString(1580388836));
        // x and y receive the same second string, as do width and height, so each pair is set up
        // alike.
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        // type is created as a KeywordTable bound to this element and stored through its
        // NameCodeMap base.
        type = new KeywordTable(this);
    }

    [Tag("values")]
    public AnimatedNumberList3 Values
    {
        get
        {
            return values.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder X
    {
        get
        {
            return x.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Y
    {
        get
        {
            return y.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Width
    {
        get
        {
            return width.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Height
    {
        get
        {
            return height.__ncb307a60288bfc4318d72642();
        }
    }

    public SvgAnimatedString Result
    {
        get
        {
            return result.__ncb307a60288bfc4318d72642();
        }
    }

    [Tag("in1")]
    public SvgAnimatedString In1
    {
        get
        {
            return in1.__ncb307a60288bfc4318d72642();
        }
    }

    [Tag("type")]
    public BlendMode5 Type
    {
        get
        {
            return type.__ncb307a60288bfc4318d72642();
        }
    }
}
/// <summary>
/// Decodes a zlib-wrapped stream as a state machine in Mode: states 0-1 read the two header bytes,
/// 2-5 the optional dictionary id, 7 runs the block inflater in Window, 8-11 read the Adler-32
/// trailer, 12 is finished and 13 is the error state. Every byte-reading state returns when
/// Stream.cefq is zero and resumes in the same state on the next call, so input may arrive in
/// pieces.
/// </summary>
internal sealed class ZlibInflater
{
    internal int Mode;
    /// <summary>
    /// One-element array so Window can write the checksum of the decoded data into it; Inflate
    /// compares element 0 with the trailer.
    /// </summary>
    internal long[] ExpectedChecksum = new long[1];
    internal ErrorSink Stream;
    internal int HeaderByte;
    internal long Checksum;
    /// <summary>
    /// Count of sync-marker bytes matched so far, which SyncFlush resumes from across calls; error
    /// paths set it to 5 or 0.
    /// </summary>
    internal int SyncMatched;
    /// <summary>
    /// When false, decoding starts at state 7 so no header or trailer is read, and Window is given
    /// null instead of this object.
    /// </summary>
    private bool verifyChecksum;
    internal int WindowBits;
    internal InflateStream2 Window;

    public ZlibInflater() => verifyChecksum = true;

    public ZlibInflater(bool verify) => verifyChecksum = verify;

    /// <summary>
    /// Byte pattern SyncFlush searches the input for.
    /// </summary>
    private static byte[] syncMarker = new byte[4]
    {
        (byte) 0,
        (byte) 0,
        byte.MaxValue,
        byte.MaxValue
    };

    internal bool IsVerifyingChecksum()
    {
        return verifyChecksum;
    }

    internal void SetVerifyChecksum(bool value)
    {
        verifyChecksum = value;
    }

    /// <summary>
    /// Clears cefv, cefr and the message and returns to the first state: header parsing when
    /// verifying, block data otherwise. It uses Window, so it is only valid after InitializeStream
    /// has created it.
    /// </summary>
    internal int ResetState()
    {
        Stream.cefv = 0;
        Stream.cefr = 0;
        Stream.cefw = null;
        Mode = IsVerifyingChecksum() ? 0 : 7;
        Window.dnrc(null);
        return 0;
    }

    /// <summary>
    /// Calls dnre only when a Window exists and then drops it, so a second call does nothing
    /// further.
    /// </summary>
    internal int Release()
    {
        if (Window != null)
            Window.dnre();
        Window = null;
        return 0;
    }

    /// <summary>
    /// Accepts window bits 8 to 15 only; other values release and throw. The window size is 1
    /// &lt;&lt; windowBits, so 15 gives 32768.
    /// </summary>
    internal int InitializeStream(ErrorSink stream, int windowBits)
    {
        Stream = stream;
        Stream.cefw = null;
        Window = null;
        if (windowBits < 8 || windowBits > 15)
        {
            Release();
            throw new CompressionException2(StringDecoder2.GetString(1580256703));
        }
        WindowBits = windowBits;
        Window = new InflateStream2(stream, IsVerifyingChecksum() ? this : null, 1 << windowBits);
        ResetState();
        return 0;
    }

    /// <summary>
    /// Returns -5 when nothing could be consumed, 2 when a dictionary is needed, 1 at end of
    /// stream, otherwise the last step's result. Every path that sets Mode to 13 and breaks loops
    /// round and throws CompressionException2 carrying Stream.cefw within the same call.
    /// </summary>
    internal int Inflate(StreamInfo flush)
    {
        if (Stream.cefo == null)
            throw new CompressionException2(StringDecoder2.GetString(1580256324));
        // With flush equal to 4, steps that consume input still report -5 unless a later step
        // overrides it.
        int okResult = (int)flush == 4 ? -5 : 0;
        // Starts at -5 so a call that finds no input at all returns it unchanged.
        int result = -5;
        while (true)
        {
            switch (Mode)
            {
                case 0:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    HeaderByte = Stream.cefo[Stream.cefp++];
                    // The low nibble of the first header byte must be 8; 0x78 passes.
                    if ((HeaderByte & 15) != 8)
                    {
                        Mode = 13;
                        Stream.cefw = string.Format(StringDecoder2.GetString(1580256360), HeaderByte);
                        SyncMatched = 5;
                        break;
                    }
                    // High nibble plus 8 gives the window bits the data needs: 0x78 gives 7 + 8 =
                    // 15, rejected if InitializeStream was given fewer.
                    if ((HeaderByte >> 4) + 8 > WindowBits)
                    {
                        Mode = 13;
                        Stream.cefw = string.Format(StringDecoder2.GetString(1580256284), (HeaderByte >> 4) + 8);
                        SyncMatched = 5;
                        break;
                    }
                    Mode = 1;
                    goto case 1;
                case 1:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    int flags = Stream.cefo[Stream.cefp++] & 255;
                    // The two header bytes read as a big-endian 16-bit number must be a multiple
                    // of 31: 0x78 0x9C is 30876 = 31 × 996.
                    if (((HeaderByte << 8) + flags) % 31 != 0)
                    {
                        Mode = 13;
                        Stream.cefw = StringDecoder2.GetString(1580256316);
                        SyncMatched = 5;
                        break;
                    }
                    // Bit 32 of the second byte flags a dictionary id; 0x9C lacks it, so the loop
                    // goes straight to state 7.
                    if ((flags & 32) == 0)
                    {
                        Mode = 7;
                        break;
                    }
                    Mode = 2;
                    goto case 2;
                case 2:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    // States 2-5 build the 32-bit dictionary id big-endian, one byte per state,
                    // each shifted byte masked into its own position.
                    Checksum = (Stream.cefo[Stream.cefp++] & 255) << 24 & 4278190080L;
                    Mode = 3;
                    goto case 3;
                case 3:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += (Stream.cefo[Stream.cefp++] & 255) << 16 & 16711680L;
                    Mode = 4;
                    goto case 4;
                case 4:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += (Stream.cefo[Stream.cefp++] & 255) << 8 & 65280L;
                    Mode = 5;
                    goto case 5;
                case 5:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += Stream.cefo[Stream.cefp++] & 255L;
                    // The id is published on Stream for SetDictionary to compare; returning 2
                    // leaves Mode at 6 until SetDictionary moves it on.
                    Stream.Checksum = Checksum;
                    Mode = 6;
                    return 2;
                // Reached only if Inflate is called again without SetDictionary; this error is
                // returned as -2, not thrown.
                case 6:
                    Mode = 13;
                    Stream.cefw = StringDecoder2.GetString(1580253612);
                    SyncMatched = 0;
                    return -2;
                case 7:
                    // Window decodes the blocks: -3 enters the error state and throws, 1 means the
                    // data is finished, and any other value goes back to the caller.
                    result = Window.dnrd(result);
                    if (result == -3)
                    {
                        Mode = 13;
                        SyncMatched = 0;
                        break;
                    }
                    if (result == 0)
                        result = okResult;
                    if (result != 1)
                        return result;
                    result = okResult;
                    // Passing ExpectedChecksum lets Window hand back the checksum of the decoded
                    // data before the trailer is read.
                    Window.dnrc(ExpectedChecksum);
                    if (!IsVerifyingChecksum())
                    {
                        Mode = 12;
                        break;
                    }
                    Mode = 8;
                    goto case 8;
                case 8:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    // Trailer bytes, again big-endian; masking with -16777216 keeps only the top
                    // byte.
                    Checksum = (Stream.cefo[Stream.cefp++] & 255) << 24 & -16777216;
                    Mode = 9;
                    goto case 9;
                case 9:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += (Stream.cefo[Stream.cefp++] & 255) << 16 & 16711680L;
                    Mode = 10;
                    goto case 10;
                case 10:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += (Stream.cefo[Stream.cefp++] & 255) << 8 & 65280L;
                    Mode = 11;
                    goto case 11;
                case 11:
                    if (Stream.cefq == 0)
                        return result;
                    result = okResult;
                    Stream.cefq--;
                    Stream.cefr++;
                    Checksum += Stream.cefo[Stream.cefp++] & 255L;
                    // Both sides are cast to int, so only the low 32 bits are compared and a sign
                    // difference between the long values cannot cause a mismatch.
                    if ((int)ExpectedChecksum[0] == (int)Checksum)
                    {
                        Mode = 12;
                        return 1;
                    }
                    Mode = 13;
                    Stream.cefw = StringDecoder2.GetString(1580256451);
                    SyncMatched = 5;
                    break;
                case 12:
                    return 1;
                case 13:
                    // The error state persists: every later call throws here until ResetState or
                    // SyncFlush changes Mode.
                    throw new CompressionException2(string.Format(StringDecoder2.GetString(1580256484), Stream.cefw));
                default:
                    throw new CompressionException2(StringDecoder2.GetString(1580253331));
            }
        }
    }

    /// <summary>
    /// Valid only right after Inflate returned 2; a dictionary whose Adler-32 differs from the
    /// header id returns -3 and leaves Mode at 6.
    /// </summary>
    internal int SetDictionary(byte[] dictionary)
    {
        int offset = 0;
        int length = dictionary.Length;
        if (Mode != 6)
            throw new CompressionException2(StringDecoder2.GetString(1580253331));
        if (Adler32.Update(1L, dictionary, 0, dictionary.Length) != Stream.Checksum)
            return -3;
        Stream.Checksum = Adler32.Update(0L, null, 0, 0);
        // Only the last (window size - 1) bytes are used: with 8 window bits and a 300-byte
        // dictionary, length becomes 255 and offset 45.
        if (length >= 1 << WindowBits)
        {
            length = (1 << WindowBits) - 1;
            offset = dictionary.Length - length;
        }
        Window.dnrf(dictionary, offset, length);
        Mode = 7;
        return 0;
    }

    /// <summary>
    /// Skips input until the bytes 00 00 FF FF have been seen, then restarts block decoding at
    /// state 7 while keeping the running totals. Returns -5 with no input and -3 while the marker
    /// is incomplete, with the scanned input still consumed; returns 0 once the marker is found.
    /// </summary>
    internal int SyncFlush()
    {
        // Entering from any other state restarts the match count; a call already in state 13
        // continues from the count saved by the previous call.
        if (Mode != 13)
        {
            Mode = 13;
            SyncMatched = 0;
        }
        int available = Stream.cefq;
        if (available == 0)
            return -5;
        int position = Stream.cefp;
        int matched = SyncMatched;
        for (; available != 0 && matched < 4; available--)
        {
            if (Stream.cefo[position] == syncMarker[matched])
                matched++;
            else if (Stream.cefo[position] != 0)
                matched = 0;
            else
                matched = 4 - matched;
            position++;
        }
        Stream.cefr += position - Stream.cefp;
        Stream.cefp = position;
        Stream.cefq = available;
        SyncMatched = matched;
        if (matched != 4)
            return -3;
        // ResetState clears both totals, so they are saved here and restored afterwards.
        long totalIn = Stream.cefr;
        long totalOut = Stream.cefv;
        ResetState();
        Stream.cefr = totalIn;
        Stream.cefv = totalOut;
        Mode = 7;
        return 0;
    }

    /// <summary>
    /// The stream argument is ignored; the answer comes from Window alone.
    /// </summary>
    internal int GetStatus(ErrorSink stream)
    {
        return Window.dnrg();
    }
}
/// <summary>
/// Splits a string into maximal runs whose characters all agree on char.IsLower, yielding one biv
/// per run built from that flag and fed each character through awgx; "ABcd1" gives runs "AB", "cd"
/// and "1".
/// </summary>
internal sealed class TextRunEnumerator : System.Collections.Generic.IEnumerator<biv>, System.Collections.IEnumerator, System.IDisposable
{
    private string text;
    private int position;
    private int length;
    private biv current;

    public TextRunEnumerator(string value)
    {
        // -1 places the enumerator before the first character; Current stays null until MoveNext.
        position = -1;
        text = value;
        length = value.Length;
    }

    public void Dispose()
    {
        text = null;
    }

    public bool MoveNext()
    {
        // Also true at once for an empty string, where length - 1 is -1, so no runs are produced.
        if (position == length - 1)
            return false;
        ++position;
        char first = text[position];
        current = new biv(char.IsLower(first));
        current.awgx(first);
        char next;
        // Extends the run while the next character's lowercase test equals current.awgy(), leaving
        // position on the run's last character for the next call.
        while (TryPeekNext(out next))
        {
            bool isLower = char.IsLower(next);
            if (current.awgy() == isLower)
            {
                ++position;
                current.awgx(next);
            }
            else
                break;
        }
        return true;
    }

    /// <summary>
    /// Reads one character ahead without moving position; returns char.MinValue and false past the
    /// end.
    /// </summary>
    private bool TryPeekNext(out char next)
    {
        int index = position + 1;
        if (index < length)
        {
            next = text[index];
            return true;
        }
        next = char.MinValue;
        return false;
    }

    public void Reset()
    {
        position = -1;
        current = null;
    }

    public biv Current
    {
        get
        {
            return current;
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get
        {
            return Current;
        }
    }
}
/// <summary>
/// Pairs a graphic element with an index and bounds; distance uses only the rectangles, ordering
/// only the index.
/// </summary>
internal sealed class OrderedElement : IDistanceMetric<OrderedElement>, System.IComparable<OrderedElement>
{
    private readonly int order;
    private readonly DraneZo.Vector.GraphicElement element;
    private readonly DraneZo.Rectangle bounds;

    /// <summary>
    /// Leaves order at 0 and element null; only the bounds take part in distance.
    /// </summary>
    public OrderedElement(DraneZo.Rectangle rectangle)
    {
        bounds = rectangle;
    }

    public OrderedElement(int index, DraneZo.Vector.GraphicElement graphicElement)
    {
        order = index;
        element = graphicElement;
        // Reads the bounds from the element, so graphicElement must not be null.
        bounds = GetElement().Rectangle;
    }

    public OrderedElement(int index, DraneZo.Vector.GraphicElement graphicElement, DraneZo.Rectangle rectangle)
    {
        order = index;
        element = graphicElement;
        bounds = rectangle;
    }

    public int GetOrder()
    {
        return order;
    }

    public DraneZo.Vector.GraphicElement GetElement()
    {
        return element;
    }

    public DraneZo.Rectangle GetBounds()
    {
        return bounds;
    }

    /// <summary>
    /// Uses no instance state; the result is first's distance to second.
    /// </summary>
    public double Distance(OrderedElement first, OrderedElement second)
    {
        return first.DistanceTo(second);
    }

    public override string ToString() => GetOrder().ToString();

    /// <summary>
    /// Zero when hklr with 0.0 holds for either rectangle against the other or they intersect;
    /// otherwise the smallest distance between any point of one ToPoints result and any point of
    /// the other's.
    /// </summary>
    public double DistanceTo(OrderedElement other)
    {
        return GetBounds().hklr(other.GetBounds(), 0.0) || other.GetBounds().hklr(GetBounds(), 0.0) || GetBounds().IsIntersect(other.GetBounds()) ? 0.0 : MinDistance(GetBounds().ToPoints(), other.GetBounds().ToPoints());
    }

    private double SquaredDistance(DraneZo.Point first, DraneZo.Point second)
    {
        double dx = second.X - first.X;
        double dy = second.Y - first.Y;
        return dx * dx + dy * dy;
    }

    private double MinDistance(DraneZo.Point[] first, DraneZo.Point[] second)
    {
        // Compares squared distances and takes a single square root at the end: nearest points
        // (0,0) and (3,4) give 25, then 5.
        double minimum = double.MaxValue;
        foreach (DraneZo.Point point in first)
        {
            foreach (DraneZo.Point otherPoint in second)
            {
                double squared = this.SquaredDistance(point, otherPoint);
                if (squared < minimum)
                    minimum = squared;
            }
        }
        return System.Math.Sqrt(minimum);
    }

    /// <summary>
    /// Orders by index only, so equal orders compare as 0 even with different rectangles, and a
    /// null other sorts before this element.
    /// </summary>
    public int CompareTo(OrderedElement other)
    {
        if (this == other)
            return 0;
        return other != null ? GetOrder().CompareTo(other.GetOrder()) : 1;
    }
}
/// <summary>
/// Graphics group node holding an optional path, transform and brush, plus child nodes linked back
/// to the group.
/// </summary>
internal sealed class ShapeGroup6 : LinkedNode2
{
    private System.Drawing.Drawing2D.GraphicsPath path;
    private TransformMatrix4 transform;
    private System.Collections.Generic.List<LinkedNode2> children = new System.Collections.Generic.List<LinkedNode2>();
    private System.Drawing.Brush brush;

    public ShapeGroup6()
      : base(default(fmt))
    {
    }

    public System.Drawing.Drawing2D.GraphicsPath GetPath()
    {
        return path;
    }

    public void SetPath(System.Drawing.Drawing2D.GraphicsPath value)
    {
        path = value;
    }

    public TransformMatrix4 GetTransform()
    {
        return transform;
    }

    public void SetTransform(TransformMatrix4 value)
    {
        transform = value;
    }

    public System.Drawing.Brush GetBrush()
    {
        return brush;
    }

    public void SetBrush(System.Drawing.Brush value)
    {
        brush = value;
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    public void AddChild(LinkedNode2 child)
    {
        // Each child is given this group through SetNext before being stored; adding the same
        // child twice stores it twice.
        child.SetNext(this);
        children.Add(child);
    }
}
/// <summary>
/// Turns sample points into a 256-entry table by linear interpolation, so AdjustScale is a single
/// array read.
/// </summary>
internal sealed class CurveLookup : IScaleAdjuster
{
    private float[] table = new float[256];

    /// <summary>
    /// Spreads the points evenly over indices 0-255: with points {0, 1, 0.5}, index 128 maps to
    /// position 256/255 ≈ 1.004 and value ≈ 1 - 0.004 × 0.5 ≈ 0.998. An empty array makes points[0]
    /// throw.
    /// </summary>
    internal CurveLookup(float[] points)
    {
        int length = points.Length;
        for (int index = 0; index < 256; ++index)
        {
            float position = (float)(index * (length - 1)) / (float)byte.MaxValue;
            int lower = (int)System.Math.Floor((double)position);
            // Clamps the upper neighbour to the last point, so index 255, where position equals
            // length - 1, takes the last value exactly, and a one-point array gives that value
            // everywhere.
            int upper = lower + 1 > length - 1 ? length - 1 : lower + 1;
            this.table[index] = points[lower] + (position - lower) * (points[upper] - points[lower]);
        }
    }

    /// <summary>
    /// Expects value in 0..1, scaled to 0..255 and rounded with Math.Round's default to-even rule,
    /// so 0.5 gives 127.5 and then 128; values outside the range give an index outside the table
    /// and throw IndexOutOfRangeException.
    /// </summary>
    public float AdjustScale(float value)
    {
        return table[(int)System.Math.Round((double)(value * 255f))];
    }
}
