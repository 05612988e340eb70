/// <summary>
/// Node contract for a named element. It exposes identity (id, prefix, namespace, local name, base
/// URI), kind, value, text and language. It also gives access to nested string-keyed attribute maps
/// and to the map of one named group.
/// </summary>
internal interface IDocumentInfoNode : IContentNode2, INode
{
	fvu GetOwner();
	string GetName();
	string GetKind();
	AttributeMap<string, AttributeMap<string, PdfObject>> GetAttributeGroups();
	string GetId();
	string GetPrefix();
	string GetNamespace();
	string GetLocalName();
	string GetBaseUri();
	string GetValue();
	string GetText();
	string GetLanguage();
	AttributeMap<string, PdfObject> GetAttributes(string group);
}
