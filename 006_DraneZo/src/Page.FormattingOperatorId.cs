/// <summary>
/// Pops the right operand, then the left, as doubles and pushes whether left &gt;= right.
/// </summary>
internal sealed class GreaterOrEqualOperator : ValueValidator2
{
    public override void Accept(OperandStack argEvaluationStack)
    {
        double right = (double)argEvaluationStack.Pop();
        double left = (double)argEvaluationStack.Pop();
        argEvaluationStack.Push((VariantValue)(left >= right));
    }
}
