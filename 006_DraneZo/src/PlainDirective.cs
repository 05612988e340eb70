/// <summary>
/// Directive that records its name and parent, starts inactive and leaves both overridden hooks
/// empty.
/// </summary>
internal sealed class PlainDirective : ModelBase
{
    public PlainDirective(string name, ReportElement pParent)
    {
        eqwd = name;
        target = pParent;
        isActive = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement child)
    {

    }

    public override void __nb8defe3c7382b964bf469f5e()
    {

    }
}
