/// <summary>
/// Holds a markup string and a target element; EndLoad copies Markup into CurrentMarkup, and the
/// element callback does nothing.
/// </summary>
internal sealed class BoundElement3 : ModelBase
{
    public BoundElement3(string markup, ReportElement target)
    {
        Markup = markup;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void EndLoad()
    {
        CurrentMarkup = Markup;
    }
}
