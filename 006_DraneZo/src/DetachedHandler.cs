/// <summary>
/// Model stub that stores a name and a target element. Its output override and Release do nothing.
/// </summary>
internal sealed class DetachedHandler : ModelBase
{
    public DetachedHandler(string name, ReportElement element)
    {
        this.name = name;
        this.target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement output) { }
    public override void Release() { }
}
