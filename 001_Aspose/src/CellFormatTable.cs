/// <summary>
/// The file holds several unrelated internal types. CellFormatTable is a Hashtable of Margins2
/// formats keyed by int. When a key is missing, it can fall back to a redirected key, an explicit
/// default or the entry at key 32. BlockArrowShape2 builds an eleven-point arrow outline with a
/// rectangular box at one end, and ValuePair3 wraps two ArgsContext values as a tagged two-element
/// DER sequence. IndexRunRange is a cursor over a window of a sorted index array, and
/// TripleWordRecord writes a fixed six-byte tagged record. MerkleTreeBuilder2 signs and verifies
/// through stacked hash trees, each tree's root signed by the tree above it, and
/// NamedReferenceParser reads Id, Name and Value from a nested token stream.
/// </summary>
internal sealed class CellFormatTable : System.Collections.Hashtable
{
    /// <summary>
    /// Returned first by ResolveDefaultFormat, before key 32 is tried; it is excluded from
    /// serialization, so a deserialized table starts without it.
    /// </summary>
    [global::System.NonSerialized]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private Margins2 defaultFormat;

    /// <summary>
    /// When true, a miss in the indexer is redirected once through FormatIndexHelper instead of
    /// returning null.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool fallbackEnabled;

    /// <summary>
    /// Consulted first by GetFormatIndex; when null, that method reads straight from the table.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal OffsetIndexTable IndexMap;

    public CellFormatTable()
    {
    }

