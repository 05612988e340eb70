/// <summary>
/// Builds a jagged Token2 array from an ArrayViewBase. AllocateRows sizes the outer array. BeginRow
/// creates a fresh row that SetValueFromExpression, SetValueFromEngine and FillRow then write into,
/// while ClearFlag and FillRange place one shared default row. Every value is coerced with the same
/// EvalContext2, the default token is computed once and cached, and GetValues returns the array
/// itself rather than a copy.
/// </summary>
internal sealed class ArrayWriter : ArrayWriterBase
{
    [FieldFlag]
    private readonly ArrayViewBase source;
    [FieldFlag]
    private readonly EvalContext2 context;
    private Token2[][] rows;
    private Token2[] currentRow;
    /// <summary>
    /// Set on first need from source.GetDefaultValue(); FillRow, ClearFlag and FillRange all reuse
    /// it.
    /// </summary>
    private Token2 defaultToken;
    /// <summary>
    /// One instance is shared by every row set through ClearFlag or FillRange, and it is sized by
    /// the columnCount of whichever of them runs first.
    /// </summary>
    private Token2[] defaultRow;
    public ArrayWriter(ArrayViewBase view, EvalContext2 evalContext)
    {
        source = view;
        context = evalContext;
    }
    public void AllocateRows(int rowCount)
    {
        rows = new Token2[rowCount][];
    }
    public bool BeginRow(int row, int columnCount)
    {
        // Needs AllocateRows first; later value and fill calls target this row until the next
        // BeginRow.
        currentRow = new Token2[columnCount];
        rows[row] = currentRow;
        return true;
    }
    public bool SetValueFromExpression(int column, FormulaValue2 value)
    {
        currentRow[column] = value.Coerce(context);
        return true;
    }
    public bool SetValueFromEngine(int column, int sourceRow, int sourceColumn)
    {
        currentRow[column] = source.GetToken(sourceRow, sourceColumn, context);
        return true;
    }
    public bool FillRow(int start, int count)
    {
        if (defaultToken == null)
        {
            defaultToken = source.GetDefaultValue().Coerce(context);
        }
        ArrayUtil.FillObjects(currentRow, start, count, defaultToken);
        return true;
    }
    public bool ClearFlag(int row, int columnCount)
    {
        if (defaultRow == null)
        {
            if (defaultToken == null)
            {
                defaultToken = source.GetDefaultValue().Coerce(context);
            }
            defaultRow = new Token2[columnCount];
            ArrayUtil.FillObjects(defaultRow, 0, defaultRow.Length, defaultToken);
        }
        rows[row] = defaultRow;
        return true;
    }
    public bool FillRange(int start, int count, int columnCount)
    {
        if (defaultRow == null)
        {
            if (defaultToken == null)
            {
                defaultToken = source.GetDefaultValue().Coerce(context);
            }
            defaultRow = new Token2[columnCount];
            ArrayUtil.FillObjects(defaultRow, 0, defaultRow.Length, defaultToken);
        }
        ArrayUtil.FillObjects(rows, start, count, defaultRow);
        return true;
    }
    public object GetValues()
    {
        return rows;
    }
}
