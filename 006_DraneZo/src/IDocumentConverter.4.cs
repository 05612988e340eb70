/// <summary>
/// Converts properties and page content into an IDocument, taking two flags and returning a message
/// through an out parameter.
/// </summary>
internal interface IDocumentConverter
{
	IDocument Convert(IPropertyMap2 properties, IPageContent content, bool strict, bool embed, out string message);
}
