/*
 * Holds several independent pieces of a document and font pipeline: a style rule with its selector
 * and declaration, two property value handlers, a font container reader, an options bag for
 * loading, a curve path writer, an LZ77-style compressor and a reader for name records. The two
 * value handlers follow one pattern: they reset their output to a default, replace "initial" with
 * a looked-up value, and then either accept the input or split it into entries. The font reader
 * must read its tables before it writes them, because reading fills the header and the stream
 * length. The compressor places a fixed preset dictionary ahead of the input and indexes every
 * byte pair in hash chains. It then chooses between matches and literals by comparing cost
 * estimates taken from the depths of the same code trees it writes to.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
/// <summary>
/// Style rule that pairs a selector list with a declaration block; the declaration is created bound
/// to this rule, so edits made through Style belong to it.
/// </summary>
sealed class CssStyleRule2 : CssRuleBase, ICssPageRule, ICssRule
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ElementList2 selector;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CssStyleDeclaration style;

    private ContainerNode5 context;

    /// <summary>
    /// Passes 6 to the base as this rule's kind; each instance gets its own declaration and its own
    /// empty context.
    /// </summary>
    public CssStyleRule2(CssParent a, ICssRule b) : base(a, b, 6)
    {
        style = new ChildRule(this);
        context = new ContainerNode5();
    }

    internal ContainerNode5 GetContext() { return context; }

    public override string CSSText
    {
        // Built by the shared serializer on every read, so it reflects the current selector and
        // declarations.
        get { return StyleSerializer.Serialize((ICssRule)this); }
    }

    public string SelectorText
    {
        get
        {
            // A rule with no selector, or an empty one, yields an empty string.
            if (selector == null || selector.Count() == 0) return "";
            // The empty first argument leaves a dot followed by the selector's text; for example,
            // selector text "a" gives ".a".
            return string.Format("{0}.{1}", "", GetSelector().ToText());
        }
    }

    public ICssStyleDeclaration Style { get { return style; } }

    internal ElementList2 GetSelector() { return selector; }
    /// <summary>
    /// The list is stored as given, so later changes to it show through SelectorText.
    /// </summary>
    internal void SetSelector(ElementList2 a) { selector = a; }

    public override System.Type __n3f812deee7c3ee41e296e983() { return typeof(ICssPageRule); }
}

/// <summary>
/// Splits a space-separated border shorthand into colour, style, width and image-source entries
/// added to the target's map; every token passes through NormalizeWidth.
/// </summary>
sealed class BoxShorthandHandler : ValueResolver5
{
    protected override string GetResourceName() { return "default"; }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {

    }

    public override void __nb8defe3c7382b964bf469f5e()
    {

        // Output starts at the default key, which remains when there are no tokens or more than
        // four.
        eqwe = key;
        // Before splitting, "initial" is replaced by the attribute value looked up under the
        // resource name.
        if (eqwd.Equals("initial")) eqwd = MarkupLoader.GetAttributeValue(target.context, GetResourceName());


        // Tokens go on a stack, so Peek returns the last token and each Pop steps back toward the
        // first.
        Stack tmp = new Stack();

        foreach (string str in UtilityHelpers.SplitWithDelimiters(eqwd, new char[] { ' ' }))
            if (str.Trim().Length > 0) tmp.Push(str);

        // With one token no entries are added; the whole value, normalized, becomes this handler's
        // own result.
        if (tmp.Count == 1)
        {
            eqwe = NormalizeWidth(eqwd);
        }
        else if (tmp.Count == 2)
        {
            // With two tokens, colour and style both take the second token, then width and image
            // source take the first; for example, "thin solid" gives width and image source "1px".
            BodyTextElement t1 = new BodyTextElement(tmp.Peek() as string, target);
            t1.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-color", t1);

            UnitNameProvider t2 = new UnitNameProvider(tmp.Peek() as string, target);
            t2.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-style", t2);
            tmp.Pop();

            LabelProvider3 t3 = new LabelProvider3(tmp.Peek() as string, target);
            t3.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-width", t3);


            NamedComponent t4 = new NamedComponent(tmp.Peek() as string, target);
            t4.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-image-source", t4);
        }
        else if (tmp.Count == 3)
        {
            // With three tokens, image source takes the third, colour and style the second, and
            // width the first.
            NamedComponent t4 = new NamedComponent(tmp.Peek() as string, target);
            t4.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-image-source", t4);

            tmp.Pop();

            BodyTextElement t1 = new BodyTextElement(tmp.Peek() as string, target);
            t1.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-color", t1);

            UnitNameProvider t2 = new UnitNameProvider(tmp.Peek() as string, target);
            t2.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-style", t2);
            tmp.Pop();

            LabelProvider3 t3 = new LabelProvider3(tmp.Peek() as string, target);
            t3.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-width", t3);


        }
        else if (tmp.Count == 4)
        {
            // With four tokens, colour takes the fourth, image source the third, style the second
            // and width the first.
            BodyTextElement t1 = new BodyTextElement(tmp.Peek() as string, target);
            t1.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-color", t1);

            tmp.Pop();

            NamedComponent t4 = new NamedComponent(tmp.Peek() as string, target);
            t4.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-image-source", t4);

            tmp.Pop();


            UnitNameProvider t2 = new UnitNameProvider(tmp.Peek() as string, target);
            t2.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-style", t2);
            tmp.Pop();

            LabelProvider3 t3 = new LabelProvider3(tmp.Peek() as string, target);
            t3.eqwe = NormalizeWidth(tmp.Peek() as string);
            target.dviv.Add("border-width", t3);

        }
    }

    /// <summary>
    /// Maps the width keywords to fixed sizes (thin 1px, medium 3px, thick 5px); any other token is
    /// parsed as a length and its text returned, and every caller passes its token here.
    /// </summary>
    private static string NormalizeWidth(string a)
    {
        if (a.Equals("thin")) return "1px";
        if (a.Equals("medium")) return "3px";
        if (a.Equals("thick")) return "5px";
        return System.Convert.ToString(UnitParser.ParseLength("default", a).ToString());

    }
}
/// <summary>
/// Reads a font container's table directory from the source and writes the tables out to Stream;
/// Process runs ReadTables first, so the header and streamLength are filled before writing.
/// </summary>
sealed class FontTableReader2 : FontWriter2
{
    protected StreamSource2 source;
    private long streamLength;

    public FontTableReader2(StreamSource2 a, System.IO.Stream b)
    {
        source = a;
        Stream = b;
    }

    public override void Process()
    {
        ImageHeader3 header;
        SortedDictionary<string, TableEntry> exist = ReadTables(out header);
        // The size delegate is built once and kept in a static field, so later readers reuse it;
        // it gives 8 for every entry.
        FontWriter2.EntryOffsetFunc sizeEvaluator = EntrySizeCache.cachedEntry;
        if (sizeEvaluator == null)
        {
            sizeEvaluator = new FontWriter2.EntryOffsetFunc(EntrySizeCache.Instance.GetFixedSize);
            EntrySizeCache.cachedEntry = sizeEvaluator;
        }
        // Tables are written in the order of the sorted map's string keys, together with the
        // header's entry point value.
        WriteTables(exist, sizeEvaluator, header.GetEntryPoint(), Stream);
    }

    /// <summary>
    /// Stays zero until ReadTables has run.
    /// </summary>
    public long GetStreamLength() { return streamLength; }

    protected SortedDictionary<string, TableEntry> ReadTables(out ImageHeader3 a)
    {
        System.IO.Stream fontStream = source.OpenStream();

        // Seeking back to the start below needs a seekable stream, which is why both checks are
        // made.
        if (!fontStream.CanRead || !fontStream.CanSeek)
        {
            throw new DataFormatException("Cannot read from stream.");
        }

        if (fontStream.Length == 0L)
        {
            throw new DataFormatException("Empty stream.");
        }

        // Set only after the empty-stream check, so after a successful ReadTables it is above
        // zero.
        streamLength = fontStream.Length;

        try
        {
            fontStream.Seek(0L, System.IO.SeekOrigin.Begin);
            using (BigEndianReader stream = new BigEndianReader(source))
            {
                // The first four bytes, read big-endian, select the container format; any other
                // value ends in the unknown-dword error.
                var tag = stream.ReadUInt32();
                if (tag == 0x774F4632u)
                {
                    // For the first recognised tag, the header is read into a flags holder; a
                    // header whose entry point equals the rejected value stops with an error
                    // before any table is read.
                    a = new BitFlagsHolder();
                    a.SetBaseAddress(tag);
                    CompressedGlyphCodec.WriteGlyphHeader(stream, a as BitFlagsHolder);
                    if (a.GetEntryPoint() == 0x74746366u)
                    {
                        throw new DataFormatException("WOFF2 fonts are not supported.");
                    }

                    return new EntryReader(stream, a as BitFlagsHolder).CreateSortedMap();
                }
                if (tag == 0x774F4646u)
                {
                    // For the second recognised tag, the table reader both builds the sorted map
                    // and supplies the header.
                    var woff = new TableReader(stream, tag);
                    var exist = woff.CreateSortedMap();
                    a = woff.GetHost();
                    return exist;
                }

                throw new DataFormatException(string.Format("Unknown first dword - 0x{0:x}.", tag));
            }
        }
        catch (System.Exception)
        {
            // Every exception raised inside the try, including the format errors thrown above,
            // leaves with this one message, so the specific messages do not reach the caller.
            throw new DataFormatException("Failed to read font data.");
        }
    }

    protected void ApplyHeaderTable(BigEndianReader stream, uint n, SortedDictionary<string, TableEntry> exist)
    {

    }

    protected void ApplyGlyphTable(BigEndianReader stream, uint n, SortedDictionary<string, TableEntry> exist)
    {

    }

    /// <summary>
    /// Holds the shared delegate cache; GetFixedSize ignores its argument and returns 8.
    /// </summary>
    [Serializable]
    private sealed class EntrySizeCache
    {
        public static readonly FontTableReader2.EntrySizeCache Instance = new FontTableReader2.EntrySizeCache();
        public static FontWriter2.EntryOffsetFunc cachedEntry;

        internal long GetFixedSize(FontWriter2.TableEntry a) { return 8; }
    }
}
/// <summary>
/// Mutable options bag for a load: the header factory comes from ShapeFactory5.GetInstance(),
/// enabled starts true, the timestamp starts at DateTime.MinValue and the remaining reference
/// fields start null.
/// </summary>
sealed class LoadContext
{
    private ElementFactory header;
    private IResultConverter options;
    private IObjectFactory metadata;
    private string name;
    private string source;
    private string label;
    internal Stream stream;
    private bool enabled;
    private System.DateTime timestamp = System.DateTime.MinValue;

    public LoadContext()
    {
        header = ShapeFactory5.GetInstance();
        SetEnabled(true);
    }

    public string GetSource() { return source; }
    public void SetSource(string a) { source = a; }

    internal ElementFactory GetHeader() { return header; }
    internal void SetHeader(ElementFactory a) { header = a; }

    public string GetName() { return name; }
    public void SetName(string a) { name = a; }
    public IResultConverter GetOptions() { return options; }
    public void SetOptions(IResultConverter a) { options = a; }
    public IObjectFactory GetMetadata() { return metadata; }
    public void SetMetadata(IObjectFactory a) { metadata = a; }
    public string GetLabel() { return label; }
    public void SetLabel(string a) { label = a; }
    public bool IsEnabled() { return enabled; }
    public void SetEnabled(bool a) { enabled = a; }
    public System.DateTime GetTimestamp() { return timestamp; }
    public void SetTimestamp(System.DateTime a) { timestamp = a; }
}
/// <summary>
/// Writes a cubic curve as a path command with one computed control point; inputs whose gjvx()
/// result is an EnabledFlag2 go to Process instead.
/// </summary>
sealed class CubicBezierPathWriter : StyleApplier3
{
    public override void ApplyTo(ParseResult a)
    {
        if (a.gjvx() != null && a.gjvx() is EnabledFlag2)
        {
            Process(a);
            return;
        }
        WritePath(a);
    }

    /// <summary>
    /// Builds a curve-kind target that carries the legend flags and the parent's four points, in
    /// order; a is cast to VisitableNode4.
    /// </summary>
    protected override ReportOptions CreateTarget(ParseResult a, ElementFlags b)
    {
        VisitableNode4 tmp = a as VisitableNode4;
        ReportOptions layer = new ReportOptions(dyt.Curve);
        layer.SetLegend(b);
        layer.SetFirstItem(tmp.GetParent().GetFirst());
        layer.SetSecondItem(tmp.GetParent().GetSecond());
        layer.SetThirdItem(tmp.GetParent().GetThird());
        layer.SetFourthItem(tmp.GetParent().GetFourth());
        return layer;
    }
    private void WritePath(ParseResult a)
    {
        // The colour resolved for flag jez supplies an optional name; when one is returned, the
        // output opens with "/name BMC ".
        RgbaColor layerEntry = ImageTools.ResolveDefaultColor(a, ElementFlags.jez);
        string s = ResolveName(layerEntry);
        FourSlotState rect = (a as VisitableNode4).GetParent();
        System.Text.StringBuilder data = new System.Text.StringBuilder();
        if (s != null) data.Append("/" + s + " BMC ");
        // Reduces the cubic to one quadratic control point, (3·P1 + 3·P2 − P0 − P3)/4 on each
        // axis; for example, points (0,0), (1,2), (3,2) and (4,0) give (2,3).
        float tempform = (3 * (rect.GetThird()).cmkp - (rect.GetFourth()).cmkp + 3 * (rect.GetSecond()).cmkp - (rect.GetFirst()).cmkp) / 4;
        float tempform1 = (3 * (rect.GetThird()).cmkq - (rect.GetFourth()).cmkq + 3 * (rect.GetSecond()).cmkq - (rect.GetFirst()).cmkq) / 4;
        // Writes the start point, the computed control point and the end point, each with six
        // decimals and formatted with ImageTools.Culture rather than the current culture.
        data.Append("re\n")
            .Append("(").Append((rect.GetFirst()).cmkp.ToString("F6", ImageTools.Culture)).Append(",").Append((rect.GetFirst()).cmkq.ToString("F6", ImageTools.Culture)).Append(")")
            .Append("(").Append(tempform.ToString("F6", ImageTools.Culture)).Append(",").Append(tempform1.ToString("F6", ImageTools.Culture)).Append(")")
            .Append("(").Append((rect.GetFourth()).cmkp.ToString("F6", ImageTools.Culture)).Append(",").Append((rect.GetFourth()).cmkq.ToString("F6", ImageTools.Culture)).Append(")");

        var page = a.gjvx() as EnabledFlag2;
        if (page != null)
        {
            // When the flag is enabled, the start and end points are written again on a new line.
            if (page.IsEnabled())
            {
                data.Append("\n")
                .Append("(").Append((rect.GetFirst()).cmkp.ToString("F6", ImageTools.Culture)).Append(",").Append((rect.GetFirst()).cmkq.ToString("F6", ImageTools.Culture)).Append(")")
                .Append("(").Append((rect.GetFourth()).cmkp.ToString("F6", ImageTools.Culture)).Append(",").Append((rect.GetFourth()).cmkq.ToString("F6", ImageTools.Culture)).Append(")");
            }
        }

        context.anue(data.ToString());
    }

}
/// <summary>
/// LZ77-style compressor. The input is copied after a 7168-byte preset dictionary, each position is
/// matched through two-byte hash chains, and matches and literals go out through three code trees
/// whose depths also serve as cost estimates; maxDistance limits how far back chains are followed.
/// </summary>
sealed class Lz77Compressor
{
    private TreeCursor2 distanceTree;
    private TreeCursor2 lengthTree;
    private TreeCursor2 literalTree;
    private DictionaryPlanner planner;
    /// <summary>
    /// 65536 chain heads, one for each two-byte value; each chain lists earlier positions, newest
    /// first.
    /// </summary>
    private Lz77Compressor.MatchNode[] hashTable;
    private byte[] buffer;
    private int inputLength;
    private int maxDistance;

    public Lz77Compressor(int a)
    {
        maxDistance = a;
    }

    public byte[] Compress(byte[] a)
    {
        using (BitWriter writer = new BitWriter())
        {
            writer.WriteBit(false);
            this.inputLength = a.Length;
            this.planner = new DictionaryPlanner(this.inputLength);
            distanceTree = new TreeCursor2(writer, 8);
            lengthTree = new TreeCursor2(writer, 8);
            literalTree = new TreeCursor2(writer, planner.EndCode);
            // The first 7168 bytes hold the preset dictionary from InitDictionary, so input
            // offsets are shifted by 7168 and even the first input bytes can match.
            buffer = new byte[7168 + inputLength];
            System.Buffer.BlockCopy((System.Array)a, 0, (System.Array)buffer, 7168, inputLength);
            Encode(writer);
            writer.Flush();
            return writer.ToArray();
        }
    }

    /// <summary>
    /// Visits every input position once; a match skips past its length while indexing the skipped
    /// positions, and otherwise one literal code is written.
    /// </summary>
    private void Encode(BitWriter a)
    {
        InitDictionary();
        // The input length is written in 24 bits ahead of the codes.
        a.WriteBits(inputLength, 24);
        int end = this.inputLength + 7168;
        // One-element array that FindMatch fills with the encoded distance.
        int[] distance = new int[1];
        int position = 7168;
        while (position < end)
        {
            int current = position;
            int length = this.FindMatch(position++, distance);
            if (length > 0)
            {
                int digits = GetDistanceDigits(distance[0]);
                this.WriteLength(length, distance[0], digits);
                this.WriteDistance(distance[0], digits);
                // FindMatch has already indexed the first position, so only the remaining length −
                // 1 positions are added here.
                for (int index = 1; index < length; ++index)
                    this.AddPosition(position++);
            }
            else
            {
                byte value = this.buffer[current];
                // A literal equal to the byte 2, 4 or 6 back is sent as the planner's BaseCode,
                // LengthCode or DistanceCode, checked in that order; the >= guards always pass
                // here because current starts at 7168.
                if (current >= 2 && value == this.buffer[current - 2])
                    this.literalTree.UnwindPath(this.planner.BaseCode);
                else if (current >= 4 && value == this.buffer[current - 4])
                    this.literalTree.UnwindPath(this.planner.LengthCode);
                else if (current >= 6 && value == this.buffer[current - 6])
                    this.literalTree.UnwindPath(this.planner.DistanceCode);
                else
                    this.literalTree.UnwindPath(this.buffer[current] & 255);
            }
        }
    }

    /// <summary>
    /// Fills the preset: 32×96 pairs (first byte 0–31, second 0–95) take 6144 bytes, then each byte
    /// value 0–255 written four times fills the remaining 1024, so both loop limits are reached
    /// together at 7168.
    /// </summary>
    private void InitDictionary()
    {
        this.hashTable = new Lz77Compressor.MatchNode[65536];
        int index1 = 0;
        for (int index2 = 0; index2 < 32; ++index2)
        {
            for (int index3 = 0; index3 < 96; ++index3)
            {
                this.buffer[index1] = (byte)index2;
                this.AddPosition(index1++);
                this.buffer[index1] = (byte)index3;
                this.AddPosition(index1++);
            }
        }
        int index4 = 0;
        while (index1 < 7168 && index4 < 256)
        {
            this.buffer[index1] = (byte)index4;
            this.AddPosition(index1++);
            this.buffer[index1] = (byte)index4;
            this.AddPosition(index1++);
            this.buffer[index1] = (byte)index4;
            this.AddPosition(index1++);
            this.buffer[index1] = (byte)index4;
            this.AddPosition(index1++);
            ++index4;
        }
    }

    /// <summary>
    /// Indexes the pair ending at a under key previous &lt;&lt; 8 | current and records a − 1,
    /// where the pair starts; for example, bytes 0x41, 0x42 go into chain 0x4142. New nodes go at
    /// the head, and position 0 has no pair.
    /// </summary>
    private void AddPosition(int a)
    {
        byte current = this.buffer[a];
        if (a <= 0)
            return;
        MatchNode node = new MatchNode();
        byte previous = this.buffer[a - 1];
        int index = (previous & 255) << 8 | current & 255;
        node.position = a - 1;
        node.next = this.hashTable[index];
        this.hashTable[index] = node;
    }

    /// <summary>
    /// Makes a lazy choice: it takes the best match at a, then may drop it for a literal or shorten
    /// it by one when neighbouring matches give a lower average cost; b[0] receives the encoded
    /// distance, and a return of 0 means a literal.
    /// </summary>
    private int FindMatch(int a, int[] b)
    {
        int[] distance = new int[1];
        int[] gain = new int[1];
        int[] cost = new int[1];
        int start = a;
        int length = this.FindLongestMatch(a, distance, gain, cost);
        // Indexed only after the search, so the search at a sees only earlier pairs.
        this.AddPosition(start);
        if (gain[0] > 0)
        {
            int[] nextDistance = new int[1];
            int[] nextGain = new int[1];
            int[] nextCost = new int[1];
            int nextLength = this.FindLongestMatch(start + 1, nextDistance, nextGain, nextCost);
            int literalCost = this.literalTree.GetDepth(this.buffer[start] & 255);
            // If the match one byte later gains at least as much, and this match costs more per
            // byte than a literal plus that match averaged over nextLength + 1 bytes, this
            // position becomes a literal.
            if (nextGain[0] >= gain[0] && cost[0] > (nextCost[0] * nextLength + literalCost) / (nextLength + 1))
            {
                length = 0;
            }
            else if (length > 3)
            {
                // For matches longer than 3, checks what follows; if ending one byte earlier lets
                // a longer and cheaper match start there, the two splits are compared by average
                // cost per byte.
                nextLength = this.FindLongestMatch(start + length, nextDistance, nextGain, nextCost);
                if (nextLength >= 2)
                {
                    int[] shortDistance = new int[1];
                    int[] shortGain = new int[1];
                    int[] shortCost = new int[1];
                    int shortLength = this.FindLongestMatch(start + length - 1, shortDistance, shortGain, shortCost);
                    if (shortLength > nextLength && shortCost[0] < nextCost[0])
                    {
                        int digits = GetDistanceDigits(distance[0] + 1);
                        int lengthCost = this.GetLengthCost(length - 1, distance[0] + 1, digits);
                        int distanceCost = this.GetDistanceCost(distance[0] + 1, digits);
                        int shortTotal = lengthCost + distanceCost + shortCost[0] * shortLength;
                        int currentTotal = cost[0] * length + nextCost[0] * nextLength;
                        if (currentTotal / (length + nextLength) > shortTotal / (length - 1 + shortLength))
                        {
                            --length;
                            // The encoded distance is raw distance − length + 1, so shortening by
                            // one raises it by one; for example, raw 10 with length 4 gives 7, and
                            // with length 3 gives 8.
                            distance[0]++;
                        }
                    }
                }
            }
            // A two-byte match may lose to literals when a repeat code applies, either because the
            // first byte repeats the one two back or the second repeats the one before start;
            // twice the per-byte match cost is compared with that alternative.
            if (length == 2)
            {
                if (start >= 2 && this.buffer[start] == this.buffer[start - 2])
                {
                    int repeatCost = this.literalTree.GetDepth(this.planner.BaseCode);
                    if (cost[0] * 2 > repeatCost + this.literalTree.GetDepth(this.buffer[start + 1] & 255))
                        length = 0;
                }
                else if (start >= 1 && start + 1 < this.buffer.Length && this.buffer[start + 1] == this.buffer[start - 1])
                {
                    int repeatCost = this.literalTree.GetDepth(this.planner.BaseCode);
                    if (cost[0] * 2 > literalCost + repeatCost)
                        length = 0;
                }
            }
        }
        b[0] = distance[0];
        return length;
    }

    /// <summary>
    /// Searches the chain for the two bytes at a and returns the best length; b, c and d receive
    /// the encoded distance, the gain (literal cost minus match cost) and the average cost per
    /// byte, all zero when nothing qualifies.
    /// </summary>
    private int FindLongestMatch(int a, int[] b, int[] c, int[] d)
    {
        int[] literalCosts = new int[33];
        int remaining = this.buffer.Length - a;
        int bestLength = 0;
        int bestDistance = 0;
        int bestGain = 0;
        int bestCost = 0;
        int costCount = 0;
        if (remaining > 1)
        {
            int key = (this.buffer[a] & 255) << 8 | this.buffer[a + 1] & 255;
            MatchNode previous = null;
            int visited = 0;
            for (MatchNode node = this.hashTable[key]; node != null; node = node.next)
            {
                int position = node.position;
                int distance = a - position;
                // Chains run newest first, so once 256 nodes are visited or the distance passes
                // maxDistance, the rest of the chain is cut off and never searched again.
                if (++visited > 256 || distance > this.maxDistance)
                {
                    if (this.hashTable[key] == node)
                        this.hashTable[key] = null;
                    else
                        previous.next = null;
                    break;
                }
                // Capping at the distance keeps the match from reaching position a, and it is also
                // capped at the bytes left in the buffer.
                int maxLength = a - position;
                if (remaining < maxLength)
                    maxLength = remaining;
                if (maxLength >= 2)
                {
                    // The hash key already guarantees that the first two bytes agree, so
                    // comparison starts at offset 2.
                    position += 2;
                    int length = 2;

                    for (; length < maxLength && this.buffer[position] == this.buffer[a + length]; ++position, ++length)
                    {
                    }
                    if (length >= 2)
                    {
                        // Converts the raw distance to the encoded one; for example, a = 100 with
                        // the node at 90 and length 4 gives 10 − 4 + 1 = 7.
                        distance = distance - length + 1;
                        // Two-byte matches are kept only below encoded distance 512, in line with
                        // WriteLength subtracting 3 instead of 2 from 512 up.
                        if (distance <= this.planner.MaxDictionarySize && (length != 2 || distance < 512))
                        {
                            // A candidate is costed only if it is longer than the best, no
                            // farther, or nearly as long and within 8 times (16 times when at
                            // least as long) the best distance.
                            if (length > bestLength || distance <= bestDistance || length > bestLength - 2 && (distance <= bestDistance << 3 || length >= bestLength && distance <= bestDistance << 4))
                            {
                                int literalCost;
                                // literalCosts keeps running sums of literal depths for up to the
                                // first 32 bytes, extended lazily; beyond 32 the cost is
                                // extrapolated at the average rate, so 256 for 32 bytes gives 256
                                // + 8·8 = 320 for 40.
                                if (length > costCount)
                                {
                                    int limit = length > 32 ? 32 : length;
                                    for (int index = costCount; index < limit; ++index)
                                        literalCosts[index + 1] = literalCosts[index] + this.literalTree.GetDepth(this.buffer[a + index] & 255);
                                    costCount = limit;
                                    literalCost = length <= 32 ? literalCosts[length] : literalCosts[32] + literalCosts[32] / 32 * (length - 32);
                                }
                                else
                                    literalCost = literalCosts[length];
                                if (literalCost > bestGain)
                                {
                                    int digits = GetDistanceDigits(distance);
                                    int cost = this.GetLengthCost(length, distance, digits);
                                    // The distance cost is computed only if the match still beats
                                    // the best gain after subtracting digits << 16 along with the
                                    // length cost.
                                    if (literalCost - cost - (digits << 16) > bestGain)
                                    {
                                        cost += this.GetDistanceCost(distance, digits);
                                        int gain = literalCost - cost;
                                        if (gain > bestGain)
                                        {
                                            bestGain = gain;
                                            bestLength = length;
                                            bestDistance = distance;
                                            bestCost = cost;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                previous = node;
            }
        }
        // Average cost per byte, using integer division.
        d[0] = bestLength > 0 ? bestCost / bestLength : 0;
        b[0] = bestDistance;
        c[0] = bestGain;
        return bestLength;
    }

    /// <summary>
    /// Number of three-bit groups WriteDistance uses, derived from the highest set bit of a − 1.
    /// </summary>
    private static int GetDistanceDigits(int a)
    {
        return (HuffmanTree.HighestBitIndex(a - 1) + 2) / 3;
    }

    /// <summary>
    /// Writes the length minus its minimum (3 from distance 512 up, else 2); the top two bits, a
    /// continuation flag and the digit count c select a literal-tree symbol from 256 up in blocks
    /// of 8, then each further pair of bits goes to the length tree with its own flag.
    /// </summary>
    private void WriteLength(int a, int b, int c)
    {
        if (b >= 512)
            a -= 3;
        else
            a -= 2;

        int num1 = HuffmanTree.HighestBitIndex(a);
        // Rounds the bit width up to an even number of at least 2, so the value splits into
        // two-bit groups.
        int num2 = 2;
        while (num2 < num1)
            num2 += 2;
        int num3 = 1 << num2 - 1;
        int num4 = num1 > 2 ? 2 : 0;
        if ((a & num3) != 0)
            num4 |= 1;
        int num5 = num3 >> 1;
        int num6 = num4 << 1;
        if ((a & num5) != 0)
            num6 |= 1;
        int num7 = num5 >> 1;
        this.literalTree.UnwindPath(256 + num6 + (c - 1) * 8);
        for (int index = num1 - 2; index >= 1; index -= 2)
        {
            int num8 = index > 2 ? 2 : 0;
            if ((a & num7) != 0)
                num8 |= 1;
            int num9 = num7 >> 1;
            int num10 = num8 << 1;
            if ((a & num9) != 0)
                num10 |= 1;
            num7 = num9 >> 1;
            this.lengthTree.UnwindPath(num10);
        }
    }

    /// <summary>
    /// Follows WriteLength step for step but sums tree depths instead of writing; the two must stay
    /// alike, or the estimates stop matching the output.
    /// </summary>
    private int GetLengthCost(int a, int b, int c)
    {
        if (b >= 512)
            a -= 3;
        else
            a -= 2;
        int num1 = HuffmanTree.HighestBitIndex(a);
        int num2 = 2;
        while (num2 < num1)
            num2 += 2;
        int num3 = 1 << num2 - 1;
        int num4 = num1 > 2 ? 2 : 0;
        if ((a & num3) != 0)
            num4 |= 1;
        int num5 = num3 >> 1;
        int num6 = num4 << 1;
        if ((a & num5) != 0)
            num6 |= 1;
        int num7 = num5 >> 1;
        int num8 = this.literalTree.GetDepth(256 + num6 + (c - 1) * 8);
        for (int index = num1 - 2; index >= 1; index -= 2)
        {
            int num9 = index > 2 ? 2 : 0;
            if ((a & num7) != 0)
                num9 |= 1;
            int num10 = num7 >> 1;
            int num11 = num9 << 1;
            if ((a & num10) != 0)
                num11 |= 1;
            num7 = num10 >> 1;
            num8 += this.lengthTree.GetDepth(num11);
        }
        return num8;
    }

    /// <summary>
    /// Writes distance − 1 as b three-bit groups, most significant first; for example, a = 20 with
    /// b = 2 writes 2 and then 3, because 19 is 010 011.
    /// </summary>
    private void WriteDistance(int a, int b)
    {
        --a;
        int num1 = 7;
        for (int num2 = (b - 1) * 3; num2 >= 0; num2 -= 3)
            this.distanceTree.UnwindPath(a >> num2 & num1);
    }

    /// <summary>
    /// Walks the same groups as WriteDistance and sums their depths as the cost estimate.
    /// </summary>
    private int GetDistanceCost(int a, int b)
    {
        --a;
        int num1 = 0;
        int num2 = 7;
        for (int num3 = (b - 1) * 3; num3 >= 0; num3 -= 3)
            num1 += this.distanceTree.GetDepth(a >> num3 & num2);
        return num1;
    }

    /// <summary>
    /// Chain node holding the start of an indexed pair and the next older node.
    /// </summary>
    private sealed class MatchNode
    {
        public int position;
        public MatchNode next;
    }
}
/// <summary>
/// Visibility-style value handler whose output defaults to "auto"; "initial" is replaced by the
/// property text looked up for "hidden", and only "visible" or "hidden" pass through.
/// </summary>
sealed class FunctionValueHandler : ModelBase
{
    private string validValues = "||visible||hidden||";
    public FunctionValueHandler(string a, ReportElement b)
    {
        eqwd = a;
        target = b;
        key = "auto";
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        if (eqwd.Equals("initial")) eqwd = MarkupLoader.GetPropertyText(target.context, "hidden");


        // Wrapping the value in "||" on both sides makes only whole entries match, so "vis" is
        // rejected and the output stays "auto".
        if (UtilityHelpers.Contains(validValues, "||" + eqwd + "||", true))
            eqwe = eqwd;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {

    }
}
/// <summary>
/// Reads name records: a three-value header, then for each record its platform, encoding, language,
/// name ID, length and offset, storing the decoded strings in a 4×19 grid indexed by platform and
/// name ID.
/// </summary>
sealed class NameRecordTable : ScriptStep
{
    private Int32 format;

    private Int32 recordCount;

    private Int32 stringOffset;

    /// <summary>
    /// Slot [platform, nameID]; a later record for the same slot overwrites an earlier one.
    /// </summary>
    private String[,] names = new String[4, 19];
    public NameRecordTable()
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.String __ne961bedff80318a39f56d429()
    {
        return "ntbt";
    }

    public override void Perform()
    {
        this.format = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
        this.recordCount = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
        this.stringOffset = BinaryReader2.__nb244ee932f79ddd96ef55f5e();

        for (int i = 0; i < this.recordCount; i++)
        {
            Int32 getPlatformID = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            Int32 getEncodingID = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            Int32 getLanguageID = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            Int32 getNameID = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            Int32 getLength = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            Int32 getOffset = BinaryReader2.__nb244ee932f79ddd96ef55f5e();
            // The string data lies at stringOffset plus the record's own offset.
            BinaryReader2.__na8d79ad67e7c3fa86d12bcc9(); BinaryReader2.__n2136ea299f38cf5140485b43(this.stringOffset + getOffset);
            // Records with negative fields, or with a platform or name ID outside the grid, are
            // skipped after the same closing call that ends a normal record.
            if (getPlatformID < 0 || getNameID < 0 || getLength < 0 || getPlatformID >= this.names.GetLength(0) || getNameID >= this.names.GetLength(1)) { BinaryReader2.__n575bf5ca4dddcfdf65d04405(); continue; }
            Byte[] buffer = new Byte[getLength];
            // Decoding rules: platform 0 is read as big-endian UTF-16; platform 1 with encoding 0
            // as UTF-8, but only for language 0; platform 3 with encoding 1 as big-endian UTF-16,
            // but only for language 1033; any other pair uses Encoding.Default. Platform 1 or 3
            // records in other languages are read but not stored.
            BinaryReader2.__n22dcf839a09cae8c3c4a25b9(buffer); if (getPlatformID == 0) this.names[getPlatformID, getNameID] = System.Text.Encoding.BigEndianUnicode.GetString(buffer);
            else if (getPlatformID == 1 && getEncodingID == 0) { if (getLanguageID == 0) this.names[getPlatformID, getNameID] = System.Text.Encoding.GetEncoding("utf-8").GetString(buffer); }
            else if (getPlatformID == 3 && getEncodingID == 1) { if (getLanguageID == 1033) this.names[getPlatformID, getNameID] = System.Text.Encoding.BigEndianUnicode.GetString(buffer); }
            else this.names[getPlatformID, getNameID] = System.Text.Encoding.Default.GetString(buffer);
            BinaryReader2.__n575bf5ca4dddcfdf65d04405();
        }
    }

    /// <summary>
    /// Lists every filled slot as "(platform, nameID) = text" after a header line.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(base.ToString() + ":\r\n");
        builder.Append("\tCount=" + format.ToString());
        for (int i = 0; i < this.names.GetLength(0); i++)
        {
            for (int ii = 0; ii < this.names.GetLength(1); ii++)
            {
                if (this.names[i, ii] != null)
                {
                    builder.Append("\r\n\t(" + i.ToString() + ", " + ii.ToString() + ") =  " + this.names[i, ii]);
                }
            }
        }
        String rest = builder.ToString();
        return rest;
    }
}
