/*
 * Operator that counts as enabled only with exactly two operand values, does nothing when
 * executed, and hands out SetCharWidth operators bound to itself.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class CharWidthOperator : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
    }

    public override Operator GetOperator(int index)
    {
        return new DraneZo.Operators.SetCharWidth(index, this);
    }

    public override void SetOperators(IList<PdfValue> values)
    {
        enabled = values.Count == 2;
    }
}
