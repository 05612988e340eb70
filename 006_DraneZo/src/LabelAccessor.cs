/// <summary>
/// Gets and sets a caption stored as one attribute of the wrapped HTML element, using the same
/// looked-up name for both.
/// </summary>
internal sealed class LabelAccessor : ValueHolder4<HtmlElement>
{
    public override string GetCaption()
    {
        return GetValue().GetAttribute(StringTable5.Lookup(-844755475));
    }

    public override void SetCaption(string caption)
    {
        GetValue().SetAttribute(StringTable5.Lookup(-844755475), caption);
    }
}
