/// <summary>
/// A rule that only stores its expression and target; both of its override methods do nothing.
/// </summary>
internal sealed class NoOpRule3 : ModelBase
{
    public NoOpRule3(string a, ReportElement b)
    {
        expression = a;
        target = b;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
    public override void Evaluate() { }
}
