/// <summary>
/// Operation that does nothing.
/// </summary>
internal sealed class PlaceholderOperation3 : ModelBase
{
    /// <summary>
    /// Keeps only the name and the target; both overrides below have empty bodies, so running this
    /// operation has no effect.
    /// </summary>
    public PlaceholderOperation3(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Execute()
    {
    }
}
