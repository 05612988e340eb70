/// <summary>
/// Declares a settable character-map context, an attachment check, and resource lookup, creation
/// and default access.
/// </summary>
internal interface IResourceProvider4
{
	ICharacterMap GetContext();

	void SetContext(ICharacterMap value);

	bool IsAttached();

	lyi GetResource(ITextSource2 namespaceURI);

	nxi CreateResource(ITextSource2 namespaceURI, ChildNode newAttr);

	lyi GetDefaultResource();
}
