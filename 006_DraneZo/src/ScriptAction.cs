/// <summary>
/// Model that stores the given name and source element in inherited fields; both overridden hooks
/// do nothing.
/// </summary>
internal sealed class ScriptAction : ModelBase
{
    public ScriptAction(string name, ReportElement source)
    {
        eqwd = name;
        target = source;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
        
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        
    }

}
