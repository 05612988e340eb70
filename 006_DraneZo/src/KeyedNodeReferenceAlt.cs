/// <summary>
/// Stores the name as key and the element as target; both overridden members are empty and do
/// nothing.
/// </summary>
internal sealed class KeyedNodeReferenceAlt : ModelBase
{
    public KeyedNodeReferenceAlt(string name, ReportElement element)
    {
        key = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Reset()
    {
    }
}
