/// <summary>
/// Binding that stores a pending string and target element; Commit leaves the current value
/// unchanged.
/// </summary>
internal sealed class NoOpBinding : ModelBase
{
    public NoOpBinding(string value, ReportElement element)
    {
        pendingValue = value;
        target = element;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement thisVal)
    {
    }
    public override void Commit()
    {
    }
}
