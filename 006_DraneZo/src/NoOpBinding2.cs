/// <summary>
/// ModelBase binding that stores a name and target element and marks itself active. Both of its
/// overridden hooks are empty, so calling them does nothing.
/// </summary>
internal sealed class NoOpBinding2 : ModelBase
{
    public NoOpBinding2(string name, ReportElement element)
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
