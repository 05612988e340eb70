/// <summary>
/// Model source that stores an href and target; Resolve and the other override do nothing.
/// </summary>
internal sealed class LiteralSource : ModelBase
{
    public LiteralSource(string hrefValue, ReportElement resourceUri)
    {
        href = hrefValue;
        target = resourceUri;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement destLocation)
    {
    }

    public override void Resolve()
    {
    }
}
