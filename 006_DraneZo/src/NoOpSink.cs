/// <summary>
/// A ModelBase that stores a name and element and whose two overrides do nothing.
/// </summary>
internal sealed class NoOpSink : ModelBase
{
    public NoOpSink(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
