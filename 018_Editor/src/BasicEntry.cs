/// <summary>
/// Style entry on StyleBase2 whose constructor only passes the document context to the base.
/// </summary>
internal sealed class BasicEntry : StyleBase2
{
    public BasicEntry(DocumentContext context) : base(context)
    {
    }
}
