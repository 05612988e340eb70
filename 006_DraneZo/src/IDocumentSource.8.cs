/// <summary>
/// Returns the property store that acts as the document root.
/// </summary>
interface IDocumentSource
{
    IPropertyStore GetDocumentRoot();
}
