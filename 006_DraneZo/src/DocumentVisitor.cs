/// <summary>
/// Abstract base whose subclasses handle each DocumentItem passed to Accept.
/// </summary>
internal abstract class DocumentVisitor
{
    public abstract void Accept(DocumentItem item);
}
