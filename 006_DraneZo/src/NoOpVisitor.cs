/// <summary>
/// Provides an empty visit, so subclasses only override what they need.
/// </summary>
internal abstract class NoOpVisitor : ModelBase
{
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
