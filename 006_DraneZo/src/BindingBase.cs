/// <summary>A named binding to a report element that reacts to no changes.</summary>
internal sealed class BindingBase : ModelBase
{
    /// <summary>
    /// Both change callbacks are empty, so this binding only carries a name and a target element.
    /// </summary>
    public BindingBase(string name, ReportElement element)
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
