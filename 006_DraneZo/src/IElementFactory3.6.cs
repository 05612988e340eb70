/// <summary>
/// Creates document elements from a context, a ushort kind and a name.
/// </summary>
internal interface IElementFactory3
{
	IDocumentContext2 CreateElement(IDocumentContext context, ushort kind, string name);

	IDocumentOwner GetOwner();

	IContentStore GetScope();

	ITextStreamHolder GetContext();
}
