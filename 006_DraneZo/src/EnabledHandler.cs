/// <summary>
/// A ModelBase that stores the given name and element in the inherited eqwd and target fields and
/// sets isActive to true; both overrides do nothing.
/// </summary>
internal sealed class EnabledHandler : ModelBase
{
    public EnabledHandler(string name, ReportElement element)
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
