/*
 * Helpers for a document and text pipeline. ComponentRegistration describes one color-valued
 * property backed by a shared registry, and ErrorDescriptors is a static table pairing HTTP
 * statuses with code and description strings. SignatureRenderer walks a ChartNode's clusters and
 * label groups and concatenates each word rendered under the chosen Strategy; it also advances the
 * node's revision as it goes. ByteBuffer holds encoded bytes and exposes its members through
 * id-based dynamic dispatch. Decompressor expands a Huffman-coded LZ stream against a fixed preset
 * dictionary, with an optional run-length stage. StreamItemReader, FontEntry, ItemList2 and
 * VisibilityState are small holders and wrappers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Describes a color-valued property: it is always applicable, starts at
/// ValueCatalog.Palette.Default, and every instance hands out the same static registry.
/// </summary>
internal sealed class ComponentRegistration : PdfValueParser {
    /// <summary>
    /// Built once by the static constructor, so it is shared by every instance and by every caller
    /// of GetRegistry.
    /// </summary>
    private static Registry2<CssValue3> registry;
    static ComponentRegistration() {
        registry = new Registry2<CssValue3>();
        // Registers one entry under a decoded name, mapped to the same default palette value that
        // GetInitialValue returns.
        registry.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Default);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580725886);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.Color;
    }
    public override bool IsApplicable() {
        return true;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Default;
    }
    public override Registry2<CssValue3> GetRegistry() {
        return registry;
    }
}

/// <summary>
/// A pair of 16-bit values; the constructor sets both to zero.
/// </summary>
internal struct ShortPair {
    public short FirstValue;
    public short SecondValue;
    public ShortPair(nint handle) {
        FirstValue = 0;
        SecondValue = 0;
    }
}

/// <summary>
/// A static table of 17 ErrorInfo3 entries, each pairing a decoded code and description with an
/// HTTP status. The static constructor fills the table before any field is first read.
/// </summary>
internal static class ErrorDescriptors {
    public static ErrorInfo3 OkFirst;
    public static ErrorInfo3 OkSecond;
    public static ErrorInfo3 BadRequestFirst;
    public static ErrorInfo3 BadRequestSecond;
    public static ErrorInfo3 BadRequestThird;
    public static ErrorInfo3 BadRequestFourth;
    public static ErrorInfo3 ForbiddenFirst;
    public static ErrorInfo3 ForbiddenSecond;
    public static ErrorInfo3 ForbiddenThird;
    public static ErrorInfo3 NotFound;
    public static ErrorInfo3 MethodNotAllowed;
    public static ErrorInfo3 RequestTimeout;
    public static ErrorInfo3 Conflict;
    public static ErrorInfo3 RangeNotSatisfiable;
    public static ErrorInfo3 InternalServerError;
    public static ErrorInfo3 NotImplemented;
    public static ErrorInfo3 ServiceUnavailable;

    static ErrorDescriptors() {
        OkFirst = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551600),
            HttpStatusCode = HttpStatusCode.OK,
            Description = StringDecoder2.GetString(1579551494)
        };
        OkSecond = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551530),
            HttpStatusCode = HttpStatusCode.OK,
            Description = StringDecoder2.GetString(1579551537)
        };
        // Four entries share status 400 and three share 403, so callers must tell them apart by
        // Code, not by HttpStatusCode.
        BadRequestFirst = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1580488331),
            HttpStatusCode = HttpStatusCode.BadRequest,
            Description = StringDecoder2.GetString(1579551725)
        };
        BadRequestSecond = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551626),
            HttpStatusCode = HttpStatusCode.BadRequest,
            Description = StringDecoder2.GetString(1579551635)
        };
        BadRequestThird = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551326),
            HttpStatusCode = HttpStatusCode.BadRequest,
            Description = StringDecoder2.GetString(1579551331)
        };
        BadRequestFourth = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551277),
            HttpStatusCode = HttpStatusCode.BadRequest,
            Description = StringDecoder2.GetString(1579551294)
        };
        ForbiddenFirst = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551447),
            HttpStatusCode = HttpStatusCode.Forbidden,
            Description = StringDecoder2.GetString(1579551481)
        };
        ForbiddenSecond = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579551423),
            HttpStatusCode = HttpStatusCode.Forbidden,
            Description = StringDecoder2.GetString(1579554118)
        };
        ForbiddenThird = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554053),
            HttpStatusCode = HttpStatusCode.Forbidden,
            Description = StringDecoder2.GetString(1579554066)
        };
        NotFound = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554245),
            HttpStatusCode = HttpStatusCode.NotFound,
            Description = StringDecoder2.GetString(1579554262)
        };
        MethodNotAllowed = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554190),
            HttpStatusCode = HttpStatusCode.MethodNotAllowed,
            Description = StringDecoder2.GetString(1579554201)
        };
        RequestTimeout = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579553876),
            HttpStatusCode = HttpStatusCode.RequestTimeout,
            Description = StringDecoder2.GetString(1579553891)
        };
        Conflict = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579553818),
            HttpStatusCode = HttpStatusCode.Conflict,
            Description = StringDecoder2.GetString(1579553825)
        };
        // RequestedRangeNotSatisfiable is status 416.
        RangeNotSatisfiable = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554002),
            HttpStatusCode = HttpStatusCode.RequestedRangeNotSatisfiable,
            Description = StringDecoder2.GetString(1579554047)
        };
        InternalServerError = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579553982),
            HttpStatusCode = HttpStatusCode.InternalServerError,
            Description = StringDecoder2.GetString(1579554634)
        };
        NotImplemented = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554658),
            HttpStatusCode = HttpStatusCode.NotImplemented,
            Description = StringDecoder2.GetString(1579554569)
        };
        ServiceUnavailable = new ErrorInfo3 {
            Code = StringDecoder2.GetString(1579554592),
            HttpStatusCode = HttpStatusCode.ServiceUnavailable,
            Description = StringDecoder2.GetString(1579554763)
        };
    }
}

/// <summary>
/// Turns a chart node's label groups into one string. The markup for each word depends on the
/// Strategy, whether the node is collapsed, and a leading flag that is derived from the node's
/// revision counter.
/// </summary>
internal sealed class SignatureRenderer : DynamicMemberBase {
    public SignatureRenderer() {
        // Initialize has an empty body, so construction only runs the base constructor.
        Initialize(this);
    }
    protected static void Initialize(SignatureRenderer renderer) {
    }

    /// <summary>
    /// Loops over every Cluster in node.Entries and every LabelGroup in each cluster, and appends
    /// RenderItems output for each group. This mutates the node: for the Compact, Standard and
    /// Extended strategies, the revision goes up once for each group before the last bar, so a
    /// second call can give different output.
    /// </summary>
    public static string RenderSignature(Strategy strategy, ChartNode node, bool flag) {
        string result = string.Empty;
        // Group heads, and nodes for which HasOpenNode or HasSingleNodeFlag is true, render as an
        // empty string.
        if (node.IsGroupHead || node.HasOpenNode() || node.HasSingleNodeFlag()) {
            return string.Empty;
        }

        // Counts groups across all clusters and is never reset per cluster. Comparing it with
        // node.Bars.Count - 1 marks which group is the last bar.
        int index = 0;
        if (node.Entries != null) {
            DynamicArray<object> entries = node.Entries;
            for (int entryIndex = 0; entryIndex < entries.Count; entryIndex++) {
                Cluster cluster = (Cluster)entries[entryIndex];
                DynamicArray<object> groups = cluster.Groups;
                for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++) {
                    LabelGroup group = (LabelGroup)groups[groupIndex];
                    // For groups before the last bar, leading is true only when the revision is
                    // not 1 and this is not the first group. Example: with the revision starting
                    // at 1, group 0 gets leading false and the revision becomes 2; group 1 then
                    // gets leading true.
                    if (strategy == Strategy.Compact || strategy == Strategy.Standard || strategy == Strategy.Extended) {
                        if (index < node.Bars.Count - 1) {
                            result = StringOps.Concat(result, RenderItems(group.Words, node.GetIsCollapsed(), node.GetRevision() != 1 && index != 0, flag, strategy));
                            node.SetRevision(node.GetRevision() + 1);
                        }
                        else {
                            // Only the Standard strategy inserts this separator, and only before a
                            // last group that is not also the first.
                            if (strategy == Strategy.Standard && index != 0) {
                                result = StringOps.Concat(result, StringDecoder2.GetString(1580264947));
                            }

                            // The last group is leading once the revision has passed 1, which
                            // means at least one earlier group incremented it when it started at
                            // 1.
                            result = StringOps.Concat(result, RenderItems(group.Words, node.GetIsCollapsed(), node.GetRevision() > 1, flag, strategy));
                        }
                    }
                    else {
                        // Strategies other than Compact, Standard and Extended never pass a
                        // leading flag.
                        result = StringOps.Concat(result, RenderItems(group.Words, node.GetIsCollapsed(), false, flag, strategy));
                    }

                    // Uncollapsed nodes get the same separator after every group except the last
                    // bar. RenderItem also appends it for leading words.
                    if (!node.GetIsCollapsed() && index < node.Bars.Count - 1) {
                        result = StringOps.Concat(result, StringDecoder2.GetString(1580694430));
                    }

                    index++;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Renders each WordBox in turn. A collapsed node takes precedence over the strategy: every
    /// word goes through RenderItem, and leading is cleared after the first word, so only that word
    /// can be leading. Otherwise Modern emits raw text, Standard and Legacy go through RenderItem,
    /// and the remaining strategies emit normalized text.
    /// </summary>
    public static string RenderItems(DynamicArray<object> items, bool collapsed, bool leading, bool flag, Strategy strategy) {
        string result = string.Empty;
        for (int i = 0; i < items.Count; i++) {
            WordBox word = (WordBox)items[i];
            if (collapsed) {
                result = StringOps.Concat(result, TextEscaper.DescribeValue(RenderItem(word, leading, flag, strategy)));
                leading = false;
            }
            else if (strategy == Strategy.Modern) {
                result = StringOps.Concat(result, word.GetText());
            }
            else if (strategy == Strategy.Standard || strategy == Strategy.Legacy) {
                result = StringOps.Concat(result, TextEscaper.DescribeValue(RenderItem(word, leading, flag, strategy)));
            }
            else {
                result = StringOps.Concat(result, TextSanitizer.Normalize(word.GetText()));
            }
        }

        return result;
    }

    /// <summary>
    /// Builds the markup for one word. Empty text returns an empty accumulator. Modern and Legacy
    /// return the escaped text, and Standard returns a ReportService report. Any other strategy
    /// gets tagged output that reads several payload fields and wraps the normalized word text.
    /// </summary>
    public static TextAccumulator RenderItem(WordBox word, bool leading, bool flag, Strategy strategy) {
        TextAccumulator result = new TextAccumulator();
        string prefix;
        object payload = word.BuildPayload();
        if (word.GetText() == string.Empty) {
            return result;
        }

        if (strategy == Strategy.Modern || strategy == Strategy.Legacy) {
            string text = word.GetText();
            result.Builder.Append(TextEscaper.DescribeValue(text));
            return result;
        }
        else if (strategy == Strategy.Standard) {
            TextAccumulator report = ReportService.BuildReport(word);
            result.Builder.Append(TextEscaper.DescribeValue(report));
            return result;
        }

        // The prefix is always empty here, so every escaped prefix adds nothing between '<' and
        // the decoded tag text.
        prefix = string.Empty;
        result.Builder.Append('<');
        result.Builder.Append(TextEscaper.DescribeValue(prefix));
        result.Builder.Append(StringDecoder2.GetString(1579440981));
        result.Builder.Append(TextEscaper.DescribeValue(prefix));
        result.Builder.Append(StringDecoder2.GetString(1579441007));
        // The same numeric payload field is read once for each of the three FlagChecker tests.
        // Each test is separate, so more than one opening tag can be appended.
        if (FlagChecker.IsFirstGroup((int)StringOps.GetNumber(payload, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append('<');
            result.Builder.Append(TextEscaper.DescribeValue(prefix));
            result.Builder.Append(StringDecoder2.GetString(1579440992));
        }

        if (FlagChecker.IsSecondGroup((int)StringOps.GetNumber(payload, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append('<');
            result.Builder.Append(TextEscaper.DescribeValue(prefix));
            result.Builder.Append(StringDecoder2.GetString(1579441018));
        }

        if (FlagChecker.IsThirdGroup((int)StringOps.GetNumber(payload, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append('<');
            result.Builder.Append(TextEscaper.DescribeValue(prefix));
            result.Builder.Append(StringDecoder2.GetString(1579440908));
        }

        result.Builder.Append(StringDecoder2.GetString(1579440902));
        // A second payload number is formatted by PixelMath.FormatRoundedTenths before it is
        // escaped and appended.
        string color = PixelMath.FormatRoundedTenths(StringOps.GetNumber(payload, StringDecoder2.GetString(1580717151), 1280549057, true));
        result.Builder.Append(TextEscaper.DescribeValue(color));
        result.Builder.Append(StringDecoder2.GetString(1579440918));
        result.Builder.Append(StringDecoder2.GetString(1579440936));
        result.Builder.Append(TextEscaper.DescribeValue(StringOps.ToText(StringOps.GetValue(payload, StringDecoder2.GetString(1580593294), 1266519994, true))));
        result.Builder.Append(StringDecoder2.GetString(1579440918));
        // If the first payload field is truthy its fragment is used and the second field is not
        // checked; if neither is truthy, no fragment is added.
        if (StringOps.IsTruthy(StringOps.GetValue(word.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579440949));
        }
        else if (StringOps.IsTruthy(StringOps.GetValue(word.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579441104));
        }

        result.Builder.Append(StringDecoder2.GetString(1580694180));
        result.Builder.Append(TextEscaper.DescribeValue(prefix));
        result.Builder.Append(StringDecoder2.GetString(1579441007));
        // A leading word, or text that TextUtilities reports as containing a special character,
        // gets the first tag variant. A leading word also gets the group separator used in
        // RenderSignature.
        if (leading || TextUtilities.ContainsSpecialChar(word.GetText())) {
            result.Builder.Append('<');
            result.Builder.Append(TextEscaper.DescribeValue(prefix));
            result.Builder.Append(StringDecoder2.GetString(1579441037));
            if (leading) {
                result.Builder.Append(StringDecoder2.GetString(1580694430));
            }
        }
        else {
            result.Builder.Append('<');
            result.Builder.Append(TextEscaper.DescribeValue(prefix));
            result.Builder.Append(StringDecoder2.GetString(1579441043));
        }

        // The word text is normalized and escaped before it goes between the opening and closing
        // fragments.
        string normalized = TextSanitizer.Normalize(word.GetText());
        result.Builder.Append(TextEscaper.DescribeValue(normalized));
        result.Builder.Append(StringDecoder2.GetString(1580694180));
        result.Builder.Append(TextEscaper.DescribeValue(prefix));
        result.Builder.Append(StringDecoder2.GetString(1579441066));
        result.Builder.Append(TextEscaper.DescribeValue(prefix));
        result.Builder.Append(StringDecoder2.GetString(1579441087));
        return result;
    }
}

/// <summary>
/// A byte array paired with a logical Length. All bounds checks test Length, not Data.Length.
/// Buffers made by Allocate and FromString keep the two equal, but the dynamic setters can change
/// either one alone.
/// </summary>
internal sealed class ByteBuffer : DynamicMemberBase {
    public int Length;
    public byte[] Data;

    public ByteBuffer(int length, byte[] data) {
        Assign(this, length, data);
    }
    protected static void Assign(ByteBuffer buffer, int length, byte[] data) {
        buffer.Length = length;
        buffer.Data = data;
    }

    /// <summary>
    /// Returns a zero-filled buffer whose Length equals its array size.
    /// </summary>
    public static ByteBuffer Allocate(int length) {
        return new ByteBuffer(length, new byte[length]);
    }

    /// <summary>
    /// A null format, or identity 0, encodes as UTF-8, and identity 1 encodes as UTF-16
    /// little-endian (Encoding.Unicode). Only these two identities choose an encoding.
    /// </summary>
    public static ByteBuffer FromString(string text, ExportFormat2 format) {
        byte[] bytes = null;
        if (format == null) {
            bytes = Encoding.UTF8.GetBytes(text);
        }
        else {
            int identity = format.Identity;
            if (identity == 0) {
                bytes = Encoding.UTF8.GetBytes(text);
            }
            else if (identity == 1) {
                bytes = Encoding.Unicode.GetBytes(text);
            }
        }
        return new ByteBuffer(bytes.Length, bytes);
    }

    /// <summary>
    /// Both ranges must fit within the logical lengths. Example: with Length 10, targetIndex 8 and
    /// count 3, the end is 11, which is past 10, so the call throws the exception produced by
    /// WrappedException.Unwrap.
    /// </summary>
    public void CopyFrom(int targetIndex, ByteBuffer source, int sourceIndex, int count) {
        if (targetIndex < 0 || sourceIndex < 0 || count < 0 || targetIndex + count > Length || sourceIndex + count > source.Length) {
            throw (Exception)WrappedException.Unwrap(ValueKind3.IndexOutOfRange);
        }

        Array.Copy(source.Data, sourceIndex, Data, targetIndex, count);
    }

    /// <summary>
    /// Compares bytes in order and returns the difference at the first byte that differs (0x41
    /// against 0x43 gives -2). If one buffer is a prefix of the other, it returns the length
    /// difference, so "ab" against "abc" gives -1. Callers should use the sign, not the size, of
    /// the result.
    /// </summary>
    public int Compare(ByteBuffer other) {
        byte[] own = Data;
        byte[] others = other.Data;
        int n = Length < other.Length ? Length : other.Length;
        for (int i = 0; i < n; i++) {
            if (own[i] != others[i]) {
                return own[i] - others[i];
            }
        }

        return Length - other.Length;
    }

    /// <summary>
    /// Uses the same encoding choice as FromString, but an unknown identity returns null instead of
    /// a string.
    /// </summary>
    public string GetString(int offset, int count, ExportFormat2 format) {
        if (offset < 0 || count < 0 || offset + count > Length) {
            throw (Exception)WrappedException.Unwrap(ValueKind3.IndexOutOfRange);
        }

        if (format == null) {
            return Encoding.UTF8.GetString(Data, offset, count);
        }

        int identity = format.Identity;
        if (identity == 0) {
            return Encoding.UTF8.GetString(Data, offset, count);
        }
        if (identity == 1) {
            return Encoding.Unicode.GetString(Data, offset, count);
        }
        return null;
    }

    /// <summary>
    /// Always decodes as UTF-8 over the first Length bytes. A buffer holding UTF-16 bytes must be
    /// read with GetString and identity 1.
    /// </summary>
    public string ToText() {
        return Encoding.UTF8.GetString(Data, 0, Length);
    }

    /// <summary>
    /// A dynamic write with member id 520590566 sets Length; the cast truncates the double toward
    /// zero. Any other id is passed to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag) {
        if (id == 520590566) {
            Length = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    /// <summary>
    /// Id 98 replaces Data and id 520590566 sets Length. Neither write updates the other field, so
    /// a caller that swaps Data must also set Length.
    /// </summary>
    public override object SetValueWithFlag(string name, int id, object value, bool flag) {
        switch (id) {
        case 98:
            Data = (byte[])value;
            return value;
        case 520590566:
            Length = StringOps.ToInt32(value);
            return value;
        default:
            return base.SetValueWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// A dynamic read of a method id returns a TargetMethodBinding that carries this buffer and the
    /// same id, so a later Invoke with that id reaches the matching case. Ids 520590566 and 98
    /// return the fields directly.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third) {
        switch (id) {
        case 946786476:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
        case 1092171829:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579381366), 1092171829);
        case 520590566:
            return Length;
        case 226931207:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579381350), 226931207);
        case 57219237:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579423028), 57219237);
        case 98:
            return Data;
        default:
            return base.GetFlags(name, id, first, second, third);
        }
    }

    public override double GetNumberWithFlags(string name, int id, bool first, bool second) {
        if (id == 520590566) {
            return Length;
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    /// <summary>
    /// Uses the same ids as GetFlags. Arguments are converted or cast by position. For GetString,
    /// the format argument is optional; when it is absent the format is null, which gives UTF-8.
    /// </summary>
    public override object Invoke(string name, int id, object[] args) {
        switch (id) {
        case 946786476:
            return ToText();
        case 1092171829:
            CopyFrom(StringOps.ToInt32(args[0]), (ByteBuffer)args[1], StringOps.ToInt32(args[2]), StringOps.ToInt32(args[3]));
            return null;
        case 226931207:
            return GetString(StringOps.ToInt32(args[0]), StringOps.ToInt32(args[1]), (ExportFormat2)(args.Length > 2 ? args[2] : null));
        case 57219237:
            return Compare((ByteBuffer)args[0]);
        default:
            return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Adds two decoded member names before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1580711592));
        names.Add(StringDecoder2.GetString(1580726757));
        base.SetHandler(names);
    }

    public override string ToString() {
        return ToText();
    }
}

/// <summary>
/// Write ignores its message.
/// </summary>
internal sealed class NullLogger {
    internal static void Write(string message) {
    }
}

/// <summary>
/// Reads entries one at a time from an archive opened over the given stream. As with any
/// IEnumerator, MoveNext must return true before ReadText, WriteTo or ToMemoryStream can use the
/// current entry.
/// </summary>
internal sealed class StreamItemReader {
    private readonly ArchiveWriter2 archive;
    private readonly IEnumerator<PackageEntry> entries;

    public StreamItemReader(Stream stream) {
        archive = ArchiveWriter2.Open(stream);
        entries = archive.GetEnumerator();
    }

    public bool MoveNext() {
        return entries.MoveNext();
    }

    public string ReadText() {
        return GetCurrentEntry().ReadText();
    }

    /// <summary>
    /// Position is reset to 0 so the caller reads the copied entry from its start.
    /// </summary>
    public MemoryStream ToMemoryStream() {
        MemoryStream stream = new MemoryStream();
        WriteTo(stream);
        stream.Position = 0L;
        return stream;
    }

    public void WriteTo(Stream stream) {
        GetCurrentEntry().CopyTo(stream);
    }

    private PackageEntry GetCurrentEntry() {
        return entries.Current;
    }
}

/// <summary>
/// Font layout record. Name, simple flag, weight and items are fixed at construction; index, count,
/// offset, advance and scale can change. The items list is stored as passed, so the caller and this
/// object share it.
/// </summary>
internal sealed class FontEntry {
    private readonly string name;
    private int index;
    private int count;
    private double offset;
    private double advance;
    private readonly bool simple;
    private readonly double weight;
    private readonly List<TimingNode> items;
    /// <summary>
    /// Not set by the constructor, so it reads 0.0 until SetScale is called.
    /// </summary>
    private double scale;

    internal FontEntry(string name, int index, int count, double offset, double advance, bool simple, double weight, List<TimingNode> items) {
        this.name = name;
        SetIndex(index);
        SetCount(count);
        SetOffset(offset);
        SetAdvance(advance);
        this.simple = simple;
        this.weight = weight;
        this.items = items;
    }

    internal string GetName() {
        return name;
    }

    internal int GetIndex() {
        return index;
    }

    internal void SetIndex(int value) {
        index = value;
    }

    internal int GetCount() {
        return count;
    }

    internal void SetCount(int value) {
        count = value;
    }

    internal double GetOffset() {
        return offset;
    }

    internal void SetOffset(double value) {
        offset = value;
    }

    internal double GetAdvance() {
        return advance;
    }

    internal void SetAdvance(double value) {
        advance = value;
    }

    internal bool IsSimple() {
        return simple;
    }

    internal double GetWeight() {
        return weight;
    }

    internal List<TimingNode> GetItems() {
        return items;
    }

    internal double GetScale() {
        return scale;
    }

    internal void SetScale(double value) {
        scale = value;
    }

    /// <summary>
    /// Subtracts the same amount from both index and count, so their difference is unchanged.
    /// Example: index 10 and count 15 shifted by 4 become 6 and 11.
    /// </summary>
    internal void Shift(int amount) {
        SetIndex(GetIndex() - amount);
        SetCount(GetCount() - amount);
    }
}

/// <summary>
/// A thin List wrapper. Append and the indexer behave exactly like List's own Add and indexer, and
/// ToArrayCopy returns a new array.
/// </summary>
internal sealed class ItemList2 : List<TextSegment3> {
    public void Append(TextSegment3 item) {
        Add(item);
    }
    public new TextSegment3 this[int index] {
        get {
            return base[index];
        }
        set {
            base[index] = value;
        }
    }
    public TextSegment3[] ToArrayCopy() {
        return ToArray();
    }
}

/// <summary>
/// Expands a compressed buffer. The header is read in this order: a one-bit run-length flag, two
/// 8-symbol Huffman tables, a 24-bit output length, then a symbol table sized by DictionaryPlanner.
/// Decoded bytes are written after a fixed 7168-byte preset dictionary, and back-references may
/// point into that dictionary.
/// </summary>
internal sealed class Decompressor {
    private int outputLength;
    private HuffmanDecoder lengthDecoder;
    private HuffmanDecoder offsetDecoder;
    private HuffmanDecoder symbolDecoder;
    private DictionaryPlanner planner;
    private DecoderState state;

    /// <summary>
    /// The reads must stay in this order because each one consumes the next bits of the same
    /// BitReader2. State is reset for every call, so one instance can be reused.
    /// </summary>
    public byte[] Decompress(byte[] data) {
        BitReader2 reader = new BitReader2(data);
        bool runLengthEncoded = reader.ReadBit();
        state = default(DecoderState);
        state.mode = DecoderState.StateInitial;
        lengthDecoder = new HuffmanDecoder(reader, 8);
        offsetDecoder = new HuffmanDecoder(reader, 8);
        // A 24-bit field caps the decoded window content at 16,777,215 bytes.
        outputLength = reader.ReadBits(24);
        planner = new DictionaryPlanner(outputLength);
        symbolDecoder = new HuffmanDecoder(reader, planner.EndCode);
        return DecodeBody(runLengthEncoded);
    }

    /// <summary>
    /// The window is the preset dictionary followed by room for outputLength bytes, and decoding
    /// stops when the window is full. With the run-length stage on, the returned array can be
    /// longer or shorter than outputLength.
    /// </summary>
    private byte[] DecodeBody(bool runLengthEncoded) {
        byte value;
        int position = 7168;
        byte[] window = CreateDictionary(outputLength + 7168);
        byte[] result;
        using (MemoryStream output = new MemoryStream(outputLength)) {
            while (position < window.Length) {
                short symbol = symbolDecoder.DecodeSymbol();
                // Symbols below 256 are literal bytes. Three planner codes repeat the byte 2, 4 or
                // 6 positions back, and every other symbol starts a match.
                if (symbol < 256) {
                    value = (byte)symbol;
                }
                else if (symbol == planner.BaseCode) {
                    value = window[position - 2];
                }
                else if (symbol == planner.LengthCode) {
                    value = window[position - 4];
                }
                else if (symbol == planner.DistanceCode) {
                    value = window[position - 6];
                }
                else {
                    int distanceGroups;
                    int count = ReadCount(symbol, out distanceGroups);
                    int distance = ReadDistance(distanceGroups);
                    // Far matches, at distance 512 or more, copy one extra byte.
                    if (distance >= 512) {
                        count++;
                    }

                    // The last check keeps the copy start at zero or above, since start >= 0
                    // exactly when count <= position - distance + 1. The check before it stops the
                    // copy from running past the end of the window.
                    if (distance < 1 || count < 0 || count > window.Length - position || count > position - distance + 1) {
                        throw new InvalidDataException();
                    }

                    // The copied run ends at position - distance. Example: at position 8000 with
                    // distance 1 and count 3, start is 7997, so bytes 7997 to 7999 are copied to
                    // 8000 to 8002 and the source never overlaps the bytes being written.
                    int start = position - distance - count + 1;
                    for (int i = 0; i < count; i++) {
                        value = window[start + i];
                        window[position++] = value;
                        if (runLengthEncoded) {
                            EmitRunLength(ref state, value, output);
                        }
                        else {
                            output.WriteByte(value);
                        }
                    }

                    continue;
                }

                window[position++] = value;
                if (runLengthEncoded) {
                    EmitRunLength(ref state, value, output);
                }
                else {
                    output.WriteByte(value);
                }
            }

            // MemoryStream.ToArray still works after Close.
            output.Close();
            result = output.ToArray();
        }

        return result;
    }

    /// <summary>
    /// Run-length stage. The first byte it receives is stored as the escape byte and is not
    /// written. After that, any byte that differs from the escape byte is written as is. The escape
    /// byte is followed by a count: a count of 0 writes the escape byte itself, and any other count
    /// repeats the next byte that many times. Example: with escape 0xFF, FF 00 gives FF, and FF 05
    /// 41 gives five 0x41 bytes.
    /// </summary>
    private static void EmitRunLength(ref DecoderState state, byte value, MemoryStream output) {
        if (state.mode == DecoderState.StateNormal) {
            if (value == state.lastByte) {
                state.mode = DecoderState.StatePending;
                return;
            }
            output.WriteByte(value);
            return;
        }

        if (state.mode == DecoderState.StatePending) {
            state.repeatCount = value;
            if (value == 0) {
                output.WriteByte(state.lastByte);
                state.mode = DecoderState.StateNormal;
                return;
            }
            state.mode = DecoderState.StateRepeat;
            return;
        }

        if (state.mode == DecoderState.StateRepeat) {
            for (int i = state.repeatCount; i > 0; i--) {
                output.WriteByte(value);
            }
            state.mode = DecoderState.StateNormal;
            return;
        }

        // Reached only from StateInitial; this is the one place lastByte is set.
        state.lastByte = value;
        state.mode = DecoderState.StateNormal;
    }

    /// <summary>
    /// Fills the first 7168 bytes: 32 times 96 two-byte (high, low) pairs make 6144 bytes, then
    /// each value from 0 to 255 repeated four times makes 1024 bytes. Both loops end exactly at
    /// 7168, and the rest of the array stays zero until it is decoded.
    /// </summary>
    private static byte[] CreateDictionary(int size) {
        byte[] dictionary = new byte[size];
        int position = 0;
        for (int high = 0; high < 32; high++) {
            for (int low = 0; low < 96; low++) {
                dictionary[position++] = (byte)high;
                dictionary[position++] = (byte)low;
            }
        }

        for (int value = 0; position < 7168 && value < 256; value++) {
            dictionary[position++] = (byte)value;
            dictionary[position++] = (byte)value;
            dictionary[position++] = (byte)value;
            dictionary[position++] = (byte)value;
        }

        return dictionary;
    }

    /// <summary>
    /// Builds the distance from the given number of symbols, each shifted in as a 3-bit digit, then
    /// adds 1. Example: two digits 3 and 5 give (3 &lt;&lt; 3 | 5) + 1 = 30.
    /// </summary>
    private int ReadDistance(int groups) {
        int distance = 0;
        int remaining = groups;
        while (remaining > 0) {
            int bits = lengthDecoder.DecodeSymbol();
            distance <<= 3;
            distance |= bits;
            remaining--;
        }

        distance++;
        return distance;
    }

    /// <summary>
    /// The first chunk comes from the symbol. (symbol - 256) / 8 + 1 gives the number of distance
    /// digits, and its low three bits are the chunk. In each chunk, bit value 4 means another chunk
    /// follows from offsetDecoder, and the low two bits are appended to count. The result is count
    /// + 2. Example: symbol 269 gives 2 digits and chunk 5 (payload 1, continue); a next chunk of 2
    /// ends the count, so it is (1 &lt;&lt; 2 | 2) + 2 = 8.
    /// </summary>
    private int ReadCount(short symbol, out int distanceGroups) {
        distanceGroups = 0;
        int continuationBit = 4;
        bool first = symbol >= 0;
        int count = 0;
        int chunk;
        bool last;
        do {
            if (first) {
                chunk = symbol - 256;
                first = false;
                distanceGroups = chunk / 8 + 1;
                chunk %= 8;
            }
            else {
                chunk = offsetDecoder.DecodeSymbol();
            }

            last = (chunk & continuationBit) == 0;
            chunk &= ~continuationBit;
            count <<= 2;
            count |= chunk;
        }
        while (!last);
        count += 2;
        return count;
    }

    /// <summary>
    /// Mode values for the run-length stage. StateInitial waits for the escape byte, StatePending
    /// expects a count, and StateRepeat expects the byte to repeat.
    /// </summary>
    private struct DecoderState {
        public byte lastByte;
        public byte repeatCount;
        public byte mode;
        public static byte StateInitial = 100;
        public static byte StateNormal = 0;
        public static byte StatePending = 1;
        public static byte StateRepeat = 2;
    }
}

/// <summary>
/// Enabled starts false and visible starts true; the getters and setters change nothing else.
/// </summary>
internal sealed class VisibilityState {
    private bool enabled;
    private bool visible = true;

    public VisibilityState() {
    }

    public bool GetEnabled() {
        return enabled;
    }

    public void SetEnabled(bool value) {
        enabled = value;
    }

    public bool GetVisible() {
        return visible;
    }

    public void SetVisible(bool value) {
        visible = value;
    }
}
