/// <summary>
/// Stores a name and target element in base fields. Both of its overrides are deliberately empty
/// no-ops.
/// </summary>
internal sealed class NamedBinding4 : ModelBase
{
    public NamedBinding4(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Reset()
    {
    }
}
