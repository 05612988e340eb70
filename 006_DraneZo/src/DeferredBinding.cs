/// <summary>
/// Binding that stores a pending string and target element, starts active, and copies pending into
/// current on Commit.
/// </summary>
internal sealed class DeferredBinding : ModelBase
{
    public DeferredBinding(string value, ReportElement element)
    {
        pendingValue = value;
        target = element;
        isActive = true;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement thisVal)
    {
    }
    public override void Commit()
    {
        currentValue = pendingValue;
    }
}
