/// <summary>
/// Renders one fixed text value, writing it between a dvyu call on itself and dvyv.
/// </summary>
internal sealed class TextOperation : LayoutElementBase
{
    private string text;

    internal TextOperation(DocumentContext5 context, string value) : base(context)
    {
        text = value;
    }

    public override void Render(AttributeWriter writer)
    {
        writer.dvyu(this);
        writer.fjji(text);
        writer.dvyv();
    }
}
