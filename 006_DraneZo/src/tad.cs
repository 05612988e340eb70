/*
 * Groups small helpers for a document rendering and SVG serialization pipeline: layer mode and
 * name conversion, simple value holders, a file-backed payload source, a glyph group substitution
 * rule, a binary timing record, indentation measuring over text spans, a point list parser and a
 * type-to-formatter registry. The types share almost no state. GroupMatchRule.TryMatch picks a
 * group through FindGroup and then applies a resolved style to each of its items.
 * NumericListParser feeds numbers and exponents into its builder in node order.
 * SerializerRegistry's static constructor fills TypeRegistry7 before Serialize can look up a
 * formatter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DraneZo.Text;

/// <summary>
/// Converts between LayerInfoProvider.LayerType values and the names produced by StringDecoder2.
/// </summary>
internal static class AccessModeConverter {
    /// <summary>
    /// Returns null for None. A value outside the five listed cases falls out of the switch and
    /// throws ArgumentException.
    /// </summary>
    public static string GetModeName(LayerInfoProvider.LayerType mode) {
        switch (mode) {
            case LayerInfoProvider.LayerType.Default:
                return StringDecoder2.GetString(1580671978);
            case LayerInfoProvider.LayerType.Read:
                return StringDecoder2.GetString(1580671147);
            case LayerInfoProvider.LayerType.Write:
                return StringDecoder2.GetString(1580671163);
            case LayerInfoProvider.LayerType.ReadWrite:
                return StringDecoder2.GetString(1580296196);
            case LayerInfoProvider.LayerType.None:
                return null;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    /// <summary>
    /// Matches with exact, case-sensitive string equality. A null name matches nothing. On failure
    /// the out value is still set to Default, so callers must test the return value rather than the
    /// mode.
    /// </summary>
    public static bool TryParseMode(string name, out LayerInfoProvider.LayerType mode) {
        if (name == StringDecoder2.GetString(1580671978)) {
            mode = LayerInfoProvider.LayerType.Default;
            return true;
        }
        if (name == StringDecoder2.GetString(1580671147)) {
            mode = LayerInfoProvider.LayerType.Read;
            return true;
        }
        if (name == StringDecoder2.GetString(1580671163)) {
            mode = LayerInfoProvider.LayerType.Write;
            return true;
        }
        if (name == StringDecoder2.GetString(1580296196)) {
            mode = LayerInfoProvider.LayerType.ReadWrite;
            return true;
        }
        if (name == StringDecoder2.GetString(1580666726)) {
            mode = LayerInfoProvider.LayerType.None;
            return true;
        }
        mode = LayerInfoProvider.LayerType.Default;
        return false;
    }

    /// <summary>
    /// The name must not be null, because ToLower is called on it first; lowering uses the current
    /// culture.
    /// </summary>
    public static bool TryParseModeIgnoreCase(string name, out LayerInfoProvider.LayerType mode) {
        string lowered = name.ToLower();
        if (lowered == StringDecoder2.GetString(1580671978)) {
            mode = LayerInfoProvider.LayerType.Default;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580671147)) {
            mode = LayerInfoProvider.LayerType.Read;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580296239)) {
            mode = LayerInfoProvider.LayerType.Write;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580296243)) {
            mode = LayerInfoProvider.LayerType.ReadWrite;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580666726)) {
            mode = LayerInfoProvider.LayerType.None;
            return true;
        }
        mode = LayerInfoProvider.LayerType.Default;
        return false;
    }
}

/// <summary>
/// Carries one TextFragment to event handlers; the fragment is fixed at construction.
/// </summary>
internal sealed class TextFragmentEventArgs : EventArgs {
    private readonly TextFragment _fragment;

    public TextFragmentEventArgs(TextFragment fragment) {
        _fragment = fragment;
    }

    public TextFragment Fragment() {
        return _fragment;
    }
}

/// <summary>
/// Base for item sources that wrap and own a DomDocument, which Dispose releases.
/// </summary>
internal abstract class EnumerableSourceBase : IDisposable {
    private DomDocument _innerSource;

    /// <summary>
    /// Subclasses produce the items; the public overload below passes this instance as source.
    /// </summary>
    public abstract IEnumerable<RenderableBase2> EnumerateItems(IPrintSession session, EnumerableSourceBase source);

    protected EnumerableSourceBase(DomDocument innerSource) {
        SetInnerSource(innerSource);
    }

    public virtual DomDocument InnerSource() {
        return _innerSource;
    }

    private void SetInnerSource(DomDocument innerSource) {
        _innerSource = innerSource;
    }

    /// <summary>
    /// Empty hooks that subclasses may override to act around enumeration.
    /// </summary>
    public virtual void OnStart(IPrintSession session) {
    }

    public virtual void OnEnd(IPrintSession session) {
    }

    public IEnumerable<RenderableBase2> EnumerateItems(IPrintSession session) {
        return EnumerateItems(session, this);
    }

    /// <summary>
    /// Goes through the virtual InnerSource accessor, so an override of it decides which document
    /// gets disposed; a null document is skipped.
    /// </summary>
    public void Dispose() {
        if (InnerSource() != null) {
            InnerSource().Dispose();
        }
    }
}

/// <summary>
/// Holds two channel states and a flag exactly as given; there are no setters.
/// </summary>
internal sealed class SegmentBounds {
    private IChannelState _first;
    private IChannelState _second;
    private bool _flag;

    public SegmentBounds(IChannelState first, IChannelState second, bool flag) {
        _first = first;
        _second = second;
        _flag = flag;
    }

    public IChannelState First() {
        return _first;
    }

    public IChannelState Second() {
        return _second;
    }

    public bool Flag() {
        return _flag;
    }
}

/// <summary>
/// Payload source backed by a file path, reporting its kind as ContentKind.File.
/// </summary>
internal sealed class FileContentSource : IFilePathSource, IPayloadSource {
    private readonly string _path;

    public FileContentSource(string path) {
        _path = path;
    }

    public string FilePath() {
        return _path;
    }

    public ContentKind GetPayload() {
        return ContentKind.File;
    }

    /// <summary>
    /// Opens the file for reading each time it is called; the caller owns and must dispose the
    /// returned stream.
    /// </summary>
    public Stream OpenStream() {
        return File.OpenRead(FilePath());
    }

    /// <summary>
    /// Clamps the length to int.MaxValue, so a 3 GB file reports 2147483647. A null or missing path
    /// reports 0 instead of throwing.
    /// </summary>
    public int GetPayloadSize() {
        if (Exists()) {
            return (int)System.Math.Min(new FileInfo(FilePath()).Length, int.MaxValue);
        }
        return 0;
    }

    /// <summary>
    /// A null path returns false without touching the file system.
    /// </summary>
    public bool Exists() {
        if (FilePath() == null) {
            return false;
        }
        return File.Exists(FilePath());
    }
}

/// <summary>
/// Substitution rule that matches a run of glyphs against candidate groups and applies a style to
/// each item of the winning group.
/// </summary>
internal sealed class GroupMatchRule : IBoundsCheck {
    private readonly BuildOptions _options;
    private readonly MessageBase _message;
    private readonly IStyleResolver4 _styleResolver;
    private readonly ItemCollection17 _collection;

    internal GroupMatchRule(ItemCollection17 collection, MessageBase message, BuildOptions options, IStyleResolver4 styleResolver) {
        _collection = collection;
        _message = message;
        _styleResolver = styleResolver;
        _options = options;
    }

    /// <summary>
    /// The glyph at index must have a char code in the owner set; its position in Host selects the
    /// candidate list. For each item of the matched group, the style is resolved from the item key
    /// and applied at index plus the item offset, bounded by index plus group length. Then index
    /// moves to the group's last glyph so the caller's loop step passes it: index 5 with length 3
    /// leaves index at 7.
    /// </summary>
    public bool TryMatch(GlyphRunBuilder2 glyphs, ref int index) {
        if (!_collection.Owner().Contains(glyphs.GetGlyph(index).GetCharCode())) {
            return false;
        }
        int groupIndex = _collection.Host().IndexOf(glyphs.GetGlyph(index).GetCharCode());
        GlyphSequence group = FindGroup(glyphs, index, groupIndex);
        if (group == null) {
            return false;
        }
        for (int i = 0; i < group.GetCount(); i++) {
            int position = index + group.GetItem(i).GetOffset();
            // Stops with an error naming the item number and kind when an item offset reaches past
            // the glyph count.
            if (position > glyphs.GetGlyphCount()) {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580480346), i, _collection.GetKindName()));
            }
            // position is passed by ref, so Apply may move it; it is recomputed from the offset
            // for each item.
            _styleResolver.Resolve(_options, group.GetItem(i).GetKey()).Apply(glyphs, ref position, index + group.GetLength());
        }
        index = index + (group.GetLength() - 1);
        return true;
    }

    /// <summary>
    /// The first glyph is already identified by groupIndex, so candidates are compared from index +
    /// 1. The first candidate that matches wins, which makes candidate order significant. A null
    /// list means no match.
    /// </summary>
    private GlyphSequence FindGroup(GlyphRunBuilder2 glyphs, int index, int groupIndex) {
        RecordCollection<GlyphSequence> candidates = _collection[groupIndex];
        if (candidates == null) {
            return null;
        }
        foreach (GlyphSequence candidate in candidates.GetItemsArray()) {
            if (PatternMatcher3.MatchWithTranslator(glyphs, index + 1, candidate.GetGlyphs(), _collection.Host(), true)) {
                return candidate;
            }
        }
        return null;
    }
}

/// <summary>
/// Binary record holding a PackedHeader3 followed by six 32-bit values.
/// </summary>
internal sealed class TimingStatistics : BinaryRecord10 {
    private PackedHeader3 _header;
    private long _start;
    private long _end;
    private long _length;
    private long _step;
    private long _limit;
    private long _extent;

    public TimingStatistics() {
        _header = new PackedHeader3();
    }

    internal PackedHeader3 Header() {
        return _header;
    }

    public long Start() {
        return _start;
    }

    public void SetStart(long value) {
        _start = value;
    }

    public long End() {
        return _end;
    }

    public void SetEnd(long value) {
        _end = value;
    }

    public long Length() {
        return _length;
    }

    public void SetLength(long value) {
        _length = value;
    }

    public long Step() {
        return _step;
    }

    public void SetStep(long value) {
        _step = value;
    }

    public long Limit() {
        return _limit;
    }

    public void SetLimit(long value) {
        _limit = value;
    }

    public long Extent() {
        return _extent;
    }

    public void SetExtent(long value) {
        _extent = value;
    }

    /// <summary>
    /// Reads the header, then six unsigned 32-bit values into the long fields. This order must
    /// mirror WriteContent exactly, or records will not round-trip.
    /// </summary>
    protected override void ReadContent(BinaryReader reader) {
        Header().ReadFrom(reader);
        SetStart(BinaryHelper.ReadUInt32(reader));
        SetEnd(BinaryHelper.ReadUInt32(reader));
        SetLength(BinaryHelper.ReadUInt32(reader));
        SetStep(BinaryHelper.ReadUInt32(reader));
        SetLimit(BinaryHelper.ReadUInt32(reader));
        SetExtent(BinaryHelper.ReadUInt32(reader));
    }

    /// <summary>
    /// Writes the fields in the same order ReadContent reads them.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer) {
        Header().WriteTo(writer);
        BinaryHelper.WriteInt32(writer, Start());
        BinaryHelper.WriteInt32(writer, End());
        BinaryHelper.WriteInt32(writer, Length());
        BinaryHelper.WriteInt32(writer, Step());
        BinaryHelper.WriteInt32(writer, Limit());
        BinaryHelper.WriteInt32(writer, Extent());
    }
}

/// <summary>
/// Compares identifier nodes by name with ordinal, case-sensitive equality. Two null nodes, or two
/// null names, count as equal.
/// </summary>
internal sealed class OrdinalNameComparer : IEqualityComparer<PrivateIdentifierNode> {
    internal static readonly OrdinalNameComparer Instance = new OrdinalNameComparer();

    public bool Equals(PrivateIdentifierNode x, PrivateIdentifierNode y) {
        string xName = x != null ? x.GetIdentifierName() : null;
        string yName = y != null ? y.GetIdentifierName() : null;
        return string.Equals(xName, yName, StringComparison.Ordinal);
    }

    /// <summary>
    /// Hashes with the same ordinal comparer so that nodes Equals treats as equal get equal hash
    /// codes.
    /// </summary>
    public int GetHashCode(PrivateIdentifierNode obj) {
        return StringComparer.Ordinal.GetHashCode(obj.GetIdentifierName());
    }
}

/// <summary>
/// Collects parsed numbers as SvgNumber values and returns the live list itself as its value.
/// </summary>
internal sealed class ScaledValueSeries : ValueHolder25<List<SvgNumber>> {
    private readonly List<SvgNumber> _values = new List<SvgNumber>();

    public ScaledValueSeries(DocumentSession2 session) : base(session) {
    }

    public void AddValue(float value) {
        _values.Add(new SvgNumber(value));
    }

    /// <summary>
    /// Applies an exponent to the most recently added value: 1.5 with exponent 3 becomes 1500. At
    /// least one value must have been added, or indexing the empty list throws.
    /// </summary>
    public void ScaleLast(long exponent) {
        SvgNumber last = _values[_values.Count - 1];
        last.Value = last.Value * (float)Math.Pow(10d, exponent);
    }

    public override List<SvgNumber> GetValue() {
        return _values;
    }
}

/// <summary>
/// Declares a single float field type for the record reader, which subclasses read back as
/// floatValues[0].
/// </summary>
internal abstract class FloatTypeProviderBase : RecordReaderBase2 {
    protected override List<Type> GetFieldTypes() {
        return new List<Type>() { typeof(float) };
    }
}

/// <summary>
/// Stores rectangle edges plus two strings exactly as passed; no ordering between left and right or
/// top and bottom is checked.
/// </summary>
internal sealed class LayoutMetrics5 {
    private readonly int _left;
    private readonly int _top;
    private readonly int _right;
    private readonly int _bottom;
    private readonly string _label;
    private readonly string _tag;

    internal LayoutMetrics5(int left, int top, int right, int bottom, string label, string tag) {
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
        _label = label;
        _tag = tag;
    }

    internal int Left() {
        return _left;
    }

    internal int Top() {
        return _top;
    }

    internal int Right() {
        return _right;
    }

    internal int Bottom() {
        return _bottom;
    }

    internal string Label() {
        return _label;
    }
}

internal static partial class TextExtensions3 {
    /// <summary>
    /// Applies four replacements in sequence, each on the previous result, so reordering them can
    /// change the output if one replacement produces text another one matches.
    /// </summary>
    public static string SanitizeFileName(this string text) {
        return text.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167))
            .Replace(StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1580633887))
            .Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155))
            .Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580669172));
    }

    /// <summary>
    /// Escapes with Uri.EscapeUriString, then applies two further replacements to the escaped text.
    /// </summary>
    public static string ToUrlSafe(this string text) {
        return Uri.EscapeUriString(text)
            .Replace(StringDecoder2.GetString(1580709942), StringDecoder2.GetString(1580254716))
            .Replace(StringDecoder2.GetString(1580709332), StringDecoder2.GetString(1580254710));
    }

    /// <summary>
    /// Renders the node to a string, then delegates to the string overload of ToPlainText.
    /// </summary>
    public static string ToPlainText(this TreeNode18 node) {
        using (StringWriter writer = new StringWriter()) {
            node.WriteTo(writer);
            return ToPlainText(writer.ToString());
        }
    }

    /// <summary>
    /// Counts the column reached by leading whitespace. Tab and vertical tab jump to the next
    /// multiple of 4, other space characters add one, and the first non-space character or a '\0'
    /// from the cursor stops the scan. For " \t  x": the space gives 1, the tab 4, two spaces 6,
    /// then x stops the scan, returning 6.
    /// </summary>
    public static int MeasureIndent(this TextBuffer text) {
        int column = 0;
        using (TextCursor cursor = new TextCursor(text)) {
            char c;
            while ((c = cursor.NextChar()) != 0) {
                if (c == '\t' || c == '\v') {
                    column = column + (4 - column % 4);
                    continue;
                }
                if (!CharClass.IsSpaceChar(c)) {
                    break;
                }
                column++;
            }
        }
        return column;
    }

    /// <summary>
    /// Measures indentation over the element's own span of its source text.
    /// </summary>
    public static int MeasureIndent(this VisitableElement element) {
        using (TextBuffer slice = element.GetSource().Slice(element.GetSpan())) {
            return MeasureIndent(slice);
        }
    }

    /// <summary>
    /// Removes leading whitespace up to column 4, counting from the given starting column, and
    /// returns the rest of the span. Spaces are written first when a tab overshoots that stop. From
    /// column 0, "\tfoo" gives "foo". From column 2, the tab's remainder is 2, so "\tfoo" gives "
    /// foo". From column 0, "  foo" stops at f and gives "foo".
    /// </summary>
    public static string GetTabPadding(this VisitableElement element, int column) {
        int consumed = 0;
        using (StringWriter writer = new StringWriter()) {
            using (TextBuffer slice = element.GetSource().Slice(element.GetSpan())) {
                using (TextCursor cursor = new TextCursor(slice)) {
                    int remainder = 0;
                    char c;
                    while ((c = cursor.NextChar()) != 0) {
                        if (c == '\t' || c == '\v') {
                            remainder = column % 4;
                            column += 4 - remainder;
                            consumed++;
                        } else {
                            if (!CharClass.IsSpaceChar(c)) {
                                break;
                            }
                            column++;
                            consumed++;
                        }
                        // Only an exact landing on column 4 ends the loop here; a starting column
                        // above 4 never lands on it, so all leading whitespace is consumed.
                        if (column == 4) {
                            if (remainder == 0) {
                                break;
                            }
                            writer.Write(new string(' ', remainder));
                            break;
                        }
                    }
                    IndexRange span = element.GetSpan();
                    // consumed counts characters, not columns, so the kept text starts that many
                    // characters after the span start and runs to the span end.
                    int start = IndexRange.FromStartLength(span.GetStart(), consumed).GetEnd();
                    span = element.GetSpan();
                    IndexRange rest = IndexRange.FromStartEnd(start, span.GetEnd());
                    writer.Write(element.GetSource().GetText(rest));
                    return writer.ToString();
                }
            }
        }
    }
}

/// <summary>
/// Block-scoped text operator that wraps a ValueRenderer; the private constructor leaves Create as
/// the only way to build one.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Block)]
internal sealed class DocumentWriterNode : TextOperatorBase {
    private readonly ValueRenderer _writer;

    private DocumentWriterNode(Exporter exporter, ValueRenderer writer, TextBuffer source, IndexRange span) : base(exporter, source, span) {
        _writer = writer;
    }

    internal override string GetNodeName() {
        return StringDecoder2.GetString(1580268699);
    }

    internal static DocumentWriterNode Create(Exporter exporter, ValueRenderer writer, TextBuffer source, IndexRange span) {
        return new DocumentWriterNode(exporter, writer, source, span);
    }

    public ValueRenderer Writer() {
        return _writer;
    }

    /// <summary>
    /// Dispatches to VisitAnnotation rather than a method named for this node type.
    /// </summary>
    public override void Accept(NodeVisitor7 visitor) {
        visitor.VisitAnnotation(this);
    }

    /// <summary>
    /// Writes the renderer's output before the Format() result; swapping them changes the emitted
    /// text.
    /// </summary>
    protected override void WriteChildren(NotifyingTextWriter output) {
        _writer.WriteTo(output);
        output.Write(Format());
    }
}

/// <summary>
/// SVG element node that also records a parent element set from outside.
/// </summary>
internal sealed class NodeWithParent : SvgElementNode {
    private SvgElementNode _parent;

    internal SvgElementNode Parent() {
        return _parent;
    }

    internal void SetParent(SvgElementNode parent) {
        _parent = parent;
    }

    /// <summary>
    /// Sets this node as owner of each input from the base list on every call, before returning
    /// that same list.
    /// </summary>
    public override List<GlyphInfo2> GetInputs() {
        List<GlyphInfo2> inputs = base.GetInputs();
        foreach (GlyphInfo2 input in inputs) {
            input.SetOwner(this);
        }
        return inputs;
    }
}

/// <summary>
/// Parses a note record into a list of points through a PointListBuilder.
/// </summary>
internal sealed class NumericListParser : SourceResolver<List<SvgPoint>> {
    public override ValueHolder25<List<SvgPoint>> CreateBuilder(DocumentSession2 session) {
        return new PointListBuilder(session);
    }

    /// <summary>
    /// With no note record, returns the empty value of a fresh builder. Otherwise it walks the
    /// nodes in order and chooses by each node's child count. 17 parses a float, and 24 parses an
    /// integer added as a value. 15 drops the text's first character and passes the remaining
    /// integer to ScaleLast, so a one-character prefix followed by 3 scales the previous value by
    /// 1000. Any other count ends parsing and returns what was gathered. Parsing uses
    /// Resources2.Culture, and malformed text throws.
    /// </summary>
    public override List<SvgPoint> Resolve(DocumentSession2 session, GrammarParser2 parser) {
        WrapperNode2 record = parser.GetNoteRecord();
        PointListBuilder builder = (PointListBuilder)CreateBuilder(session);
        if (record == null) {
            return builder.GetValue();
        }
        NodeResolver resolver = NodeResolver.Create(record);
        do {
            switch (resolver.Current().ChildCount()) {
                case 17:
                    builder.AddValue(float.Parse(resolver.Current().TextValue(), Resources2.Culture));
                    break;
                case 24:
                    builder.AddValue(long.Parse(resolver.Current().TextValue(), Resources2.Culture));
                    break;
                case 15:
                    builder.ScaleLast(long.Parse(resolver.Current().TextValue().Substring(1), Resources2.Culture));
                    break;
                default:
                    return builder.GetValue();
            }
        } while (resolver.MoveNext());
        return builder.GetValue();
    }
}

/// <summary>
/// Builds an absolute horizontal lineto segment from the single float read by the base.
/// </summary>
internal sealed class FloatTypeCreator : FloatTypeProviderBase {
    protected override PathSeg CreateSegment() {
        return new SVGPathSegLinetoHorizontalAbs(floatValues[0]);
    }
}

/// <summary>
/// Maps value types to formatters in TypeRegistry7&lt;IFormatter2&gt;. The static constructor runs
/// once, before Serialize first runs.
/// </summary>
internal static class SerializerRegistry {
    static SerializerRegistry() {
        Register<BoolPredicate>(new SvgLengthFormatter());
        Register<AnimatedNumber>(new ValueSourceSelector());
        Register<LengthBinder>(new AnimatedValueResolver());
        Register<SVGAnimatedAngle>(new AnimatedLengthFormatter());
        Register<AnimatedInteger>(new LongValueFormatter());
        Register<MappingState>(new AnimatedValueResolver2());
        Register<SvgAnimatedString>(new AnimatedStringFormatter());
        Register<AnimatedNumberList3>(new ListValueFormatter());
        Register<AnimatedLengthList>(new AnimatedStringResolver2());
        Register<SelectorQuery>(new AnimatedLengthConverter());
        Register<CombinedMap>(new AnimatedStringResolver());
        Register<Pipeline>(new AnimatableFormatter());
        Register<AnimatedPreserveAspectRatio>(new AnimatedLengthResolver());
        Register<IEnumerable<AnimatedNumber>>(new SpacedJoiner());
        Register<IEnumerable<AnimatedInteger>>(new WordJoiner());
        Register<bool>(new FlagFormatter());
        Register<float>(new FloatFormatter());
        Register<long>(new LongFormatter());
        Register<ushort>(new UShortFormatter());
        Register<double>(new InvariantDoubleFormatter());
        Register<SvgAspectRatio>(new DictionaryHelper());
        Register<SvgPoint>(new PointTextFormatter());
        Register<LengthValue>(new StringValueFormatter());
        Register<SvgAngle>(new ValueFormatter3());
        Register<SvgRectangle>(new BoundsFormatter());
        Register<string>(new StringTransform());
        Register<SvgNumberList>(new NumberListFormatter());
        Register<LengthList>(new LengthListFormatter());
        Register<PathList>(new PathListFormatter());
        Register<TransformList>(new TransformListFormatter());
        Register<SvgPathSegList>(new PathSegListFormatter());
        Register<SvgStringList>(new StringListFormatter());
        Register<SvgNumber>(new FloatFormatter2());
        Register<SvgTransform>(new PathSegmentFormatter2());
        Register<PathSeg>(new PathDataSerializer());
        Register<MoveToAbsSegment>(new PathDataFormatter2());
        Register<RelativeMoveToSegment>(new MoveToRelFormatter());
        Register<VerticalLinetoSegment>(new VerticalLinetoFormatter());
        Register<VerticalLineToRel>(new PathSegmentFormatter11());
        Register<FloatPoint3>(new PathSegmentFormatter9());
        Register<Angle>(new PathSegFormatter());
        Register<SVGPathSegLinetoHorizontalAbs>(new PathSegmentFormatter8());
        Register<SvgPathSegLinetoHorizontalRel>(new PathSegmentFormatter3());
        Register<PathSegCurvetoQuadraticSmoothAbs>(new PathSegmentFormatter5());
        Register<CurvetoQuadraticSmoothRelSegment>(new PathSegmentFormatter7());
        Register<CurvetoQuadraticAbsSegment>(new PathSegmentFormatter4());
        Register<QuadraticRelSegment>(new QuadraticRelFormatter());
        Register<PathSegCubicSmoothAbs>(new QuadraticAbsFormatter());
        Register<CubicSmoothRelSegment>(new PathSegmentFormatter6());
        Register<PathSegCurvetoCubicAbs>(new PathDataFormatter());
        Register<CurvetoCubicRelSegment>(new PathDataFormatter3());
        Register<ClosePathSegment>(new PathSegmentFormatter());
        Register<ArcAbsPathSegment>(new SvgPathSegmentFormatter());
        Register<SvgPathSegArcRel>(new PathSegmentFormatter10());
        Register<SvgMatrix>(new MatrixFormatter());
        Register<BlendMode5>(new AnimatedShortResolver());
    }

    /// <summary>
    /// Narrows registration to formatters typed for T, so a formatter cannot be filed under the
    /// wrong type.
    /// </summary>
    private static void Register<T>(IGenericFormatter<T> formatter) {
        TypeRegistry7<IFormatter2>.Register<T>(formatter);
    }

    /// <summary>
    /// Looks the formatter up by the static type argument T, not the runtime type.
    /// Serialize&lt;PathSeg&gt; on a MoveToAbsSegment therefore uses PathDataSerializer rather than
    /// PathDataFormatter2.
    /// </summary>
    public static string Serialize<T>(T value, TextState2 state) {
        IFormatter2 formatter = TypeRegistry7<IFormatter2>.Get<T>();
        return formatter.Format(value, state);
    }

    /// <summary>
    /// Formats with default(TextState2) as the text state.
    /// </summary>
    public static string Serialize<T>(T value) {
        return Serialize<T>(value, default(TextState2));
    }
}
