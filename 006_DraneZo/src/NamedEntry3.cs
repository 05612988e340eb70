/// <summary>
/// Pairs a name with a report element and starts out active. Both overridden hooks do nothing.
/// </summary>
internal sealed class NamedEntry3 : ModelBase
{
    public NamedEntry3(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
