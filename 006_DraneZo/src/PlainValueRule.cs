/// <summary>
/// A rule whose Evaluate copies its expression unchanged into the result, with no parsing.
/// </summary>
internal sealed class PlainValueRule : ModelBase
{
    public PlainValueRule(string a, ReportElement b)
    {
        expression = a;
        target = b;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
    public override void Evaluate()
    {
        result = expression;
    }
}
