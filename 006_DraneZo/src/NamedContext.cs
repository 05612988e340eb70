/// <summary>
/// Model holding a name and a report element; the element callback does nothing, and the other
/// override copies eqwd into eqwe.
/// </summary>
internal sealed class NamedContext : ModelBase
{
    public NamedContext(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
