/*
 * Reads big-endian integers from a window over a byte source, keeps a cached 32-bit sum of the
 * window or of chosen offset ranges, and binary-searches sorted tables of 16- or 32-bit entries.
 * Skip narrows a BigEndianTable into a child view over the same source, and the byte reads pass
 * through ToAbsolute, so offsets stay relative to the view. LazyNodeList holds off filling a style
 * declaration until its entries or length are first asked for. PropertyDescriptor and StyleRule2
 * map fixed keywords and token codes to catalog values. PaintGroup gathers path segments and their
 * paint and clip operations for one graphics state, and TextRegion and EnabledFlag are small
 * holders.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Big-endian reader over a ReadLimitTracker window; every multi-byte read is built from
/// ReadUnsignedByte or ReadSignedByte calls, so a read past the source throws at the first missing
/// byte.
/// </summary>
internal class BigEndianTable : ReadLimitTracker
{
    /// <summary>
    /// Volatile so GetChecksum can test it outside the lock and still see the value ComputeChecksum
    /// sets after the sum is stored.
    /// </summary>
    private volatile bool checksumComputed;

    /// <summary>
    /// Holds the sum masked to its low 32 bits; it is valid only while checksumComputed is true.
    /// </summary>
    private long checksum;

    /// <summary>
    /// Read as start/end offset pairs for the checksum; a trailing unpaired start runs to
    /// Remaining(). Null means the whole window is summed.
    /// </summary>
    private volatile int[] tableData;

    /// <summary>
    /// Guards checksum computation and tableData replacement so that a reset in SetTableData cannot
    /// interleave with a sum in progress.
    /// </summary>
    private object syncRoot = new object();

    protected BigEndianTable(ByteBuffer7 buffer) : base(buffer) {
    }

    protected BigEndianTable(BigEndianTable parent, int offset) : base(parent, offset) {
    }

    protected BigEndianTable(BigEndianTable parent, int offset, int length) : base(parent, offset, length) {
    }

    public static BigEndianTable FromBytes(byte[] data)
    {
        return new BigEndianTable(new ByteArrayStore(data));
    }

    /// <summary>
    /// Returns a child view of length bytes at offset; the check lets offset + length equal
    /// Capacity() exactly, so a view ending at the last byte is allowed.
    /// </summary>
    public override ReadLimitTracker Skip(int offset, int length)
    {
        if (offset < 0 || offset + length > Capacity())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }
        return new BigEndianTable(this, offset, length);
    }

    /// <summary>
    /// Same bounds rule without a length, so offset == Capacity() gives an empty view.
    /// </summary>
    public override ReadLimitTracker Skip(int offset)
    {
        if (offset < 0 || offset > Capacity())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }
        return new BigEndianTable(this, offset);
    }

    /// <summary>
    /// Joins a header holding Remaining() and the checksum with a hex dump of the first
    /// ClampLength(0, length) bytes; asking for the checksum here may trigger its computation.
    /// </summary>
    public string Describe(int length)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        string[] parts = new string[5];
        parts[0] = StringDecoder2.GetString(1580473203);
        parts[1] = Remaining().ToString();
        parts[2] = StringDecoder2.GetString(1580473230);
        parts[3] = GetChecksum().ToString();
        parts[4] = StringDecoder2.GetString(1580473218);
        builder.Append(string.Concat(parts));
        builder.Append(source.FormatHex(ToAbsolute(0), ClampLength(0, length)));
        return builder.ToString();
    }

    public string Describe()
    {
        return Describe(0);
    }

    /// <summary>
    /// Double-checked pattern: the flag is read without the lock for speed, and ComputeChecksum
    /// tests it again under the lock so two threads do not both sum.
    /// </summary>
    public long GetChecksum()
    {
        if (!checksumComputed)
        {
            lock (syncRoot)
            {
                ComputeChecksum();
            }
        }
        return checksum;
    }

    /// <summary>
    /// With tableData = [0, 8, 16] and Remaining() = 20, the loop sums offsets 0..8, then 16 to the
    /// end, because index 2 is the last element and has no partner. The result is masked to 32 bits
    /// before the flag is set.
    /// </summary>
    private void ComputeChecksum()
    {
        if (checksumComputed)
        {
            return;
        }
        long sum = 0L;
        if (tableData == null)
        {
            sum = SumRange(0, Remaining());
        }
        else
        {
            for (int i = 0; i < tableData.Length; i += 2)
            {
                int start = tableData[i];
                int end = i == tableData.Length - 1 ? Remaining() : tableData[i + 1];
                sum += SumRange(start, end);
            }
        }
        // The flag is set only after the masked sum is stored, so a reader that sees it true also
        // sees the finished sum.
        checksum = sum & 4294967295L;
        checksumComputed = true;
    }

    /// <summary>
    /// Adds whole big-endian 32-bit words from start while four bytes remain before end, then pads
    /// the one to three leftover bytes with zeros into a final word.
    /// </summary>
    private long SumRange(int start, int end)
    {
        long sum = 0L;
        int position = start;
        while (position <= end - 4)
        {
            sum += ReadUInt32(position);
            position += 4;
        }
        // Rounds end down to a multiple of four; with end = 10 the tail begins at 8, and bytes 8
        // and 9 become the top two bytes of a word whose low bytes are zero.
        int tail = end & -4;
        if (tail < end)
        {
            int first = ReadUnsignedByte(tail);
            int second = tail + 1 < end ? ReadUnsignedByte(tail + 1) : 0;
            int third = tail + 2 < end ? ReadUnsignedByte(tail + 2) : 0;
            // The leftover bytes fill the high positions, so only three shifts are needed: a
            // fourth leftover byte would already have completed a full word in the loop.
            sum += (long)((first << 24) | (second << 16) | (third << 8));
        }
        return sum;
    }

    /// <summary>
    /// Stores a private copy so later changes to the caller's array cannot alter the checksum
    /// ranges. A null or empty array falls back to summing the whole window, and any change clears
    /// the cached checksum.
    /// </summary>
    public void SetTableData(int[] data)
    {
        lock (syncRoot)
        {
            if (data != null && data.Length != 0)
            {
                tableData = new int[data.Length];
                System.Array.Copy(data, tableData, data.Length);
            }
            else
            {
                tableData = null;
            }
            checksumComputed = false;
        }
    }

    /// <summary>
    /// Returns a copy so callers cannot change the stored ranges without going through
    /// SetTableData; when there are no ranges it returns an empty array, not null.
    /// </summary>
    public int[] GetTableData()
    {
        if (tableData != null && tableData.Length != 0)
        {
            int[] copy = new int[tableData.Length];
            System.Array.Copy(tableData, copy, tableData.Length);
            return copy;
        }
        return new int[0];
    }

    /// <summary>
    /// A negative result from the source marks a read outside the data and is turned into
    /// IndexOutOfRangeException naming the offset.
    /// </summary>
    public int ReadUnsignedByte(int offset)
    {
        int value = source.ReadByte(ToAbsolute(offset));
        if (value < 0)
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473237) + string.Format(StringDecoder2.GetString(1580473118), offset));
        }
        return value;
    }

    /// <summary>
    /// Same bounds check as ReadUnsignedByte, but the sbyte cast sign-extends, so 0xFF yields -1
    /// and 0x7F yields 127.
    /// </summary>
    public int ReadSignedByte(int offset)
    {
        int value = source.ReadByte(ToAbsolute(offset));
        if (value < 0)
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473237) + string.Format(StringDecoder2.GetString(1580473118), offset));
        }
        return (sbyte)value;
    }

    /// <summary>
    /// The length is clamped to what remains after offset, so the return value can be smaller than
    /// length.
    /// </summary>
    public int ReadBytes(int offset, byte[] buffer, int bufferOffset, int length)
    {
        return source.ReadBytes(ToAbsolute(offset), buffer, bufferOffset, ClampLength(offset, length));
    }

    public int ReadByte(int offset)
    {
        return ReadUnsignedByte(offset);
    }

    public int ReadUInt16(int offset)
    {
        return 65535 & (ReadUnsignedByte(offset) << 8 | ReadUnsignedByte(offset + 1));
    }

    public int ReadInt16(int offset)
    {
        // The shift left by 16 then arithmetic shift right copies bit 15 into the upper half;
        // bytes FF FE give 0xFFFE, which becomes -2.
        return (ReadSignedByte(offset) << 8 | ReadUnsignedByte(offset + 1)) << 16 >> 16;
    }

    public int ReadUInt24(int offset)
    {
        return 16777215 & (ReadUnsignedByte(offset) << 16 | ReadUnsignedByte(offset + 1) << 8 | ReadUnsignedByte(offset + 2));
    }

    public long ReadUInt32(int offset)
    {
        // The int expression can turn negative when the first byte is 0x80 or above; the mask
        // after widening to long restores the unsigned value, so 80 00 00 00 yields 2147483648.
        return 4294967295L & (ReadUnsignedByte(offset) << 24 | ReadUnsignedByte(offset + 1) << 16 | ReadUnsignedByte(offset + 2) << 8 | ReadUnsignedByte(offset + 3));
    }

    /// <summary>
    /// Accepts only values that fit a non-negative int; any value with the top bit set, for example
    /// 80 00 00 00, throws ArithmeticException instead of wrapping.
    /// </summary>
    public int ReadInt32Checked(int offset)
    {
        long value = ReadUInt32(offset);
        if ((value & 2147483648L) == 2147483648L)
        {
            throw new System.ArithmeticException(StringDecoder2.GetString(1580472924));
        }
        return (int)value;
    }

    /// <summary>
    /// Little-endian counterpart of ReadUInt32: the byte at offset is the lowest, so 01 00 00 00
    /// yields 1.
    /// </summary>
    public long ReadUInt32LE(int offset)
    {
        return 4294967295L & (ReadUnsignedByte(offset) | ReadUnsignedByte(offset + 1) << 8 | ReadUnsignedByte(offset + 2) << 16 | ReadUnsignedByte(offset + 3) << 24);
    }

    /// <summary>
    /// The signed first byte makes the result negative when its top bit is set, so FF FF FF FF
    /// yields -1.
    /// </summary>
    public int ReadInt32(int offset)
    {
        return ReadSignedByte(offset) << 24 | ReadUnsignedByte(offset + 1) << 16 | ReadUnsignedByte(offset + 2) << 8 | ReadUnsignedByte(offset + 3);
    }

    public int ReadFixedInt32(int offset)
    {
        return ReadInt32(offset);
    }

    public long ReadUInt64(int offset)
    {
        // Combines two unsigned halves with the word at offset as the high half; the result is a
        // signed long, so a high half of 0x80000000 or more gives a negative value.
        return ReadUInt32(offset) << 32 | ReadUInt32(offset + 4);
    }

    public int ReadUnsupported(int offset)
    {
        throw new System.NotSupportedException();
    }

    public int ReadShort(int offset)
    {
        return ReadInt16(offset);
    }

    public int ReadUShort(int offset)
    {
        return ReadUInt16(offset);
    }

    /// <summary>
    /// Writes the window's remaining bytes starting at its absolute position and returns the
    /// source's result.
    /// </summary>
    public int Write(System.IO.StreamWriter writer)
    {
        return source.WriteTo(writer, ToAbsolute(0), Remaining());
    }

    public int Write(ByteStreamWriter2 writer)
    {
        // Copies this window's remaining bytes into the writer's source at the writer's own
        // absolute start.
        return source.CopyTo(writer.ToAbsolute(0), writer.source, ToAbsolute(0), Remaining());
    }

    /// <summary>
    /// Finds which of count ranges contains key, where start and end values are read from separate
    /// arrays with their own strides. The ranges must be sorted and must not overlap. Starts [10,
    /// 20, 30] with ends [15, 25, 35] and key 22: middle 1 has start 20 ≤ 22 and end 25 ≥ 22, so 1
    /// is returned. A key in a gap such as 17 narrows low and high until they meet and gives -1.
    /// </summary>
    public int BinarySearchUInt16(int startOffset, int startStride, int endOffset, int endStride, int count, int key)
    {
        int middle = 0;
        int low = 0;
        int high = count;
        while (high != low)
        {
            middle = (high + low) / 2;
            int rangeStart = ReadUInt16(startOffset + middle * startStride);
            if (key < rangeStart)
            {
                high = middle;
            }
            else
            {
                int rangeEnd = ReadUInt16(endOffset + middle * endStride);
                if (key <= rangeEnd)
                {
                    return middle;
                }
                low = middle + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same range search as the 16-bit version, but entries are read through ReadInt32Checked, so
    /// any stored value with its top bit set throws instead of being compared.
    /// </summary>
    public int BinarySearchInt32(int startOffset, int startStride, int endOffset, int endStride, int count, int key)
    {
        int middle = 0;
        int low = 0;
        int high = count;
        while (high != low)
        {
            middle = (high + low) / 2;
            int rangeStart = ReadInt32Checked(startOffset + middle * startStride);
            if (key < rangeStart)
            {
                high = middle;
            }
            else
            {
                int rangeEnd = ReadInt32Checked(endOffset + middle * endStride);
                if (key <= rangeEnd)
                {
                    return middle;
                }
                low = middle + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Exact-match search in a sorted table of 16-bit values; with values [3, 7, 9] and key 7 the
    /// first middle is 1 and hits. A missing key returns -1, and count 0 returns -1 at once.
    /// </summary>
    public int BinarySearchUInt16(int offset, int stride, int count, int key)
    {
        int middle = 0;
        int low = 0;
        int high = count;
        while (high != low)
        {
            middle = (high + low) / 2;
            int value = ReadUInt16(offset + middle * stride);
            if (key < value)
            {
                high = middle;
            }
            else if (key > value)
            {
                low = middle + 1;
            }
            else
            {
                return middle;
            }
        }
        return -1;
    }
}
/// <summary>
/// Style declaration that fills its entries only on the first lookup or length query, by calling
/// populate with the element and boundary given at construction.
/// </summary>
internal class LazyNodeList : CssStyleDeclaration
{
    private readonly Element6 element;

    private readonly TextBoundary boundary;

    private readonly System.Func<CssStyleDeclaration, Element6, TextBoundary, CssStyleDeclaration> populate;

    /// <summary>
    /// The base receives the render state of the element's owner document; both casts must succeed,
    /// or construction throws InvalidCastException.
    /// </summary>
    protected LazyNodeList(Element6 element, TextBoundary boundary, System.Func<CssStyleDeclaration, Element6, TextBoundary, CssStyleDeclaration> populate) : base((StyleEngine)((DocumentSession2)element.OwnerDocument.Context).GetRenderState())
    {
        this.populate = populate;
        this.element = element;
        this.boundary = boundary;
    }

    /// <summary>
    /// Only a read-only stored entry is returned as stored. A missing or writable entry falls to
    /// the inherited resolver for inherited ids, and otherwise to a value computed from the element
    /// and boundary.
    /// </summary>
    public override CssValue3 GetValueById(int id)
    {
        NodeState entry = FindEntryById(id);
        if (entry == null || !entry.IsReadOnly())
        {
            if (Keys2.IsInherited(id))
            {
                // When the resolver returns null, the code falls through to the computed value, so
                // an inherited id still gets a result.
                CssValueList resolved = ((DependencyResolver)Keys2.GetProperty(id)).ResolveUnique(this);
                if (resolved != null)
                {
                    return resolved;
                }
            }
            return Keys2.ComputeValue(element, boundary, id);
        }
        return entry.GetData();
    }

    /// <summary>
    /// Ensures population first, so a lookup never sees the declaration empty before populate has
    /// run.
    /// </summary>
    internal override NodeState FindEntryById(int id)
    {
        EnsurePopulated();
        return base.FindEntryById(id);
    }

    public override int Length
    {
        get
        {
            EnsurePopulated();
            return base.Length;
        }
    }

    /// <summary>
    /// Runs populate once, while InitialFlags is set. ScopedFlag is set during the call so that
    /// lookups or length checks made from inside populate do not start it again. Old entries are
    /// cleared so populate builds the list from scratch, and clearing InitialFlags afterwards stops
    /// any later run.
    /// </summary>
    private void EnsurePopulated()
    {
        if (LoadGuard.HasFlag(CssStyleDeclaration.CssFlags.InitialFlags) && !LoadGuard.HasFlag(CssStyleDeclaration.CssFlags.ScopedFlag))
        {
            LoadGuard.SetFlag(CssStyleDeclaration.CssFlags.ScopedFlag);
            if (base.Length != 0)
            {
                ClearEntries();
            }
            populate(this, element, boundary);
            LoadGuard.ClearFlag(CssStyleDeclaration.CssFlags.ScopedFlag);
            LoadGuard.ClearFlag(CssStyleDeclaration.CssFlags.InitialFlags);
        }
    }
}
/// <summary>
/// Non-inherited property descriptor whose keyword registry is built once, in the static
/// constructor, and shared by all instances.
/// </summary>
internal sealed class PropertyDescriptor : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static PropertyDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.DefaultKeyword);
        keywords.Register(StringDecoder2.GetString(1580726392), ValueCatalog.Palette.AlternateKeyword);
        keywords.Register(StringDecoder2.GetString(1580694787), ValueCatalog.Palette.ExtraKeyword);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378305);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Descriptor;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// The initial value is the same catalog value that is registered as the first keyword.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultKeyword;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
/// <summary>
/// Wraps one measurement token and picks a catalog value from its 16-bit code in the constructor.
/// </summary>
internal sealed class StyleRule2 : NotSupportedWriter
{
    private CssValue3 resolvedValue;

    private IMeasurement sourceToken;

    /// <summary>
    /// Codes 57, 12 and 51 map to three catalog values; any other code leaves resolvedValue null.
    /// The token itself is always stored.
    /// </summary>
    public StyleRule2(IMeasurement token) : base(1)
    {
        SetSourceToken(token);
        if (token.GetInt16() == 57)
        {
            SetResolvedValue(ValueCatalog.Palette.PrimaryUnitValue);
        }
        else if (token.GetInt16() == 12)
        {
            SetResolvedValue(ValueCatalog.Palette.EmptyValue);
        }
        else
        {
            if (token.GetInt16() == 51)
            {
                SetResolvedValue(ValueCatalog.Palette.SecondaryUnitValue);
            }
        }
    }

    internal CssValue3 GetResolvedValue()
    {
        return resolvedValue;
    }

    private void SetResolvedValue(CssValue3 value)
    {
        resolvedValue = value;
    }

    internal IMeasurement GetSourceToken()
    {
        return sourceToken;
    }

    private void SetSourceToken(IMeasurement token)
    {
        sourceToken = token;
    }

    /// <summary>
    /// Delegates to the resolved value, so it depends on the constructor having matched one of the
    /// three codes.
    /// </summary>
    public override string CSSText
    {
        get
        {
            return GetResolvedValue().CSSText;
        }
    }
}
/// <summary>
/// Holds a rectangle and a list of outlines; GetSegments returns the live list, so callers add
/// outlines to it directly.
/// </summary>
internal sealed class TextRegion : IVisitorTarget
{
    private System.Drawing.RectangleF bounds;

    private System.Collections.Generic.List<Outline2> outlines = new System.Collections.Generic.List<Outline2>();

    internal TextRegion(System.Drawing.RectangleF bounds)
    {
        SetBounds(bounds);
    }

    public System.Collections.Generic.List<Outline2> GetSegments()
    {
        return outlines;
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    public void SetBounds(System.Drawing.RectangleF value)
    {
        bounds = value;
    }

    /// <summary>
    /// Double dispatch: calls the visitor's overload for TextRegion.
    /// </summary>
    public void Accept(IVisitor5 visitor)
    {
        visitor.Visit(this);
    }
}
internal sealed partial class PaintGroup
{
    private GraphicsState5 graphicsState;

    private DraneZo.Rectangle bounds;

    private List<ColorTypes.Color2> operations;

    private PaintFlags paintFlags;

    private PathKind kind;

    private bool disposed;

    private ClipSettings clipSettings;

    private int order;

    private ColorTypes.Color2 currentOperation;

    private string label;

    private ColorTypes contentStream;

    private List<PathTracker> segments = new List<PathTracker>();

    /// <summary>
    /// Starts with one segment built from the first operation, so the last-segment lookups in
    /// AppendOperation and AddPaint always have a segment, unless the list is later emptied.
    /// </summary>
    internal PaintGroup(ColorTypes.Color2 operation, GraphicsState5 state)
    {
        graphicsState = state;
        AddSegment(new PathTracker(this, operation));
        operations = new List<ColorTypes.Color2>();
        kind = default(PathKind);
        clipSettings = default(ClipSettings);
    }

    /// <summary>
    /// Joins the segment bounds into one rectangle and caches it. Once bounds is set it is returned
    /// as is, even if segments are added later. An empty segment list leaves bounds null.
    /// </summary>
    private void ComputeBounds()
    {
        if (bounds != null)
        {
            return;
        }
        if (GetSegments().Count == 0)
        {
            return;
        }
        bounds = GetSegments()[0].GetBounds();
        int index = 1;
        while (index < GetSegments().Count)
        {
            PathTracker segment = GetSegments()[index];
            bounds = bounds.Join(segment.GetBounds());
            index++;
        }
    }

    /// <summary>
    /// Points the segment back at this group before storing it, so the segment's context matches
    /// the list that holds it.
    /// </summary>
    internal void AddSegment(PathTracker segment)
    {
        segment.SetContext(this);
        segments.Add(segment);
    }

    /// <summary>
    /// Operations always go to the most recently added segment.
    /// </summary>
    internal void AppendOperation(ColorTypes.Color2 operation)
    {
        GetSegments()[GetSegments().Count - 1].AddOperation(operation);
    }

    internal void AddOperationAndClose(ColorTypes.Color2 operation)
    {
        AppendOperation(operation);
        GetSegments()[GetSegments().Count - 1].RefreshClosedState();
    }

    /// <summary>
    /// Only Clip and EOClip operators are kept; any other operator returns without changing
    /// settings, flags or the list.
    /// </summary>
    internal void AddClip(ColorTypes.Color2 operation, ClipSettings settings)
    {
        if (!(operation.Operator is DraneZo.Operators.Clip) && !(operation.Operator is DraneZo.Operators.EOClip))
        {
            return;
        }
        clipSettings = settings;
        paintFlags |= PaintFlags.Clip;
        operations.Add(operation);
    }

    /// <summary>
    /// Sets Stroke, Fill or both from the operator; an operator in none of the lists is still
    /// recorded with no flag change. The last segment then refreshes its closed state.
    /// </summary>
    internal void AddPaint(ColorTypes.Color2 operation)
    {
        if (operation.Operator is DraneZo.Operators.Stroke || operation.Operator is DraneZo.Operators.ClosePathStroke)
        {
            paintFlags |= PaintFlags.Stroke;
        }
        if (operation.Operator is DraneZo.Operators.Fill || operation.Operator is DraneZo.Operators.EOFill)
        {
            paintFlags |= PaintFlags.Fill;
        }
        if (operation.Operator is DraneZo.Operators.FillStroke || operation.Operator is DraneZo.Operators.EOFillStroke || operation.Operator is DraneZo.Operators.ClosePathFillStroke || operation.Operator is DraneZo.Operators.ClosePathEOFillStroke)
        {
            paintFlags |= PaintFlags.Stroke | PaintFlags.Fill;
        }
        operations.Add(operation);
        GetSegments()[GetSegments().Count - 1].RefreshClosedState();
    }

    internal List<ColorTypes.Color2> GetOperations()
    {
        return operations;
    }

    /// <summary>
    /// Returns null unless the group is live and its only flag is Clip. It takes the text segment's
    /// first glyph point with a descender origin, keeps the segments whose bounds contain that
    /// point, and picks the one whose first operation index is nearest the text's source operation.
    /// With text index 40 and candidates starting at 35 and 48, the distances are 5 and 8, so the
    /// first is chosen; on a tie the earlier candidate stays.
    /// </summary>
    internal PathTracker FindSegmentAt(TextSegment3 textSegment)
    {
        if (disposed)
        {
            return null;
        }
        if (GetPaintFlags() != PaintFlags.Clip)
        {
            return null;
        }
        int index;
        List<PathTracker> candidates;
        PathTracker segment;
        PathTracker closest;
        DraneZo.Point point = new DraneZo.Point(textSegment.GetOffsetX(0), textSegment.GetOffsetY(0, DraneZo.Text.CoordinateOrigin.Descender));
        candidates = new List<PathTracker>();
        for (index = 0; index < GetSegments().Count; index++)
        {
            segment = GetSegments()[index];
            if (segment.GetBounds().Contains(point, false))
            {
                candidates.Add(segment);
            }
        }
        closest = null;
        long closestDistance = int.MaxValue;
        foreach (PathTracker candidate in candidates)
        {
            long distance = System.Math.Abs(textSegment.SourceOperation.GetIndex() - candidate.GetAllOperations()[0].GetIndex());
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = candidate;
            }
        }
        return closest;
    }

    /// <summary>
    /// Lazily computes the union on first call; it can still return null when there are no
    /// segments.
    /// </summary>
    internal DraneZo.Rectangle GetBoundsRect()
    {
        if (bounds == null)
        {
            ComputeBounds();
        }
        return bounds;
    }

    internal List<PathTracker> GetSegments()
    {
        return segments;
    }

    internal GraphicsState5 GetHost()
    {
        return graphicsState;
    }

    internal bool IsDisposed()
    {
        return disposed;
    }

    /// <summary>
    /// Setting true detaches the group from its host's segment list and drops the host and the
    /// operation list, so GetHost and GetOperations then return null. Setting false changes only
    /// the flag.
    /// </summary>
    internal void MarkDisposed(bool value)
    {
        disposed = value;
        if (disposed)
        {
            if (graphicsState.GetSegments().Contains(this))
            {
                graphicsState.GetSegments().Remove(this);
            }
            graphicsState = null;
            operations = null;
        }
    }

    internal PaintFlags GetPaintFlags()
    {
        return paintFlags;
    }

    internal PathKind GetKind()
    {
        return kind;
    }

    internal void SetKind(PathKind value)
    {
        kind = value;
    }

    internal ClipSettings GetClipSettings()
    {
        return clipSettings;
    }

    internal void SetClipSettings(ClipSettings value)
    {
        clipSettings = value;
    }

    internal int GetOrder()
    {
        return order;
    }

    internal void SetOrder(int value)
    {
        order = value;
    }

    internal ColorTypes.Color2 GetCurrentOperation()
    {
        return currentOperation;
    }

    internal void SetCurrentOperation(ColorTypes.Color2 value)
    {
        currentOperation = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal ColorTypes GetContentStream()
    {
        return contentStream;
    }

    internal void SetContentStream(ColorTypes value)
    {
        contentStream = value;
    }
}
/// <summary>
/// Holds a single enabled flag that is read and written through plain accessors.
/// </summary>
internal sealed class EnabledFlag : PlotSurface
{
    private bool enabled;

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
}
