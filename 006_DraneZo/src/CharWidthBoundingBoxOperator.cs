/*
 * Reports itself enabled only when given exactly six operands, does nothing when executed, and
 * wraps itself in a SetCharWidthBoundingBox operator with the given index.
 */
using System.Collections.Generic;

internal sealed class CharWidthBoundingBoxOperator : OperatorBase
{
    public override void SetOperators(IList<PdfValue> operands)
    {
        enabled = operands.Count == 6;
    }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
    }

    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.SetCharWidthBoundingBox(index, this);
    }
}
