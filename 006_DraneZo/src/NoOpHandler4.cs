/// <summary>
/// A ModelBase that stores a name and a ReportElement; both overrides do nothing.
/// </summary>
internal sealed class NoOpHandler4 : ModelBase
{
    public NoOpHandler4(string name, ReportElement propuloader)
    {
        eqwd = name;
        target = propuloader;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement queue)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
