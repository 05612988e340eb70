/// <summary>
/// Model rule that stores its expression and target, but whose Evaluate and element hook do
/// nothing.
/// </summary>
internal sealed class EmptyRule : ModelBase
{
    public EmptyRule(string expression, ReportElement element)
    {
        this.expression = expression;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
    }
}
