/// <summary>
/// Holds one Document fixed at construction and returns that same instance from every GetDocument
/// call.
/// </summary>
internal sealed class DocumentHolder : DocumentProvider
{
    private readonly DraneZo.Document document;

    internal DocumentHolder(DraneZo.Document document)
    {
        this.document = document;
    }

    public DraneZo.Document GetDocument()
    {
        return document;
    }
}
