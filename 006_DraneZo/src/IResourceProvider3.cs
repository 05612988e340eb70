/// <summary>
/// Exposes catalog, dictionary, stream, element and cache values plus a loaded flag.
/// </summary>
internal interface IResourceProvider3
{
	NodeKind5 GetCatalog();
	MemberKind GetDictionary();
	ListBackedPropertyHost GetStream();
	bool IsLoaded();
	ElementBase GetElement();
	ExpressionContext GetCache();
}
