/// <summary>
/// Presents a jagged double array as a grid of numbers, keeping the array reference as given. Rows
/// may differ in length or be null: MaxColumnCount takes the longest non-null row, while
/// GetRowLength reports 0 and GetRow returns null for a null row. Every row reports
/// ValueKind.Number. The cell accessors index the arrays directly, so a null row or a column past
/// its row's end throws. IsSameSource compares array references rather than contents. CellMatches
/// is true only for a number value equal to the stored double.
/// </summary>
internal sealed class JaggedDoubleMatrix : ArrayGrid
{
    private readonly double[][] rows;
    public JaggedDoubleMatrix(double[][] rows)
    {
        this.rows = rows;
    }
    internal double[][] GetMatrix()
    {
        return rows;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int RowCount()
    {
        return rows.Length;
    }
    public int MaxColumnCount()
    {
        int max = 0;
        foreach (double[] row in rows)
        {
            if (row != null && row.Length > max)
            {
                max = row.Length;
            }
        }
        return max;
    }
    public int GetRowLength(int row)
    {
        if (rows[row] != null)
        {
            return rows[row].Length;
        }
        return 0;
    }
    public IGridBuffer GetRow(int row)
    {
        if (rows[row] != null)
        {
            return new NumericArray(rows[row]);
        }
        return null;
    }
    public ValueKind GetRowType(int row)
    {
        return ValueKind.Number;
    }
    public bool IsSameSource(ArrayGrid other)
    {
        return other is JaggedDoubleMatrix && ((JaggedDoubleMatrix)other).rows == rows;
    }
    public bool CellMatches(int row, int column, FormulaValue2 value)
    {
        return value.IsNumber() && ((NumberValue)value).GetValue() == rows[row][column];
    }
    public FormulaValue2 GetCell(int row, int column)
    {
        return new NumberValue(rows[row][column]);
    }
    public Token2 GetCellValue(int row, int column, EvalContext2 context)
    {
        return NumericExpression.CreateDouble(rows[row][column]);
    }
    public object GetRawCell(int row, int column, EvalContext3 context)
    {
        return rows[row][column];
    }
    public void AppendCell(int row, int column, System.Text.StringBuilder builder, FormatOptions options)
    {
        builder.Append(rows[row][column]);
    }
}
