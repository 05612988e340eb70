/// <summary>
/// Model holding a text value and its target report element. Both overridden hooks are empty, so
/// calling them has no effect.
/// </summary>
internal sealed class TextModel : ModelBase
{
    public TextModel (string value, ReportElement target)
    {
        content = value;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94 (ReportElement element)
    {
    }

    public override void Reset ()
    {
    }
}
