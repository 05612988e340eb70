/// <summary>
/// Keeps a string and target from construction; the parameterless override copies eqwd into eqwe,
/// the other does nothing.
/// </summary>
internal sealed class DeferredAssignment : ModelBase
{
    public DeferredAssignment(string a, ReportElement b)
    {
        eqwd = a;
        target = b;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a) { }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
