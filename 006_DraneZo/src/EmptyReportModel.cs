/// <summary>
/// Stores a name and a report element, starts out active, and leaves both overridden hooks empty,
/// so calls to them change nothing.
/// </summary>
internal sealed class EmptyReportModel : ModelBase
{
    public EmptyReportModel(string name, ReportElement element)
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
