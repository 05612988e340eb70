/// <summary>
/// Evaluate sets text: when the source string is exactly "RUN", the text is looked up through
/// MarkupLoader from the target element's context; otherwise the source string itself becomes the
/// text.
/// </summary>
internal sealed class LinkedResource : ModelBase
{
    public LinkedResource(string a, ReportElement b)
    {
        source = a;
        this.target = b;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Evaluate()
    {
        if (source.Equals("RUN"))
        {
            text = MarkupLoader.GetPropertyText(target.context, "ABCDEFGHIJKLMNOPQRSTUVWXYZ ");
            return;
        }
        text = source;
    }
}
