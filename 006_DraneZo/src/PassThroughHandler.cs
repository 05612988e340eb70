/// <summary>
/// A model that is active from the start and ignores its notifications.
/// </summary>
internal sealed class PassThroughHandler : ModelBase
{
    /// <summary>
    /// It is active from construction, and both notification overrides do nothing, so its state
    /// never changes after this.
    /// </summary>
    public PassThroughHandler(string name, ReportElement element)
    {
        this.name = name;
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
