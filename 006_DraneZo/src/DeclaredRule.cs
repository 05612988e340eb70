/// <summary>
/// Holds a property string and a report element, starts inactive and disabled, and overrides both
/// operations with bodies that do nothing.
/// </summary>
internal sealed class DeclaredRule : ModelBase
{
    public DeclaredRule(string strProperty, ReportElement oFieldContainer)
    {
        eqwd = strProperty;
        target = oFieldContainer;
        isActive = false;
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
        return;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        return;
    }
}
