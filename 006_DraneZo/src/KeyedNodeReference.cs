/// <summary>
/// Records a name as key and an element as target; both overridden members do nothing.
/// </summary>
internal sealed class KeyedNodeReference : ModelBase
{
    public KeyedNodeReference(string name, ReportElement element)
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
