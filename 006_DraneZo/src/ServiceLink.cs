/// <summary>
/// Service object pairing a layout element source with a data target. Both are set once by the
/// internal constructor through private setters and afterwards only read.
/// </summary>
internal sealed class ServiceLink : ServiceBase
{
    private LayoutElementBase source;
    private DataTarget target;
    internal ServiceLink(LayoutElementBase source, DataTarget target)
    {
        SetSource(source);
        SetTarget(target);
    }
    internal LayoutElementBase GetSource()
    {
        return source;
    }
    private void SetSource(LayoutElementBase value)
    {
        source = value;
    }
    internal DataTarget GetTarget()
    {
        return target;
    }
    private void SetTarget(DataTarget value)
    {
        target = value;
    }
}
