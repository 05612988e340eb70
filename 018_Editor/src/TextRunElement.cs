/// <summary>
/// TextItem without added members; the text constructor forwards its argument to the base.
/// </summary>
internal sealed class TextRunElement : TextItem
{
    public TextRunElement()
    {
    }

    public TextRunElement(string text) : base(text)
    {
    }
}
