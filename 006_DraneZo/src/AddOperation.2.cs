/*
 * Pops the top operand, then the next, as doubles, and pushes their sum as a VariantValue, with
 * the earlier-pushed value on the left.
 */
using System;

internal sealed class AddOperation : ValueValidator2
{
    public override void Accept(OperandStack evaluator)
    {
        var n2 = (Double)evaluator.Pop();
        var n1 = (Double)evaluator.Pop();
        evaluator.Push((VariantValue)(n1 + n2));
    }
}
