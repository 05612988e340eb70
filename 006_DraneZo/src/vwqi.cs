using DraneZo;
internal sealed class ChunkOffsetWriter : StatePacketEncoder
{
    protected override void WriteBody(ScanSettings settings, long baseOffset)
    {
        if (parentLink == null)
        {
            if (!state.GetIsInitialized())
            {
                session.markerOffset = output.GetPosition() - baseOffset;
                // The marker offset is taken before the marker is written, so it points at the
                // start of its five-byte value, relative to baseOffset. For example, with the
                // output at 120 and baseOffset 100 it is stored as 20.
                WriteMarker(0, 16, false);
            }
            else
            {
                // -1 records that no marker was written when the state is already initialized.
                session.markerOffset = -1;
            }
            session.startOffset = output.GetPosition() - baseOffset;
            WriteMarker(0, 15, false);
            session.endOffset = output.GetPosition() - baseOffset;
            WriteMarker(0, 17, false);
            // WriteTable returns an absolute stream position, so baseOffset is subtracted here to
            // make it relative like the other session offsets. tableCount is cast to int before it
            // is written.
            session.tableOffset = WriteTable(0, (int)session.tableCount) - baseOffset;
            // The two extra markers are written only when the state is initialized and the owner
            // has an extension. Unlike the others, they pass true as the operator flag.
            if (state.GetIsInitialized() && session.owner.GetExtension() != null)
            {
                session.extraStartOffset = output.GetPosition() - baseOffset;
                WriteMarker(0, 36, true);
                session.extraEndOffset = output.GetPosition() - baseOffset;
                WriteMarker(0, 37, true);
                return;
            }
        }
        else
        {
            // A linked writer records only the table offset for its own entry in session.links. It
            // writes none of the markers that the top-level branch writes.
            session.links[linkIndex].tableOffset = WriteTable(0, (int)session.links[linkIndex].tableCount) - baseOffset;
        }
    }
    /// <summary>
    /// The value is cast to int before it becomes five bytes, so a long outside the int range would
    /// be truncated. Every call in this class passes 0, so the bytes are a placeholder that
    /// precedes the operator code.
    /// </summary>
    private void WriteMarker(long value, byte code, bool flag)
    {
        byte[] bytes = PdfUtils.ToFiveByteArray((int)value);
        output.Write(bytes);
        WriteOperator(code, flag);
    }
    private long WriteTable(int value, int count)
    {
        // The count is emitted before the position is captured. The returned position therefore
        // points at the five-byte placeholder after the count, not at the count itself.
        EmitInteger(count);
        long currentPosition = output.GetPosition();
        WriteMarker(value, 18, false);
        return currentPosition;
    }
}
internal sealed class DiagnosticsSink
{
    private bool enabled = false;
    public bool GetEnabled() { return enabled; }
    public void SetEnabled(bool value)
    {
        enabled = value;
    }
    /// <summary>
    /// Report hands this sink and the message to the invoker from ResourceLoader7, along with its
    /// stream, an identifier string and a context array.
    /// </summary>
    public void Report(string s)
    {
        object[] args = new object[] { this, s };
        // GetCallingAssembly returns the assembly of the method that called Report, and it is
        // passed as the invocation context.
        object[] context = new object[] { System.Reflection.Assembly.GetCallingAssembly() };
        ResourceLoader7.GetInvoker().InvokeWithContext(ResourceLoader7.GetStream(), "0Q(W@Ci+'%", args, null, null, context);
    }
    public void ReportStream(System.IO.Stream s)
    {
        object[] args = new object[] { this, s };
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream source = ResourceLoader7.GetStream();
        invoker.Invoke(source, "KPkO?Ci+'#", args);
    }
}
/// <summary>
/// NodePair holds two operands that are set only through the constructor, so an instance never
/// changes after it is created. Changes are made by WithOperands, which builds a new node when
/// needed.
/// </summary>
internal sealed class NodePair : ElementBase, IDocumentSource
{
    private ListBackedPropertyHost left;
    private ListBackedPropertyHost right;
    public NodePair(ListBackedPropertyHost leftOperand, ListBackedPropertyHost rightOperand) : base(NodeKind5.ExportSpecifier)
    {
        SetLeft(leftOperand);
        SetRight(rightOperand);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public ListBackedPropertyHost Left() { return this.left; }
    private void SetLeft(ListBackedPropertyHost value)
    {
        left = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost Right() { return this.right; }
    private void SetRight(ListBackedPropertyHost value)
    {
        right = value;
    }
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Rewriting passes both operands to the enumerator, left first, and returns whatever node
        // the enumerator produces.
        return enumerator.NextBoth(Left(), Right());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static NodePair Create(ListBackedPropertyHost leftOperand, ListBackedPropertyHost rightOperand)
    {
        ListBackedPropertyHost param = leftOperand;
        ListBackedPropertyHost param_3 = rightOperand;
        NodePair constructor = new NodePair(param, param_3);
        return constructor;
    }
    protected internal override object Accept(NodeVisitor visitor)
    {
         // Dispatches to the visitor's VisitParameter overload with this node as the argument.
         return visitor.VisitParameter(this);
    }
    public NodePair WithOperands(ListBackedPropertyHost leftOperand, ListBackedPropertyHost rightOperand)
    {
        ListBackedPropertyHost curIndObj = leftOperand;
        // Both operands are compared by reference, with casts to object so that no overloaded ==
        // on ListBackedPropertyHost is used. The existing node is reused only when both are the
        // same instances.
        if ((object)curIndObj == (object)this.Left())
        {
            ListBackedPropertyHost mask_5 = rightOperand;
            if ((object)mask_5 == (object)this.Right())
            {
                return this;
            }
        }

        // If either operand differs, a fresh node is built and the current one is left untouched.
        NodePair object_param = Create(leftOperand, rightOperand);

        return object_param;
    }
}
internal sealed class VersionSpec : TextFormat
{
    private string comment_text;
    private short annot_flags;
    private int pdf_obj_num;
    /// <summary>
    /// The pattern is built once for the type and shared by every parse. It is case-insensitive,
    /// multiline, and ignores whitespace inside the pattern.
    /// </summary>
    private static System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1580726339), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
    public int Revision() { return this.pdf_obj_num; }
    public void SetRevision(int value) { pdf_obj_num = value; }
    public short Minor() { return this.annot_flags; }
    public void SetMinor(short value) { annot_flags = value; }
    public string Label() { return this.comment_text; }
    public void SetLabel(string value) { comment_text = value; }
    internal static System.Text.RegularExpressions.Match Match(string text)
    {
        System.Text.RegularExpressions.Match result = pattern.Match(text);
        return result;
    }
    /// <summary>
    /// On a match, the parsed match is removed from text, which is why it is passed by
    /// ref. Returns null when there is no match or the revision number does not parse, leaving text
    /// unchanged.
    /// </summary>
    internal static VersionSpec TryParse(ref string text)
    {
            System.Text.RegularExpressions.Match match = Match(text);
            if (match.Success)
            {
                // Two named groups are read: the first capture of one group supplies a prefix, and
                // the captures of the other repeat as segments.
                System.Text.RegularExpressions.CaptureCollection captures = match.Groups[StringDecoder2.GetString(1580726392)].Captures;
                System.Text.RegularExpressions.CaptureCollection segments = match.Groups[StringDecoder2.GetString(1580726284)].Captures;
                VersionSpec st = new VersionSpec();
                // With no segments, the revision comes from the first capture with trailing dots
                // trimmed, so "12." gives 12, and the label is set to a fixed string.
                if (segments.Count == 0)
                {
                    int pdfObjectNum;
                    if (!int.TryParse(captures[0].Value.TrimEnd('.'), out pdfObjectNum))
                        return null;
                    st.SetRevision(pdfObjectNum);
                    st.SetLabel(StringDecoder2.GetString(1580726273));
                }
                else
                {
                    int pdfObjectNum;
                    // With segments, only the last one gives the revision. For example, a first
                    // capture "A" with segments "1.", "2." and "7" gives revision 7 and the label
                    // "A1.2.\0".
                    if (!int.TryParse(segments[segments.Count - 1].Value.TrimEnd('.'), out pdfObjectNum))
                        return null;
                    st.SetRevision(pdfObjectNum);
                    System.Text.StringBuilder comment = new System.Text.StringBuilder();
                    comment.Append(captures[0].Value);
                    for (int i = 0; i < segments.Count - 1; i++)
                        comment.Append(segments[i].Value);
                    // A NUL character always ends the label in this branch. A dot follows it only
                    // when the last segment contains the looked-up substring.
                    comment.Append('\0');
                    if (segments[segments.Count - 1].Value.LastIndexOf(StringDecoder2.GetString(1580704052)) != -1)
                        comment.Append('.');
                    st.SetLabel(comment.ToString());
                }
                // Index and Length refer to the same string that was matched, and text is changed
                // only here, after both parses have succeeded.
                text = text.Remove(match.Index, match.Length);
                // The name is the label with one looked-up substring replaced by the revision's
                // decimal text.
                st.SetName(st.Label().Replace(StringDecoder2.GetString(1580726296), st.Revision().ToString()));
                return st;
            }
            else
                return null;
    }
    public override void Accept(IElementVisitor3 visitor)
    {
        visitor.Visit(this);
    }
}
internal sealed class LayoutParams : NumberFormatterBase
{
    /// <summary>
    /// -1 marks a field as unset. Parse, Accept and ToString all treat only values greater than -1
    /// as present.
    /// </summary>
    internal int id = -1;
    internal float scale = -1f;
    internal float offset = -1f;
    internal float weight = -1f;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() { return StringDecoder2.GetString(1580394770); }
    public int GetId() {return this.id; }
    public void SetId(int value) { id = value; }
    public float GetScale() {return this.scale; }
    public void SetScale(float value) { scale = value; }
    public float GetOffset() {return this.offset; }
    public void SetOffset(float value) { offset = value; }
    public float GetWeight() {return this.weight; }
    public void SetWeight(float value) { weight = value; }
    public override int Parse(string text)
    {
        // Parse skips the first two characters and fills id, scale, offset and weight in that
        // order from the tokens. Fields with no token stay unchanged, text of length 2 or less
        // changes nothing, and the method returns 0 in every case.
        if (text.Length > 2)
        {
            Tokenizer st = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1580704150));
            if (st.HasNext())
                id = int.Parse(st.NextToken());
            if (st.HasNext())
                scale = float.Parse(st.NextToken(), NumberFormatterBase.FormatProvider);
            if (st.HasNext())
                offset = float.Parse(st.NextToken(), NumberFormatterBase.FormatProvider);
            if (st.HasNext())
                weight = float.Parse(st.NextToken(), NumberFormatterBase.FormatProvider);
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        // When all four values are set, scale, offset and weight go directly into the red, green
        // and blue channels of the fill color, together with the index.
        if (id > -1 && scale > -1 && offset > -1 && weight > -1)
        {
            context.GetGraphicsState().GetFillColor().SetRed(scale);
            context.GetGraphicsState().GetFillColor().SetGreen(offset);
            context.GetGraphicsState().GetFillColor().SetBlue(weight);
            context.GetGraphicsState().GetFillColor().SetIndex(id);
        }
        else if (id > -1)
        {
            ItemSequence4 st = null;
            // When only id is set, the palette is chosen by the component count of the fill color
            // space: 1 selects IndexedPalette, 2 selects QuadCodec, and anything else selects
            // ColorPalette7. If the palette has no color for id, the fill color is left unchanged.
            switch (context.GetGraphicsState().GetFillColor().GetColorSpace().GetCount())
            {
                case 1:
                    st = new IndexedPalette();
                    break;
                case 2:
                    st = new QuadCodec();
                    break;
                default:
                    st = new ColorPalette7();
                    break;
            }
            ColorValue8 b = st.GetColor(id);
            if (b != null)
            {
                context.GetGraphicsState().GetFillColor().SetRed(b.GetRed());
                context.GetGraphicsState().GetFillColor().SetGreen(b.GetGreen());
                context.GetGraphicsState().GetFillColor().SetBlue(b.GetBlue());
                context.GetGraphicsState().GetFillColor().SetIndex(id);
            }
        }
        else
        {
            ItemSequence4 st = null;
            // When id is unset, the mapping differs from the branch above: count 2 selects
            // IndexedPalette and 4 selects QuadCodec. The chosen palette then becomes the color
            // space of both the fill and the stroke color.
            switch (context.GetGraphicsState().GetFillColor().GetColorSpace().GetCount())
            {
                case 2:
                    st = new IndexedPalette();
                    break;
                case 4:
                    st = new QuadCodec();
                    break;
                default:
                    st = new ColorPalette7();
                    break;
            }
            context.GetGraphicsState().GetFillColor().SetColorSpace(st);
            context.GetGraphicsState().GetStrokeColor().SetColorSpace(st);
        }
    }
    public override string ToString()
    {
        // Unset fields are left out, and a comma comes before each float but not before id. For
        // example, id 3 and scale 0.5 give the key followed by "3,0.5;", while an unset id with
        // scale 0.5 gives ",0.5;".
        System.Text.StringBuilder st = new System.Text.StringBuilder(StringDecoder2.GetString(1580394770));
        if (id > -1)
            st.Append(id);
        if (scale > -1)
        {
            st.Append(',');
            st.Append(scale.ToString(NumberFormatterBase.FormatProvider));
        }
        if (offset > -1)
        {
            st.Append(',');
            st.Append(offset.ToString(NumberFormatterBase.FormatProvider));
        }
        if (weight > -1)
        {
            st.Append(',');
            st.Append(weight.ToString(NumberFormatterBase.FormatProvider));
        }
        st.Append(';');
        return st.ToString();
    }
}
internal sealed class StringHasher
{
    // Implements the 32-bit FNV1a hash.

