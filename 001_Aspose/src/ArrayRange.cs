/*
 * Presents one formula value as a constant array of rowCount by columnCount cells in which every
 * element is that same value. Every per-cell accessor ignores its row, column or index and returns
 * or renders the single source, so the shape is the only thing that varies between instances.
 * Shape queries answer 1 by 1 whenever ArrayFormulaHelpers.IsScalarMode reports the mode as
 * scalar, and the stored counts otherwise. CreateView and the slice methods build new wrappers
 * over the same source instead of expanding it into cells.
 */
using System.Text;

sealed class ArrayRange : ArrayViewBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly FormulaValue2 source;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly int rowCount;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly int columnCount;

    /// <summary>
    /// Stores the shape as given, with no check that rows or columns are positive; elementKind,
    /// resultKind and flag go to the base class.
    /// </summary>
    internal ArrayRange(FormulaValue2 value, int rows, int columns, ValueKind6 elementKind, ValueKind4 resultKind, bool flag)
        : base(elementKind, resultKind, flag)
    {
        this.source = value;
        this.rowCount = rows;
        this.columnCount = columns;
    }

    public override int RowCount
    {
        get
        {
            return this.rowCount;
        }
    }

    public override int ColumnCount
    {
        get
        {
            return this.columnCount;
        }
    }

    public override FormulaValue2 Source
    {
        get
        {
            return this.source;
        }
    }
    public override object SourceObject
    {
        get
        {
            return this.source;
        }
    }

    /// <summary>
    /// Position is ignored, because every cell holds the same source.
    /// </summary>
    public override FormulaValue2 GetSourceAt(int row, int column)
    {
        return this.source;
    }

    public override FormulaValue2 GetSourceItem(int index)
    {
        return this.source;
    }

    public override bool IsSameSource(int row, int column, FormulaValue2 value)
    {
        return this.source.IsEqualTo(value);
    }

    /// <summary>
    /// Only the requested sizes survive. Row and column offsets are dropped, since any window of a
    /// uniform array looks the same, and the base flag is reset to false. Example: slicing a 5x4
    /// range to 2 rows and 3 columns gives a 2x3 range over the same source.
    /// </summary>
    public override ArrayViewBase Slice(int row, int rows, int column, int columns)
    {
        return new ArrayRange(this.source, rows, columns, this.GetElementKind(), this.GetResultKind(), false);
    }

    public override ArrayViewBase Clone()
    {
        // Unlike Slice, a clone keeps the base flag.
        return new ArrayRange(this.source, this.rowCount, this.columnCount, this.GetElementKind(), this.GetResultKind(), this.GetFlag());
    }

    internal override FormulaValue2 GetSourceRange(int row, int column)
    {
        return this.source;
    }

    internal override Token2 ToDescriptor(int row, int column, EvalContext2 context)
    {
        return this.source.ToToken(context);
    }
    internal override object GetValue(int row, int column, EvalContext3 context)
    {
        return this.source.GetObjectValue(context);
    }
    internal override void AppendTo(int row, int column, StringBuilder builder, FormatOptions options)
    {
        this.source.AppendFormatted(builder, options);
    }

    /// <summary>
    /// Hands the writer only the shape: it allocates rowCount rows, fills them from row 0 across
    /// columnCount columns, and the writer's collected values are returned.
    /// </summary>
    protected override object Serialize(ArrayWriterBase writer)
    {
        writer.AllocateRows(this.rowCount);
        writer.FillRange(0, this.rowCount, this.columnCount);
        return writer.GetValues();
    }
    public override AccessKind GetValueType(EvalContext3 context, int mode)
    {
        return default(AccessKind);
    }

    public override FormulaValue2 Evaluate(EvalContext3 context)
    {
        return this.source.Evaluate(context);
    }

    /// <summary>
    /// A 1x1 shape or scalar mode yields an ArrayReference over the bare source; any other shape
    /// yields a BroadcastArray that carries both counts.
    /// </summary>
    public override Cursor2 CreateView(EvalContext3 context, int mode)
    {
        if ((this.rowCount == 1 && this.columnCount == 1) || ArrayFormulaHelpers.IsScalarMode(mode))
        {
            return new ArrayReference(this.source, this.GetElementKind(), this.GetResultKind(), false);
        }
        return new BroadcastArray(this.source, this.GetElementKind(), this.GetResultKind(), this.rowCount, this.columnCount);
    }
    public override bool IsScalar(EvalContext3 context, int mode)
    {
        return (this.rowCount == 1 && this.columnCount == 1) || ArrayFormulaHelpers.IsScalarMode(mode);
    }

    public override bool IsSingleRow(EvalContext3 context, int mode)
    {
        return this.rowCount == 1 || ArrayFormulaHelpers.IsScalarMode(mode);
    }

    public override bool IsSingleColumn(EvalContext3 context, int mode)
    {
        return this.columnCount == 1 || ArrayFormulaHelpers.IsScalarMode(mode);
    }

    /// <summary>
    /// In scalar mode the constant holds 1 in both its upper and lower 32-bit halves, matching the
    /// 1 by 1 shape that GetDimensions reports. Otherwise the stored counts are packed by
    /// ExpressionBase2.PackSize.
    /// </summary>
    public override long GetSize(EvalContext3 context, int mode)
    {
        if (ArrayFormulaHelpers.IsScalarMode(mode))
        {
            return 4294967297L;
        }
        return ExpressionBase2.PackSize(this.rowCount, this.columnCount);
    }

    /// <summary>
    /// Fills dimensions[0] and dimensions[1], so the caller must pass at least two slots. Scalar
    /// mode returns this wrapper; other modes return the underlying source.
    /// </summary>
    public override FormulaValue2 GetDimensions(int[] dimensions, EvalContext3 context, int mode)
    {
        if (ArrayFormulaHelpers.IsScalarMode(mode))
        {
            dimensions[0] = 1;
            dimensions[1] = 1;
            return this;
        }
        dimensions[0] = this.rowCount;
        dimensions[1] = this.columnCount;
        return this.source;
    }

    /// <summary>
    /// A 3x4 range writes 3 and returns a 1x4 range over the same source. A single-row range, or
    /// scalar mode, writes 1 and returns this.
    /// </summary>
    public override FormulaValue2 GetRowSlice(int[] dimensions, EvalContext3 context, int mode)
    {
        if (this.rowCount == 1 || ArrayFormulaHelpers.IsScalarMode(mode))
        {
            dimensions[0] = 1;
            return this;
        }
        dimensions[0] = this.rowCount;
        return new ArrayRange(this.source, 1, this.columnCount, this.GetElementKind(), this.GetResultKind(), false);
    }

    /// <summary>
    /// Column counterpart of GetRowSlice: a 3x4 range writes 4 and returns a 3x1 range.
    /// </summary>
    public override FormulaValue2 GetColumnSlice(int[] dimensions, EvalContext3 context, int mode)
    {
        if (this.columnCount == 1 || ArrayFormulaHelpers.IsScalarMode(mode))
        {
            dimensions[0] = 1;
            return this;
        }
        dimensions[0] = this.columnCount;
        return new ArrayRange(this.source, this.rowCount, 1, this.GetElementKind(), this.GetResultKind(), false);
    }
    /// <summary>
    /// A 2 by 3 range prints ConstArrayPtg{2x3:, then the source's own text, then a closing brace.
    /// </summary>
    public override void AppendFormatted(StringBuilder builder, FormatOptions options)
    {
        builder.Append("ConstArrayPtg{");
        builder.Append(NumberFormatter.FormatInt(this.rowCount));
        builder.Append('x');
        builder.Append(NumberFormatter.FormatInt(this.columnCount));
        builder.Append(":");
        this.source.AppendFormatted(builder, options);
        builder.Append('}');
    }
    /// <summary>
    /// Requires kind 0, an ArrayRange, equal counts and an equal source; base-class kinds and flags
    /// are not compared.
    /// </summary>
    public override bool IsEqualTo(FormulaValue2 other)
    {
        if (other.GetKind() != 0 || !(other is ArrayRange))
        {
            return false;
        }
        ArrayRange otherRange = (ArrayRange)other;
        return this.rowCount == otherRange.rowCount && this.columnCount == otherRange.columnCount && this.source.IsEqualTo(otherRange.source);
    }
    /// <summary>
    /// The shape plays no part: the result is the source when other equals it, and null otherwise.
    /// </summary>
    public override FormulaValue2 GetMatching(FormulaValue2 other)
    {
        if (this.source.IsEqualTo(other))
        {
            return this.source;
        }
        return null;
    }
}
