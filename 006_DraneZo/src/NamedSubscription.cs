/// <summary>
/// A ModelBase subclass that only records a name and a target element and starts out active. Both
/// overrides do nothing.
/// </summary>
internal sealed class NamedSubscription : ModelBase
{
    public NamedSubscription(string name, ReportElement position)
    {
        eqwd = name;
        target = position;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
