internal sealed class NullDispatcher : ModelBase
{
    public NullDispatcher(string name, ReportElement maker)
    {
        this.name = name;
        this.target = maker;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement factory)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
