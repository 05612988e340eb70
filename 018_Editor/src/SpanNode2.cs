/// <summary>
/// TextItem with no members of its own; its text constructor forwards the text to TextItem.
/// </summary>
internal sealed class SpanNode2 : TextItem
{
    public SpanNode2()
    {
    }

    public SpanNode2(string text) : base(text)
    {
    }
}
