/// <summary>
/// Link model that stores a name and a target element; both of its overrides do nothing.
/// </summary>
internal sealed class DefaultLink : ModelBase
{
    public DefaultLink(string linkName, ReportElement element)
    {
        name = linkName;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void ResolveName()
    {
    }
}
