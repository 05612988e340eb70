/// <summary>
/// Stores a value and target element; both overridden hooks do nothing.
/// </summary>
internal sealed class PassiveHandler : ModelBase
{
    public PassiveHandler(string value, ReportElement enumCulture)
    {
        eqwd = value;
        target = enumCulture;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
