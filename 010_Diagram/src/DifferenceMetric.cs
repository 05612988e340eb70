/// <summary>
/// Binary operation that evaluates the left operand and then the right one, with the same context
/// and registry, and returns left minus right; GetOperatorText takes its operator text from the
/// string table.
/// </summary>
internal sealed class DifferenceMetric : BinaryOperation
{
    public DifferenceMetric(FunctionArgument left, FunctionArgument right)
        : base(left, right)
    {
    }

    public override double __nfedd8bc6c2de5f4b6da2b6cd(EvalContext e, NamedItemRegistry f)
    {
        double num = this.left.__nfedd8bc6c2de5f4b6da2b6cd(e, f);
        double num2 = this.right.__nfedd8bc6c2de5f4b6da2b6cd(e, f);
        return (num - num2);
    }

    public override string GetOperatorText()
    {
        return StringTable.GetString2(-231454292);
    }
}
