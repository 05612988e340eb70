/// <summary>
/// Model node that stores the given name and element, starts active, and overrides both hook
/// methods with empty bodies.
/// </summary>
internal sealed class EmptyNode3 : ModelBase
{
    public EmptyNode3(string name, ReportElement element)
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
