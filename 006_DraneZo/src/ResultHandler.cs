/// <summary>
/// Stores the identifier and format in the inherited eqwd and target fields. Both overridden
/// methods have empty bodies.
/// </summary>
internal sealed class ResultHandler : ModelBase
{
    public ResultHandler(string identifier, ReportElement format)
    {
        eqwd = identifier;
        target = format;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement format)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