    internal static uint Fnv1aHash(string text)
    {
        // Null input returns 0, whereas an empty string returns the offset basis 2166136261
        // unchanged.
        uint st = 0;
        if (text != null)
        {
            st = 2166136261;
            for (int i = 0; i < text.Length; i++)
            {
                // Each step uses a whole UTF-16 code unit rather than a byte. The multiplication
                // wraps modulo 2^32 in the default unchecked context.
                st = ((uint)text[i] ^ st) * 16777619;
            }
        }
        return st;
    }
}
/// <summary>
/// The repeat count is stored as the token's numeric code plus one, and values from 98 upward
/// select special output forms in Write.
/// </summary>
internal sealed class RepeatNode2 : ResourceBase2
{
    internal TextPlacement operand;
    internal BaseNode body;
    internal int repeat = 0;
    internal RepeatNode2(TextPlacement placement, int count) : base(NodeKind13.Repeat)
    {
        operand = placement;
        repeat = count;
    }
    internal static RepeatNode2 Create(TextPlacement placement, TokenType token)
    {
        RepeatNode2 st = new RepeatNode2(placement, token.GetNumericCode() + 1);
        return st;
    }
    internal static RepeatNode2 CreateWithoutCapture(TextPlacement placement, TokenType token)
    {
        RepeatNode2 st = new RepeatNode2(placement.Invert(false), token.GetNumericCode() + 1);
        return st;
    }
    internal override void Write(OutputWriter writer)
    {
        // Counts of 100 or more write a single letter, 'c' for 101 and 'x' otherwise, followed by
        // the operand.
        bool double_ = repeat >= 100;
        if (double_)
        {
            writer.WriteText(string.Empty).WriteChar(repeat == 101 ? 'c' : 'x').WriteRaw(StringDecoder2.GetString(1579583138));
            operand.Apply(writer, null);
        }
        else
        {
            writer.WriteText(StringDecoder2.GetString(1579583155));
            if (repeat != 0)
            {
                writer.WriteChar('(');
                // Below 98 the number written is repeat minus one, so token code 4 (stored as 5)
                // writes "(4)". 98 writes fixed text, 99 writes empty parentheses, and 0 writes no
                // parentheses at all.
                if (repeat < 98)
                {
                    writer.WriteNumber(repeat - 1);
                }
                else if (repeat == 98)
                {
                    writer.WriteText(StringDecoder2.GetString(1579597494));
                }
                writer.WriteChar(')');
            }
            // At 98 the operand is not written. At 99 it is applied with an extra string argument,
            // and below 98 with null.
            if (repeat != 98)
            {
                writer.WriteChar(' ');
                operand.Apply(writer, repeat < 98 ? null : StringDecoder2.GetString(1580564892));
            }
        }
    }
    public override void Dispose()
    {
        // Dispose clears the operand reference and disposes the body, but leaves the body field
        // set.
        operand = null;
        if (body != null)
            body.Dispose();
    }
    internal override ResourceBase2 Clone()
    {
        // A clone shares the same operand instance and deep-clones only the body.
        RepeatNode2 st_other = new RepeatNode2(operand, repeat);
        if (body != null)
            st_other.body = (BaseNode)body.Clone();
        return st_other;
    }
}
internal sealed class ValueRange
{
    public readonly double maximum;
    public readonly double minimum;
    public ValueRange(double minimumValue, double maximumValue)
    {
        // Requiring minimum strictly below maximum keeps Span positive, so Map never divides by
        // zero.
        if (minimumValue >= maximumValue)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580494800), StringDecoder2.GetString(1580494821));
        }
        minimum = minimumValue;
        maximum = maximumValue;
    }
    public double Span()
    {
        return maximum - minimum;
    }
    public static ValueRange ByteRange()
    {
        return new ValueRange(0, 255);
    }
    public static ValueRange UnitRange()
    {
        return new ValueRange(0, 1);
    }
    public static double Map(double value, ValueRange oldRange, ValueRange newRange)
    {
        if (oldRange == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580494749));
        }
        if (newRange == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580494742));
        }
        // Contains is inclusive at both ends, and NaN fails it, so a NaN value throws here.
        if (!oldRange.Contains(value))
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580494763));
        }
        // The value's fraction of the old range is rescaled onto the new one. For example,
        // Map(127.5, ByteRange, UnitRange) gives 127.5/255 = 0.5, then 0 + 1 × 0.5 = 0.5.
        double percentage = (value - oldRange.minimum) / oldRange.Span();
        return newRange.minimum + newRange.Span() * percentage;
    }
    public bool Contains(double value)
    {
        return value >= minimum && value <= maximum;
    }
    public double Clamp(double value)
    {
        // NaN fails Contains and is not below minimum, so Clamp returns maximum for it.
        if (!Contains(value))
        {
            if (value < minimum)
            {
                return minimum;
            }
            return maximum;
        }
        return value;
    }
}
internal sealed class SizedEntry : ResourceKey5
{
    private int start;
    public SizedEntry(int startValue, string name, StreamSource2 source, long length) : base(name, source, length)
    {
        start = startValue;
    }
    /// <summary>
    /// The start is stored as an int and only widened to long when it is read.
    /// </summary>
    public long GetStart() {return this.start; }
}
internal sealed class DocumentInfoSetter : InfoWriterBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public string ProviderName() { return StringDecoder2.GetString(1581096160); }
    public void StampMetadata(Document document, EntryCache cache)
    {
        // Adds one Info entry whose value is the same string that ProviderName returns.
        document.Info.Add(StringDecoder2.GetString(1581179469), StringDecoder2.GetString(1581096160));
    }
}
internal abstract class FixedKindBase : ContainerNode2
{
    /// <summary>
    /// Every subclass reports Flag.Fixed as its child kind, unless it overrides this again.
    /// </summary>
    protected override Flag GetChildKind() { return Flag.Fixed; }
}
internal sealed class SummaryWriter : IndexedItem6
{
    public override void Write(ContentWriter3 writer)
    {
        // The encryptor is set from the source range before anything is written, and the entry is
        // registered before its dictionary starts.
        writer.SetEncryptor(GetSourceRange());
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        RecordMetadata c = context.GetMetadata();
        // The dictionary holds six named Unicode strings and two dates from the record metadata,
        // in a fixed key order, and is followed by the trailer.
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248683), c.GetAuthor());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248702), c.GetVersion());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248588), c.GetDescription());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248605), c.GetLicense());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248621), c.GetCopyright());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580248610), c.GetName());
        writer.WriteNamedDate(StringDecoder2.GetString(1580248626), c.GetModified());
        writer.WriteNamedDate(StringDecoder2.GetString(1580248798), c.GetAccessed());
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
    }
}
internal sealed class WrappedSource : Pair6
{
    private SourceItem source;
    public WrappedSource(SourceItem value) : base(8, 3)
    {
        source = value;
    }
    public SourceItem GetSource() {return this.source; }
}
internal sealed class LayoutOptions : LabeledValue
{
    internal int left;
    internal int top;
    internal int right;
    internal int bottom;
    internal int depth;
    internal double scale;
    internal double ratio;
    internal int columns;
    internal int rows;
    internal int padding;
    internal int spacing;
    internal int margin;
    internal int gutter;
    internal int border;
    /// <summary>
    /// The parameter order differs from the field order, with ratioValue before scaleValue, so
    /// positional callers must keep to it. The node is cast to ILayoutNode2 and handed to the base
    /// class together with baseValue.
    /// </summary>
    internal LayoutOptions(FloatContext node, int leftValue, int topValue, int baseValue, int rightValue, int bottomValue, int depthValue, double ratioValue, double scaleValue, int columnsValue, int rowsValue, int paddingValue, int spacingValue, int marginValue, int gutterValue, int borderValue) : base((ILayoutNode2)node, baseValue)
    {
        right = rightValue;
        bottom = bottomValue;
        depth = depthValue;
        left = leftValue;
        top = topValue;
        ratio = ratioValue;
        scale = scaleValue;
        columns = columnsValue;
        rows = rowsValue;
        padding = paddingValue;
        spacing = spacingValue;
        margin = marginValue;
        gutter = gutterValue;
        border = borderValue;
    }
}
internal static class DisposableFactory
{
    public static System.IDisposable CreateScope(object first, object second, int flags)
    {
        // The factory delegate is fetched from TypeRegistry7, keyed by the short type, on every
        // call and then invoked with the three arguments as given.
        System.Func<object, object, int, System.IDisposable> factory = TypeRegistry7<System.Func<object, object, int, System.IDisposable>>.Get<short>();
        return factory(first, second, flags);
    }
}
