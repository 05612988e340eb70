/// <summary>
/// Adds get and set access to DocumentSettings on top of the document property accessors.
/// </summary>
internal interface IConfigurable : IDocumentProperties
{
	DocumentSettings GetConfig();
	void SetConfig(DocumentSettings settings);
}