    [global::System.Runtime.CompilerServices.IndexerNameAttribute("Format")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Margins2 this[int index]
    {
        get
        {
            // Hashtable returns null for an absent key, so a miss gives null here instead of
            // throwing.
            Margins2 format = (Margins2)base[index];
            if (format != null)
            {
                return format;
            }
            // The fallback runs only after a direct miss and redirects only once, so the
            // redirected key may itself be absent and still yield null.
            if (fallbackEnabled)
            {
                if (FormatIndexHelper.IsMappedIndex(index))
                {
                    return (Margins2)base[FormatIndexHelper.MapIndex(index)];
                }
                return (Margins2)base[FormatIndexHelper.MapFallbackIndex(index)];
            }
            return null;
        }
        set
        {
            base[index] = value;
        }
    }

    public Margins2 GetDefaultFormat()
    {
        return defaultFormat;
    }

    public void SetDefaultFormat(Margins2 format)
    {
        defaultFormat = format;
    }

    public void SetFallbackEnabled(bool enabled)
    {
        fallbackEnabled = enabled;
    }

    /// <summary>
    /// The key is the format's GetLeft value, so adding a second format with the same left value
    /// replaces the first.
    /// </summary>
    public void AddFormat(Margins2 format)
    {
        base[format.GetLeft()] = format;
    }

    /// <summary>
    /// Never returns null: ResolveDefaultFormat either supplies a format or throws
    /// InvalidOperationException.
    /// </summary>
    public Margins2 GetOrDefaultFormat(int index)
    {
        Margins2 format = this[index];
        if (format == null)
        {
            format = ResolveDefaultFormat();
        }
        return format;
    }

    /// <summary>
    /// Returns a GetTop value rather than a key. IndexMap is tried first with the item's index and
    /// its parent's index, and a negative result means no mapping. For example, if IndexMap gives
    /// -1 for index 7, the result is the GetTop of this[7], or of the default format when 7 is
    /// absent.
    /// </summary>
    public int GetFormatIndex(CharInfo info)
    {
        if (info.Parent != null && IndexMap != null)
        {
            int index = IndexMap.FindValue(info.Index, info.Parent.Index);
            if (index >= 0)
            {
                return index;
            }
        }
        return GetOrDefaultFormat(info.Index).GetTop();
    }

    /// <summary>
    /// Scans every value linearly and matches on GetTop, not on the key. Hashtable enumeration
    /// order is unspecified, so when several formats share a top value, any one of them may be
    /// returned. With no match, the default chain applies.
    /// </summary>
    public Margins2 FindFormatByIndex(int index)
    {
        foreach (Margins2 value in Values)
        {
            if (value.GetTop() == index)
            {
                return value;
            }
        }
        return ResolveDefaultFormat();
    }

    /// <summary>
    /// Order is the explicit default, then key 32 read through the indexer (so the fallback
    /// redirect applies), then an exception.
    /// </summary>
    private Margins2 ResolveDefaultFormat()
    {
        Margins2 format = defaultFormat;
        if (format != null)
        {
            return format;
        }
        format = this[32];
        if (format != null)
        {
            return format;
        }
        throw new global::System.InvalidOperationException(StringTable.GetString(-301300575));
    }

    /// <summary>
    /// Goes through the indexer, so with fallback enabled it also reports true for keys that are
    /// absent but redirect to a stored format.
    /// </summary>
    public bool ContainsIndex(int index)
    {
        Margins2 format = this[index];
        if (format != null)
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Builds the outline of a block arrow with a rectangular box on one side; the direction decides
/// which side holds the box and which holds the point.
/// </summary>
internal sealed class BlockArrowShape2 : ShapeBase
{
    /// <summary>
    /// After GetOutlinePath, holds the box part for directions 1 and 2 and the whole passed
    /// rectangle otherwise; UpdateBounds hands it to the base.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private global::System.Drawing.RectangleF bounds;

    internal BlockArrowShape2(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, (ShapeObject)options)
    {
        bounds = new global::System.Drawing.RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override global::System.Drawing.Drawing2D.GraphicsPath GetOutlinePath(global::System.Drawing.RectangleF rect)
    {
        // Reset on every call, so directions other than 1 and 2 leave the bounds equal to rect.
        bounds = new global::System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
        global::System.Drawing.PointF[] points;
        // The polygon is placed at the shape's offsets and sized from ShapeData; rect only feeds
        // the bounds.
        float left = OffsetX;
        float top = OffsetY;
        float height;
        float width = base.ShapeData.GetRectangle().Width;
        height = base.ShapeData.GetRectangle().Height;
        float shaftThickness = 0f;
        float headWidth = 0f;
        float headLength = 0f;
        float boxWidth = 0f;
        float boxEdge = 0f;
        float headBase = 0f;
        float headInset = 0f;
        float shaftInset = 0f;
        // Shaft, head width and head length scale with the shorter side, while the box width
        // scales with the full width.
        float minSide = global::System.Math.Min(width, height);
        if (base.ShapeData.GetFrame() != null)
        {
            // At least four adjust values are needed; with fewer, or with no frame, the fixed
            // defaults below are used. For example, a stored value equal to a quarter of
            // AdjustScale gives a shaft of 25 when the shorter side is 100.
            if (base.ShapeData.GetFrame().AdjustValues.Count > 3)
            {
                shaftThickness = minSide * (global::System.Convert.ToSingle(base.ShapeData.GetFrame().AdjustValues[0]) / AdjustScale);
                headWidth = minSide * global::System.Convert.ToSingle(base.ShapeData.GetFrame().AdjustValues[1]) / AdjustScale;
                headLength = minSide * global::System.Convert.ToSingle(base.ShapeData.GetFrame().AdjustValues[2]) / AdjustScale;
                boxWidth = width * global::System.Convert.ToSingle(base.ShapeData.GetFrame().AdjustValues[3]) / AdjustScale;
            }
            else
            {
                shaftThickness = minSide * (25000f / AdjustScale);
                headWidth = minSide * (25000f / AdjustScale);
                headLength = minSide * (25000f / AdjustScale);
                boxWidth = width * (64616f / AdjustScale);
            }
        }
        else
        {
            shaftThickness = minSide * (25000f / AdjustScale);
            headWidth = minSide * (25000f / AdjustScale);
            headLength = minSide * (25000f / AdjustScale);
            boxWidth = width * (64616f / AdjustScale);
        }
        // Worked example for width 200, height 100 and all three head values at 25: headBase is
        // 175, the x where the head starts; headInset is 25, so the head spans y 25 to 75, twice
        // headWidth; shaftInset is 37.5, so the shaft spans y 37.5 to 62.5, exactly
        // shaftThickness.
        boxEdge = boxWidth;
        headBase = width - headLength;
        headInset = height / 2f - headWidth;
        shaftInset = height / 2f - shaftThickness / 2f;
        global::System.Drawing.Drawing2D.GraphicsPath graphicsPath = new global::System.Drawing.Drawing2D.GraphicsPath();
        points = new global::System.Drawing.PointF[11];
        // Directions 1 and 2 put the box on the left and the point on the right; 3 and 4 mirror
        // this. Any other value leaves the path empty.
        switch (base.ShapeData.Direction)
        {
            case 1:
            case 2:
                points[0] = new global::System.Drawing.PointF(left, top);
                points[1] = new global::System.Drawing.PointF(left + boxEdge, top);
                points[2] = new global::System.Drawing.PointF(left + boxEdge, top + shaftInset);
                points[3] = new global::System.Drawing.PointF(left + headBase, top + shaftInset);
                points[4] = new global::System.Drawing.PointF(left + headBase, top + headInset);
                points[5] = new global::System.Drawing.PointF(left + width, top + height / 2f);
                points[6] = new global::System.Drawing.PointF(left + headBase, top + height - headInset);
                points[7] = new global::System.Drawing.PointF(left + headBase, top + height - shaftInset);
                points[8] = new global::System.Drawing.PointF(left + boxEdge, top + height - shaftInset);
                points[9] = new global::System.Drawing.PointF(left + boxEdge, top + height);
                points[10] = new global::System.Drawing.PointF(left, top + height);
                graphicsPath.AddPolygon(points);
                // The bounds become only the box: the top-left corner, width boxEdge and full
                // height.
                bounds = new global::System.Drawing.RectangleF(points[0], new global::System.Drawing.SizeF(points[1].X - points[0].X, height));
                break;
            case 3:
            case 4:
                points[0] = new global::System.Drawing.PointF(left + width - boxEdge, top);
                points[1] = new global::System.Drawing.PointF(left + width, top);
                points[2] = new global::System.Drawing.PointF(left + width, top + height);
                points[3] = new global::System.Drawing.PointF(left + width - boxEdge, top + height);
                points[4] = new global::System.Drawing.PointF(left + width - boxEdge, top + height - shaftInset);
                // In the mirrored case, headLength is measured from the left edge, where the point
                // lies.
                points[5] = new global::System.Drawing.PointF(left + headLength, top + height - shaftInset);
                points[6] = new global::System.Drawing.PointF(left + headLength, top + height - headInset);
                points[7] = new global::System.Drawing.PointF(left, top + height / 2f);
                points[8] = new global::System.Drawing.PointF(left + headLength, top + headInset);
                points[9] = new global::System.Drawing.PointF(left + headLength, top + shaftInset);
                points[10] = new global::System.Drawing.PointF(left + width - boxEdge, top + shaftInset);
                graphicsPath.AddPolygon(points);
                break;
        }
        return graphicsPath;
    }

    /// <summary>
    /// Uses whatever bounds the constructor or the last GetOutlinePath left.
    /// </summary>
    internal override void UpdateBounds()
    {
        base.SetBounds(bounds);
    }

    /// <summary>
    /// Returns four diamond vertices in order top, left, bottom, right. The top and bottom vertices
    /// sit at half the box width from the left, and the right vertex sits on the right edge. The
    /// default fraction is 0.64616, and a fourth adjust value is used directly as a fraction. For
    /// example, width 100 gives vertices at x plus 32.308.
    /// </summary>
    internal static global::System.Drawing.PointF[] CreateDiamondPoints(global::System.Drawing.RectangleF rect, global::Aspose.Cells.Drawing.Geometry geometry)
    {
        global::System.Drawing.PointF[] points;
        float x = rect.X;
        float y = rect.Y;
        float centerY;
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;
        centerY = y + rect.Height / 2f;
        float width = rect.Width;
        float boxWidth = width * 0.64616f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
        {
            boxWidth = width * (float)geometry.ShapeAdjustValues[3].Value;
        }
        points = new global::System.Drawing.PointF[4];
        points[0] = new global::System.Drawing.PointF(x + boxWidth / 2f, y);
        points[1] = new global::System.Drawing.PointF(x, centerY);
        points[2] = new global::System.Drawing.PointF(points[0].X, bottom);
        points[3] = new global::System.Drawing.PointF(right, centerY);
        return points;
    }
}
internal sealed partial class ValuePair3 : WritableContent
{
    /// <summary>
    /// Written by Open under context tag 0.
    /// </summary>
    private readonly ArgsContext first;

    /// <summary>
    /// Written by Open under context tag 1.
    /// </summary>
    private readonly ArgsContext second;

    /// <summary>
    /// Null gives null and an existing pair is returned as is. A CertificateRecord is first
    /// converted with ToStructure and then passed through again. Anything else is wrapped through
    /// Asn1Collection.FromObject.
    /// </summary>
    public static ValuePair3 FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        ValuePair3 pair = value as ValuePair3;
        if (pair != null)
        {
            return pair;
        }
        CertificateRecord certificateRecord = value as CertificateRecord;
        if (certificateRecord != null)
        {
            return FromObject((object)CertificateRecord.ToStructure(certificateRecord));
        }
        return new ValuePair3(Asn1Collection.FromObject(value));
    }

    /// <summary>
    /// Differs from CreateFromRaw only in using Asn1Collection.FromStream rather than
    /// FromStreamOptional; isExplicit is passed through unchanged.
    /// </summary>
    public static ValuePair3 CreateFromEncoded(CellRangeExpression expression, bool isExplicit)
    {
        return new ValuePair3(Asn1Collection.FromStream(expression, isExplicit));
    }

    public static ValuePair3 CreateFromRaw(CellRangeExpression expression, bool isExplicit)
    {
        return new ValuePair3(Asn1Collection.FromStreamOptional(expression, isExplicit));
    }

    public ArgsContext GetFirst()
    {
        return first;
    }

    public ArgsContext GetSecond()
    {
        return second;
    }

    /// <summary>
    /// Element order is fixed: first under tag 0, then second under tag 1, inside one DerSequence.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(2);
        vector.AddTagged(false, 0, first);
        vector.AddTagged(false, 1, second);
        return new DerSequence(vector);
    }
}
/// <summary>
/// Views the sorted Indices array through a window of array positions from RangeStart to just
/// before RangeEnd. That window covers the values from StartOffset up to StartOffset plus
/// SpanLength, and positions are reported relative to StartOffset. A present position yields
/// FilledValue and an absent one yields EmptyValue. Bit 0x200 of Flags chooses the row orientation
/// over the column orientation.
/// </summary>
internal class IndexRunRange : RangeBase
{
    /// <summary>
    /// Number of positions covered; FirstIndex, LastIndex and Count report it.
    /// </summary>
    protected readonly int SpanLength;

    /// <summary>
    /// Moved by ApplyExtent, after which the window is recomputed.
    /// </summary>
    protected int StartOffset;

    /// <summary>
    /// A negative value means no anchor, and ApplyExtent then does nothing.
    /// </summary>
    protected int AnchorOffset;

    /// <summary>
    /// Computes the window from indices, start and length before delegating to the protected
    /// constructor.
    /// </summary>
    internal IndexRunRange(ValueKind6 kind, ValueKind4 valueKind, FormulaValue2 emptyValue, FormulaValue2 filledValue, int[] indices, bool descending, int start, int length, int anchor, bool option)
        : this(kind, valueKind, emptyValue, filledValue, indices, descending, start, length, anchor, option, ComputeRange(indices, start, length))
    {
    }

    protected IndexRunRange(ValueKind6 kind, ValueKind4 valueKind, FormulaValue2 emptyValue, FormulaValue2 filledValue, int[] indices, bool descending, int start, int length, int anchor, bool option, int[] range)
        : base(kind, valueKind, emptyValue, filledValue, indices, option)
    {
        SpanLength = length;
        StartOffset = start;
        AnchorOffset = anchor;
        if (descending)
        {
            // 512 is the 0x200 bit that the other members test.
            Flags |= 512;
        }
        this.SetRangeIndices(range);
    }

    /// <summary>
    /// Copies the window bounds directly instead of recomputing them, because the offsets are
    /// identical.
    /// </summary>
    protected IndexRunRange(IndexRunRange other)
        : base(other)
    {
        SpanLength = other.SpanLength;
        StartOffset = other.StartOffset;
        AnchorOffset = other.AnchorOffset;
        RangeStart = other.RangeStart;
        RangeEnd = other.RangeEnd;
    }

    /// <summary>
    /// Keeps the other range's anchor but takes a new start, length and precomputed window.
    /// </summary>
    protected IndexRunRange(IndexRunRange other, int start, int length, int[] range)
        : base(other)
    {
        SpanLength = length;
        StartOffset = start;
        AnchorOffset = other.AnchorOffset;
        this.SetRangeIndices(range);
    }

    protected virtual void RecalculateBounds()
    {
        this.SetRangeIndices(ComputeRange(Indices, StartOffset, SpanLength));
    }

    protected void SetRangeIndices(int[] range)
    {
        RangeStart = range[0];
        RangeEnd = range[1];
    }

    protected virtual IndexRunRange CreateOffsetCopy(int offset, int length)
    {
        // The offset is relative to the current StartOffset. For example, StartOffset 10, offset 3
        // and length 4 give a copy covering values 13 to 16.
        return new IndexRunRange(this, StartOffset + offset, length, ComputeRange(Indices, StartOffset + offset, length));
    }

    public override Cursor2 Clone()
    {
        return new IndexRunRange(this);
    }

    public override Cursor2 CloneWithExtent(EvalContext3 context)
    {
        return new IndexRunRange(this);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int FirstIndex()
    {
        // Indices here are 1-based; with the flag set, the order reverses and the first index
        // becomes SpanLength.
        if ((Flags & 0x200) == 0)
        {
            return 1;
        }
        return SpanLength;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int LastIndex()
    {
        if ((Flags & 0x200) == 0)
        {
            return SpanLength;
        }
        return 1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int Count()
    {
        return SpanLength;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsSingle()
    {
        return SpanLength == 1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsAscending()
    {
        return (Flags & 0x200) == 0;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsDescending()
    {
        return (Flags & 0x200) != 0;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 OutsideValue()
    {
        return FilledValue;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int FirstOffset()
    {
        // With the flag set, the result depends on where Cursor currently stands, so the cursor
        // must be placed first.
        if ((Flags & 0x200) == 0)
        {
            return 0;
        }
        return CurrentOffset();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int LastOffset()
    {
        if ((Flags & 0x200) == 0)
        {
            return CurrentOffset();
        }
        return 0;
    }

    public override FormulaValue2 GetValueFlagged(int row, int column)
    {
        // With the flag set the row is the position; otherwise the column is.
        return GetValueAt(((Flags & 0x200) != 0) ? row : column);
    }

    public override bool ContainsFlagged(int row, int column)
    {
        return SeekValue(((Flags & 0x200) != 0) ? row : column);
    }

    /// <summary>
    /// Example: with Indices [2, 5, 9], StartOffset 3 and SpanLength 5, the window holds only 5.
    /// GetValueAt(2) searches for 5 and gets FilledValue, while GetValueAt(1) searches for 4 and
    /// gets EmptyValue.
    /// </summary>
    public override FormulaValue2 GetValueAt(int position)
    {
        if (RangeEnd == RangeStart)
        {
            return EmptyValue;
        }
        // The search covers only the window, so values outside it count as empty.
        if (global::System.Array.BinarySearch(Indices, RangeStart, RangeEnd - RangeStart, position + StartOffset) <= -1)
        {
            return EmptyValue;
        }
        return FilledValue;
    }

    public override bool SeekValue(int position)
    {
        if (RangeEnd == RangeStart)
        {
            return false;
        }
        // Leaves Cursor on the first window element that is at least the target. A miss returns
        // the complement of the insertion point, which is undone below.
        Cursor = global::System.Array.BinarySearch(Indices, RangeStart, RangeEnd - RangeStart, position + StartOffset);
        if (Cursor < 0)
        {
            Cursor = -Cursor - 1;
        }
        // False when every window element is below the target.
        return Cursor < RangeEnd;
    }

    public override void Reset()
    {
        // Starts one before the window so that the first MoveNext lands on RangeStart.
        Cursor = RangeStart - 1;
    }

    public override bool MoveNext()
    {
        Cursor++;
        return Cursor < RangeEnd;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int CurrentOffset()
    {
        // Valid only while Cursor is inside the window, that is after a successful MoveNext or
        // SeekValue.
        return Indices[Cursor] - StartOffset;
    }

    /// <summary>
    /// With the flag set, collapses to a single ArrayReference of the value at position; otherwise
    /// the range itself is returned. ToTrailing is the mirror of this.
    /// </summary>
    public override Cursor2 ToLeading(int position)
    {
        if ((Flags & 0x200) != 0)
        {
            return new ArrayReference(GetValueAt(position), GetKind(), GetValueKind(), GetSource());
        }
        return this;
    }

    /// <summary>
    /// The full span with matching kinds returns this instance. Matching offset and length with new
    /// kinds gives a copy carrying those kinds, and any other slice gives an offset copy.
    /// </summary>
    public override Cursor2 Reposition(int position, int offset, int length, ValueKind6 kind, ValueKind4 valueKind)
    {
        if ((Flags & 0x200) != 0)
        {
            return new ArrayReference(GetValueAt(position), kind, valueKind, GetSource());
        }
        if (offset == 0 && length == SpanLength)
        {
            if (HasKinds(kind, valueKind))
            {
                return this;
            }
            IndexRunRange copy = new IndexRunRange(this);
            copy.SetKinds(kind, valueKind);
            return copy;
        }
        return CreateOffsetCopy(offset, length);
    }

    public override Cursor2 ToTrailing(int position)
    {
        if ((Flags & 0x200) != 0)
        {
            return this;
        }
        return new ArrayReference(GetValueAt(position), GetKind(), GetValueKind(), GetSource());
    }

    /// <summary>
    /// The mirror of Reposition: slicing applies only when the flag is set, and otherwise the range
    /// collapses to a single value.
    /// </summary>
    public override Cursor2 ReplaceAt(int position, int offset, int length, ValueKind6 kind, ValueKind4 valueKind)
    {
        if ((Flags & 0x200) != 0)
        {
            if (offset == 0 && length == SpanLength)
            {
                if (HasKinds(kind, valueKind))
                {
                    return this;
                }
                IndexRunRange copy = new IndexRunRange(this);
                copy.SetKinds(kind, valueKind);
                return copy;
            }
            return CreateOffsetCopy(offset, length);
        }
        return new ArrayReference(GetValueAt(position), kind, valueKind, GetSource());
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool HasAnchorAscending()
    {
        // True only when the flag is set and an anchor exists; HasAnchorDescending requires the
        // flag to be clear.
        if ((Flags & 0x200) != 0)
        {
            return AnchorOffset > -1;
        }
        return false;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool HasAnchorDescending()
    {
        if ((Flags & 0x200) == 0)
        {
            return AnchorOffset > -1;
        }
        return false;
    }

    /// <summary>
    /// Shifts the window by how far the row (flag set) or column has moved from the anchor, then
    /// re-anchors. For example, anchor 5, StartOffset 10 and context row 8 give StartOffset 13 and
    /// anchor 8. This changes this instance in place.
    /// </summary>
    public override void ApplyExtent(EvalContext3 context)
    {
        if (AnchorOffset < 0)
        {
            return;
        }
        if ((Flags & 0x200) != 0)
        {
            if (context.Row == AnchorOffset)
            {
                return;
            }
            StartOffset = StartOffset + (context.Row - AnchorOffset);
            AnchorOffset = context.Row;
        }
        else
        {
            if (context.Column == AnchorOffset)
            {
                return;
            }
            StartOffset = StartOffset + (context.Column - AnchorOffset);
            AnchorOffset = context.Column;
        }
        RecalculateBounds();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsValid()
    {
        return true;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int FirstOffsetOrMinus()
    {
        // Returns -1 for an empty window. The Offset variants return FirstValue or LastValue when
        // the flag is set and 0 otherwise; the Index variants do the reverse.
        if (RangeStart != RangeEnd)
        {
            if ((Flags & 0x200) != 0)
            {
                return FirstValue();
            }
            return 0;
        }
        return -1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int LastOffsetOrMinus()
    {
        if (RangeStart != RangeEnd)
        {
            if ((Flags & 0x200) != 0)
            {
                return LastValue();
            }
            return 0;
        }
        return -1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int FirstIndexOrMinus()
    {
        if (RangeStart != RangeEnd)
        {
            if ((Flags & 0x200) == 0)
            {
                return FirstValue();
            }
            return 0;
        }
        return -1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int LastIndexOrMinus()
    {
        if (RangeStart != RangeEnd)
        {
            if ((Flags & 0x200) == 0)
            {
                return LastValue();
            }
            return 0;
        }
        return -1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int FirstValue()
    {
        if (RangeStart != RangeEnd)
        {
            // The smallest value in the window, expressed relative to StartOffset.
            return Indices[RangeStart] - StartOffset;
        }
        return -1;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int LastValue()
    {
        if (RangeStart != RangeEnd)
        {
            return Indices[RangeEnd - 1] - StartOffset;
        }
        return -1;
    }

    internal static int[] ComputeRange(int[] indices, int start, int length)
    {
        int[] range = new int[2];
        ComputeRangeInto(indices, start, length, range);
        return range;
    }

    /// <summary>
    /// Fills result with the window's array positions, start inclusive and end exclusive; an empty
    /// window has equal ends. Indices must be sorted ascending, and non-empty whenever start is not
    /// positive. A negative start that ends below 1 is empty at 0, while any other non-positive
    /// start begins at position 0.
    /// </summary>
    protected static void ComputeRangeInto(int[] indices, int start, int length, int[] result)
    {
        int end = start + length;
        int first;
        if (start < 0)
        {
            if (end < 1)
            {
                result[0] = 0;
                result[1] = 0;
                return;
            }
            first = 0;
        }
        else if (start == 0)
        {
            first = 0;
        }
        else
        {
            first = global::System.Array.BinarySearch(indices, start);
            if (first < 0)
            {
                // The insertion point is the first value above start; past the array's end, the
                // window is empty there.
                first = -first - 1;
                if (first >= indices.Length)
                {
                    result[0] = first;
                    result[1] = first;
                    return;
                }
            }
        }
        if (indices[first] >= end)
        {
            result[0] = first;
            result[1] = first;
            return;
        }
        // The search length is capped at end minus indices[first], which relies on strictly
        // increasing integers: at most that many values can lie below end. With the example above,
        // it searches positions 1 to 2 for 8 and gets end position 2.
        int last = global::System.Array.BinarySearch(indices, first, global::System.Math.Min(end - indices[first], indices.Length - first), end);
        if (last < 0)
        {
            // The insertion point is the exclusive end. If end itself is found, its position is
            // also excluded, because the window stops below end.
            last = -last - 1;
        }
        result[0] = first;
        result[1] = last;
    }
}
/// <summary>
/// A tagged record with tag 513 whose size, 6, counts only the three ushort words.
/// </summary>
internal sealed class TripleWordRecord : TaggedBlock
{
    private ushort firstWord;

    private ushort secondWord;

    private ushort thirdWord;

    internal TripleWordRecord(ushort first, ushort second, ushort third)
    {
        SetTag(513);
        SetSize(6);
        firstWord = first;
        secondWord = second;
        thirdWord = third;
    }

    internal override void Serialize(BinaryStreamWriter writer)
    {
        // Writes the tag and size header, then the three words in constructor order.
        writer.WriteShort(GetTag());
        writer.WriteShort(GetSize());
        writer.WriteUShort(firstWord);
        writer.WriteUShort(secondWord);
        writer.WriteUShort(thirdWord);
    }
}
/// <summary>
/// Signs through rounds stacked trees of height TreeHeight. The bottom tree signs the message, and
/// each higher tree signs the root of the tree below. The 32-bit field at 0 holds the layer and the
/// 64-bit field at 8 holds the tree number.
/// </summary>
internal sealed class MerkleTreeBuilder2
{
    private byte[] seed;

    private byte[] key;

    private BlockCipherParams parameters;

    private TreeHasher hasher;

    /// <summary>
    /// The top tree's root, computed in the constructor when seed is non-null and null otherwise.
    /// </summary>
    internal byte[] RootHash;

    internal MerkleTreeBuilder2(BlockCipherParams parameters, byte[] seed, byte[] key)
    {
        this.seed = seed;
        this.key = key;
        this.parameters = parameters;
        hasher = new TreeHasher(parameters);
        FixedRecordBuffer address = new FixedRecordBuffer();
        // The top layer, rounds minus 1, has only tree 0.
        address.SetUIntAt0(parameters.rounds - 1);
        address.SetULongAt8(0uL);
        if (seed != null)
        {
            RootHash = ComputeRoot(seed, key, address);
        }
        else
        {
            RootHash = null;
        }
    }

    /// <summary>
    /// At layer 0, index picks the tree and leafIndex the leaf. Each higher layer takes the low
    /// TreeHeight bits of index as its leaf and shifts index right. For example, TreeHeight 3 and
    /// index 13 give leaf 5 and tree 1 at layer 1. The root of the top layer is not recomputed,
    /// since it is RootHash.
    /// </summary>
    internal void SignInto(byte[] message, ulong index, uint leafIndex, byte[] output, ref int offset)
    {
        FixedRecordBuffer address = new FixedRecordBuffer();
        address.SetUIntAt0(0u);
        address.SetULongAt8(index);
        ByteSegments segments = BuildSignature(message, seed, leafIndex, key, address);
        ByteSegments[] layers = new ByteSegments[(int)parameters.rounds];
        layers[0] = segments;
        address.SetUIntAt0(0u);
        address.SetULongAt8(index);
        byte[] root = ComputeRootFromSignature(leafIndex, segments, message, key, address);
        uint layer;
        for (layer = 1u; layer < parameters.rounds; layer++)
        {
            // The mask is built as a 32-bit int, so TreeHeight must stay below 31.
            leafIndex = (uint)((long)index & ((1 << (int)parameters.TreeHeight) - 1));
            index >>= (int)parameters.TreeHeight;
            address.SetUIntAt0(layer);
            address.SetULongAt8(index);
            segments = BuildSignature(root, seed, leafIndex, key, address);
            layers[(int)layer] = segments;
            if (layer < parameters.rounds - 1)
            {
                root = ComputeRootFromSignature(leafIndex, segments, root, key, address);
            }
        }
        // Layers are written bottom-up, each advancing offset past its bytes.
        for (int i = 0; i < layers.Length; i++)
        {
            layers[i].WriteTo(output, ref offset);
        }
    }

    private byte[] ComputeRoot(byte[] seed, byte[] key, FixedRecordBuffer address)
    {
        return ComputeSubtreeRoot(seed, 0u, (int)parameters.TreeHeight, key, address);
    }

    /// <summary>
    /// Hashes the message with the signature prefix into the leaf node, then climbs the
    /// authentication path. Bit level of leafIndex says whether the node is a left child (0) or a
    /// right child (1), which decides the argument order. The node index at field 28 becomes
    /// index/2 or (index-1)/2. For example, leaf 5 gives 2, then 1, then 0.
    /// </summary>
    private byte[] ComputeRootFromSignature(uint leafIndex, ByteSegments segments, byte[] message, byte[] key, FixedRecordBuffer address)
    {
        FixedRecordBuffer nodeAddress = new FixedRecordBuffer(address);
        nodeAddress.SetUIntAt16AndClear(0u);
        nodeAddress.SetUIntAt20(leafIndex);
        byte[] prefix = segments.GetPrefix();
        byte[][] authPath = segments.GetSegments();
        byte[] node = new byte[parameters.DigestSize];
        // node is then overwritten in place at each level, because EncryptWithTags writes its
        // output into the same buffer.
        hasher.ComputeHash(prefix, message, key, nodeAddress, node);
        nodeAddress.SetUIntAt16AndClear(2u);
        nodeAddress.SetUIntAt28(leafIndex);
        for (uint level = 0u; level < parameters.TreeHeight; level++)
        {
            nodeAddress.SetUIntAt24(level + 1);
            if (((int)leafIndex & (1 << (int)level)) == 0)
            {
                nodeAddress.SetUIntAt28(nodeAddress.GetUIntAt28() / 2);
                parameters.EncryptWithTags(key, nodeAddress, node, authPath[(int)level], node);
            }
            else
            {
                nodeAddress.SetUIntAt28((nodeAddress.GetUIntAt28() - 1) / 2);
                parameters.EncryptWithTags(key, nodeAddress, authPath[(int)level], node, node);
            }
        }
        return node;
    }

    /// <summary>
    /// For each level, the sibling subtree starts at ((leafIndex &gt;&gt; level) ^ 1) &lt;&lt;
    /// level and has height level. For example, leaf 5 at level 1 gives sibling 3 and leaves 6 to
    /// 7. The leaf's own prefix is then hashed from message and seed.
    /// </summary>
    private ByteSegments BuildSignature(byte[] message, byte[] seed, uint leafIndex, byte[] key, FixedRecordBuffer address)
    {
        byte[][] authPath = new byte[(int)parameters.TreeHeight][];
        FixedRecordBuffer nodeAddress = new FixedRecordBuffer(address);
        nodeAddress.SetUIntAt16AndClear(2u);
        nodeAddress.SetUIntAt0(address.GetUIntAt0());
        nodeAddress.SetULongAt8(address.GetULongAt8());
        for (int level = 0; level < (long)parameters.TreeHeight; level++)
        {
            uint sibling = leafIndex >> level ^ 1;
            authPath[level] = ComputeSubtreeRoot(seed, sibling << level, level, key, nodeAddress);
        }
        nodeAddress = new FixedRecordBuffer(address);
        nodeAddress.SetUIntAt16AndClear(0u);
        nodeAddress.SetUIntAt20(leafIndex);
        byte[] prefix = hasher.ComputeHash(message, seed, key, nodeAddress);
        return new ByteSegments(prefix, authPath);
    }

    /// <summary>
    /// Returns null unless startIndex is a multiple of 2 to the height. Leaves are generated in
    /// order and pushed with level 1. Equal-level stack tops are merged into parents, and the
    /// single remaining entry is the root. For example, height 2 merges leaves 0 and 1, then 2 and
    /// 3, then the two results.
    /// </summary>
    private byte[] ComputeSubtreeRoot(byte[] seed, uint startIndex, int height, byte[] key, FixedRecordBuffer address)
    {
        if (startIndex >> height << height != startIndex)
        {
            return null;
        }
        global::System.Collections.Generic.Stack<ByteBlob2> stack = new global::System.Collections.Generic.Stack<ByteBlob2>();
        FixedRecordBuffer nodeAddress = new FixedRecordBuffer(address);
        for (uint position = 0u; position < (uint)(1 << height); position++)
        {
            nodeAddress.SetUIntAt16AndClear(0u);
            nodeAddress.SetUIntAt20(startIndex + position);
            byte[] node = new byte[parameters.DigestSize];
            hasher.ComputeHash(seed, key, nodeAddress, node);
            nodeAddress.SetUIntAt16AndClear(2u);
            nodeAddress.SetUIntAt24(1u);
            nodeAddress.SetUIntAt28(startIndex + position);
            uint level = 1u;
            uint nodeIndex = global::System.Convert.ToUInt32(startIndex + position);
            // Each merge puts the popped left node first and the new node second, matching the
            // order used when climbing a path.
            while (stack.Count > 0 && stack.Peek().Level == level)
            {
                nodeIndex = (nodeIndex - 1) / 2;
                nodeAddress.SetUIntAt28(nodeIndex);
                ByteBlob2 leftNode = stack.Pop();
                parameters.EncryptWithTags(key, nodeAddress, leftNode.Data, node, node);
                level = level + 1u;
                nodeAddress.SetUIntAt24(level);
            }
            stack.Push(new ByteBlob2(node, level));
        }
        return stack.Peek().Data;
    }

    /// <summary>
    /// Repeats SignInto's index split but also recomputes the top layer, then compares the final
    /// root with expectedRoot. layers must hold rounds entries.
    /// </summary>
    internal bool VerifySignature(byte[] message, ByteSegments[] layers, byte[] key, ulong index, uint leafIndex, byte[] expectedRoot)
    {
        FixedRecordBuffer address = new FixedRecordBuffer();
        ByteSegments segments = layers[0];
        address.SetUIntAt0(0u);
        address.SetULongAt8(index);
        byte[] root = ComputeRootFromSignature(leafIndex, segments, message, key, address);
        for (uint layer = 1u; layer < parameters.rounds; layer++)
        {
            leafIndex = (uint)((long)index & ((1 << (int)parameters.TreeHeight) - 1));
            index >>= (int)parameters.TreeHeight;
            segments = layers[(int)layer];
            address.SetUIntAt0(layer);
            address.SetULongAt8(index);
            root = ComputeRootFromSignature(leafIndex, segments, root, key, address);
        }
        return ArrayCopier.AreEqual(expectedRoot, root);
    }
}
/// <summary>
/// Reads one nested entry's Id, Name and Value from a record token stream.
/// </summary>
internal sealed class NamedReferenceParser
{
    internal int Id;

    internal string Name;

    internal string Value;

    internal NamedReferenceParser()
    {
        // -1 marks that no entry supplied an Id.
        Id = -1;
    }

    /// <summary>
    /// Kind 0 ends the record, and kind 1 descends into an entry. Every other kind, including 2 to
    /// 15, falls through to skip its payload. Several entries overwrite the same fields, so the
    /// last one wins.
    /// </summary>
    internal void ParseBody(RecordReader4 reader)
    {
        reader.BeginRecord();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    ParseEntry(reader);
                    continue;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Kinds 1 to 3 are read in place and the loop continues without skipping; other kinds skip
    /// their payload, and kind 0 ends the entry.
    /// </summary>
    private void ParseEntry(RecordReader4 reader)
    {
        reader.BeginRecord();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    Id = reader.ReadInt32();
                    continue;
                case 2:
                    Name = reader.ReadString();
                    continue;
                case 3:
                    Value = reader.ReadString();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }
}
