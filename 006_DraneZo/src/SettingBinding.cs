/// <summary>
/// Stores a name and a report element; __nb8defe3c7382b964bf469f5e copies the name from eqwd into
/// eqwe, and the element override does nothing.
/// </summary>
internal sealed class SettingBinding: ModelBase
{
    public SettingBinding(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
