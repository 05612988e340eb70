/// <summary>
/// Models a grid of apua rows by apub columns whose cells are never stored but computed as start +
/// k * step, where k is the row-major position row * apub + column. Element reads, row and column
/// slices and the bulk fills all derive their values from that formula, so start, step and the grid
/// shape are the only state. Row slices become ArithmeticSequence objects with the same step;
/// column slices step by apub * step, because vertically adjacent cells are apub positions apart.
/// For example, with 3 columns, start 1 and step 0.5, cell (1, 2) is 1 + 5 * 0.5 = 3.5.
/// </summary>
sealed class ArithmeticArray : GridCursorBase
{
    protected readonly double start;
    protected readonly double step;

    internal ArithmeticArray(int rows, int columns, double start, double step)
        : base((ValueKind6)64, ValueKind4.Function, rows, columns)
    {

        this.start = start;
        this.step = step;
    }

    /// <summary>
    /// 拷贝构造函数
    /// </summary>
    protected ArithmeticArray(ArithmeticArray source)
        : base(source)
    {
        this.start = source.start;
        this.step = source.step;
    }

    /// <summary>
    /// Returns a copy made through the copy constructor, carrying start and step over unchanged.
    /// </summary>
    public override Cursor2 Transpose()
    { return new ArithmeticArray(this); }

    public override Cursor2 Diagonal(EvalContext3 context)
    { return new ArithmeticArray(this); }

    public override FormulaValue2 GetElement(int row, int column)
    {
        return new NumberValue(start + (row * apub + column) * step);
    }

    public override FormulaValue2 ElementAt(int index)
    {
        return new NumberValue(start + index * step);
    }

    public override FormulaValue2 CurrentElement()
    {
        // Same formula as GetElement, with apuc and apud taking the place of row and column.
        return new NumberValue(start + (apuc * apub + apud) * step);
    }

    public override Cursor2 Row(int i)
    {
        if (apua == 1) return this;
        if (apub == 1) return new ArrayReference(new NumberValue(start + i * this.step), (ValueKind6)64, ValueKind4.Function, false);
        // Row i begins at position i * apub; with 4 columns, start 0 and step 1, row 2 starts at
        // 8.
        return new ArithmeticSequence(apub, false, start + i * apub * step, step);
    }

    public override Cursor2 RowRangeWith(int i, int j, int count, ValueKind6 layoutKind, ValueKind4 valueKind)
    {
        // A one-row grid asked for all of its columns from column 0 is returned as is.
        if (apua == 1) if (j == 0) if (count == apub) return this;
        if (count == 1) return new ArrayReference(new NumberValue(start + (i * apub + j) * step), layoutKind, valueKind, false);
        return new ArithmeticSequence(count, false, start + (i * apub + j) * step, step);
    }

    public override Cursor2 Column(int j)
    {
        if (apub == 1) return this;
        if (apua == 1) return new ArrayReference(new NumberValue(start + j * step), (ValueKind6)64, ValueKind4.Function, false);
        return new ArithmeticSequence(apua, true, start + j * step, apub * step);
    }

    public override Cursor2 ColumnRangeWith(int j, int i, int count, ValueKind6 layoutKind, ValueKind4 valueKind)
    {
        if (apub == 1) if (i == 0) if (count == apua) return this;
        if (count == 1) return new ArrayReference(new NumberValue(start + (i * apub + j) * step), layoutKind, valueKind, false);
        return new ArithmeticSequence(count, true, start + (i * apub + j) * step, apub * step);
    }

    public override FormulaValue2 FillDense(double[] A, EvalContext3 context, GraphicStyleFlags flags)
    {
        double v = start;
        // Writes by repeated addition in row-major order, so A must hold at least apua * apub
        // values.
        for (int i = 0, n = apua * apub; i < n; i++)
        {
            A[i] = v;
            v += step;
        }
        return new NumberValue(apua * apub);
    }

    public override ErrorValue FillJagged(double[][] A, EvalContext3 context, GraphicStyleFlags flags)
    {
        double v = start;
        for (int i = 0; i < apua; i++)
        {
            double[] d = A[i];
            for (int j = 0; j < apub; j++)
            {
                d[j] = v;
                v += step;
            }
        }
        return null;
    }
}
