/// <summary>
/// Exposes a window over a shared array of formula values that starts at a fixed offset.
/// WithLocation ignores the given context and returns a copy that reuses this operand's location,
/// updater, array and offset. SetElementAt calls EnsureCache(2) on the value, stores it in the name
/// info of the element at offset plus index, and always returns false.
/// </summary>
internal sealed class CellRangeOperand : BaseNullableLink, IScalable2, IRowCursor, FormulaCopy
{
    private readonly FormulaValue2[] values;

    private readonly int startIndex;

    public CellRangeOperand(EvalContext3 context, FormulaValue2 value, FormulaValue2[] rcs, int s)
        : base(context, value)
    {
        values = rcs;
        startIndex = s;
    }

    private CellRangeOperand(CellRangeOperand o)
        : base(o.location, o.updater)
    {
        values = o.values;
        startIndex = o.startIndex;
    }

    public override FormulaCopy WithLocation(EvalContext3 context)
    {
        return new CellRangeOperand(this);
    }

    public void EnsureOwnArray()
    {
    }

    public bool SetElementAt(int index, FormulaValue2 rcs)
    {
        rcs.EnsureCache(2);
        ((NameReferenceExpression)(values[startIndex + index])).GetNameInfo().alze = rcs;

        return false;
    }
}
