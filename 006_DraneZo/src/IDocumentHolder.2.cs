/// <summary>
/// Adds get and set access to a document object.
/// </summary>
internal interface IDocumentHolder : aave
{
    zbv GetDocument();

    void SetDocument(zbv document);
}
