/// <summary>
/// Records a node name and a target element at construction. Both overridden hooks do nothing.
/// </summary>
internal sealed class ContentOperation
        : ModelBase
{
    public ContentOperation(string nodeName, ReportElement level)
    {
        this.eqwd = nodeName;
        this.target = level;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement i)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
