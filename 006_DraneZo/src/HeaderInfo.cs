/// <summary>
/// A group layout described as "Pages". Its content height is the span length minus Margin, or just
/// Margin when there is no span property. SetContentSpacing stores spacing plus twice Margin as the
/// span.
/// </summary>
internal sealed class HeaderInfo : GroupLayout
{
    public override string GetDescription()
    {
        return "Pages";
    }

    public override int GetContentHeight()
    {
        if (SpanProperty == null)
        {
            return Margin;
        }
        return SpanProperty.GetSpanLength2() - Margin;
    }

    public override void SetContentSpacing(int spacing)
    {
        if (SpanProperty != null)
        {
            SpanProperty.SetSpan(spacing + 2 * Margin);
        }
    }

    public override void Close()
    {
        CloseLayout(this);
    }

    public override void SetNode(LayoutNode6 node)
    {
        Node = node;
    }
}
