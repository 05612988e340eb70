/// <summary>
/// Change handler that stores its name and target, starts inactive, and ignores element
/// notifications and invalidation.
/// </summary>
sealed class NullChangeHandler : ModelBase
{
    public NullChangeHandler(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
        isActive = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Invalidate()
    {
    }
}
